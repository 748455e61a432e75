/*
 * Applies timed visibility effects to the scene. While HUD.start holds, every 50 seconds
 * set_effect has a one-in-three chance of starting an effect. A fog effect thickens fog and dims
 * the sun for 40 seconds, and a dark effect lowers ambient light and dims the sun. A banner names
 * the effect and hides after 4 seconds.
 */
using UnityEngine;

[System.Serializable]
public class effects : MonoBehaviour {
	
public GUIText effect_text;
public Light sun;
public bool effect_start;
public int effect_type ;
public float starttime;
public Light flashlight;
public Light pointlight;
public float rtime;
public float reffect;
public GameObject player;
public float sun_int;
public float fog;
	
	
	public void Start() {
	effect_text.fontSize = (int)(Screen.width * 0.05f);	
	}
	
	public void Update(){
			if (HUD.start){
				reffect += Time.deltaTime;
				// reffect counts up only while HUD.start is set, so pauses in that flag delay the
				// next roll.
				if (reffect > 50) {
					reffect = 0;
					set_effect();
				}		
			}
		
		if (effect_start){
			rtime += Time.deltaTime;
			if (effect_type == 0)
			{
			effect_text.enabled = true;
			effect_text.text = "Foggy Tunnel Ahead";
				
			RenderSettings.fog = true;
			// MoveTowards from 0 returns just the step, 0.002·dt. At 60 fps that adds about
			// 0.0000333 per frame, so the fog reaches the 0.02 clamp after about 10 seconds.
			fog = Mathf.MoveTowards(0, 0.02f, 0.002f * Time.deltaTime);
			RenderSettings.fogDensity = RenderSettings.fogDensity + fog;
			sun_int = Mathf.MoveTowards(0, 0.5f, 0.05f * Time.deltaTime);
			sun.intensity = sun.intensity -sun_int;
			RenderSettings.fogDensity = Mathf.Clamp(RenderSettings.fogDensity,  0, 0.02f);

			if (rtime > 40)
			{
				effect_text.enabled = false;
				effect_start = false;
				rtime =0;
				sun.intensity = 0.5f;
				RenderSettings.fogDensity =  0;	
				RenderSettings.fog = false;
			}
			
			}
			else
			if  (effect_type == 1)
			{
			effect_text.enabled = true;
			effect_text.text = "Dark Tunnel Ahead";
				
			fog = Mathf.MoveTowards(0, 0.02f, 0.002f * Time.deltaTime);
			RenderSettings.fogDensity = RenderSettings.fogDensity + fog;
			sun_int = Mathf.MoveTowards(0, 0.5f, 0.05f * Time.deltaTime);
			sun.intensity = sun.intensity -sun_int;
			
			// After 40 seconds the ambient light returns to white and the sun to 0.5; the dimming
			// set in set_effect is undone here.
			if (rtime > 40)
			{
				effect_text.enabled = false;
				RenderSettings.ambientLight = new Color(1, 1, 1, 1);
				sun.intensity = 0.5f;
			}
			}

			if (rtime >4)
				effect_text.enabled = false;
		}
	}
	public void set_effect(){
	// Range(0,3) yields 0 to 2, so only a 1 starts an effect: one chance in three per roll.
	int ran = UnityEngine.Random.Range(0,3);
	
		if (ran == 1)
		{
		effect_start = true;
		effect_type = UnityEngine.Random.Range(0,2);
		rtime = 0;
		reffect = 0;
		if (effect_type ==1)
		RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
		
		}
}
}
