/*
 * Keeps the camera a fixed distance behind the player along z, at the player's height plus an
 * offset, looking at it. When the target disappears, the camera is moved back once and then stops
 * following. It also stops following once score.gameend is true.
 */
using System;
using UnityEngine;

/*
Camera-Control
Make the camera follow a target

*/
[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	public UnityEngine.Transform target ;
	public float distance ;
	public float height ;
	public float heightDamping ;
	public float rotationDamping ;
	/// <summary>
	/// Cleared after the one-time pull-back so that the pull-back happens only once.
	/// </summary>
	public bool end ;
	
	public SmoothFollow () {
		distance = 10f ;
		height = 5f ;
		heightDamping = 2f ;
		rotationDamping = 3f ;
		end = true ;
	}
	
	public void Start (){
		target = UnityEngine.GameObject.Find("/player(Clone)").transform ;
		
	}
	
	public void LateUpdate ()
	{
		float wantedRotationAngle;
		float wantedHeight;		
		float currentRotationAngle;
		float currentHeight;
		Vector3 position;
		// With the default distance of 10, the camera jumps 200 units back along z.
		if( target == null && end == true ){
			end = false ;
			position = transform.position;
			position.z -= distance*20 ;
			transform.position = position;
			return ;
		}
		else if( target == null || score.gameend == true) return ;
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		currentRotationAngle = transform.eulerAngles.y;
		currentHeight = transform.position.y;
		currentRotationAngle = Mathf.LerpAngle( currentRotationAngle , wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp( currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler( 0, currentRotationAngle, 0);
		// Places the camera distance units behind the target on z at wantedHeight, with no damping
		// applied to its position.
		transform.position = target.position;
		position = transform.position;
		position.z -= distance ;
		position.y = wantedHeight;
		transform.position = position;
		transform.LookAt (target);
	}	
}
