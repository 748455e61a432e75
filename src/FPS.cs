/*
 * Estimates the frame rate by counting frames and, every 1/updateRate seconds, multiplying the
 * count by updateRate; the result is shown in the attached GUIText.
 */
using UnityEngine;

[System.Serializable]
public class FPS : MonoBehaviour {
	
	public int frameCount;
	public float nextUpdate;
	public float fps;
	public float updateRate;
	public string fps_string;
	public GUIText text ;
	
	public FPS () {
		updateRate = 4;
	}
	
	public void Start () {
		text = (GUIText)this.GetComponent("GUIText");
		text.fontSize = (int)(Screen.width*0.05f) ;
	}
	
	public void Update () {
		frameCount++;
		if( Time.time > nextUpdate ){
			nextUpdate = Time.time + 1 / updateRate;
			// With updateRate 4, 15 frames in a 0.25 s window gives 60.
			fps = frameCount * updateRate;
			frameCount = 0;
		}
		text.text = fps.ToString();
	}
}
