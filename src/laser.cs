/*
 * Draws a jagged lightning-style line every frame, from this object's position to a point 60 units
 * above it.
 */
using UnityEngine;

[System.Serializable]
public class laser : MonoBehaviour {
public float arcLength = 2.0f;
public float arcVariation = 2.0f;
// 0 for no deviation, 1 for full deviation
// This specifies how far the points are allowed to move away from the aiming direction
public float inaccuracy = 1.0f;
public LineRenderer LR;
	
	public void Start(){
		LR = (LineRenderer)GetComponent(typeof(LineRenderer));
			
		
	}
	

	public void Update () {
	Vector3 end = transform.position + new Vector3(0,60,0);
		
		int i = 1;
        LR.SetPosition(0,transform.position);
		
		// Starting at the top point, each step moves toward the origin by a randomly bent unit
		// vector. The loop ends once a point lands within 1.2 units of the origin, and the vertex
		// count grows by one each step.
		while( Vector3.Distance(transform.position, end) > 1.2f ) {
			LR.SetVertexCount(i+1);
			Vector3 direction = transform.position - end;
			direction.Normalize();
			direction = Randomize(direction, inaccuracy);
			// Scales the step by a random length taken from the range arcLength*arcVariation to
			// arcLength, which is 4 and 2 with the defaults.
			direction *= UnityEngine.Random.Range(arcLength * arcVariation, arcLength);
			direction += end;
			
			LR.SetPosition(i,direction);
			end = direction;
			i += 1;	
		}
        
		
	   
	}
	public Vector3 Randomize(Vector3 v3, float inaccuracy2) {
		// Adds up to ±1 per axis, times inaccuracy2, then renormalises. An inaccuracy2 of 0
		// returns the normalised input unchanged.
		v3 += new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * inaccuracy2;
		v3.Normalize();
		return v3;
	}
}
