/*
 * Drives the touch overlay. Its buttons and texts are sized from the screen width, and the static
 * hud flag shows or hides them. Each frame it moves the player forward along z at a speed that
 * ramps up. The rotation buttons set the player's z tilt, the music button toggles a saved
 * preference, and the pause button switches Time.timeScale. The shared tab flag gates every
 * button: a press clears it and a coroutine sets it back.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD : MonoBehaviour {
	
	public GameObject player;
	
	public float constantVelocity ;
	
	public bool tab;
	
	public Camera main_cam;
	
	public GUITexture left_45;
	public GUITexture right_45;
	public GUITexture turn_reset;
	
	public GUITexture pause;
	
	public GUITexture music;
	
	public GUITexture turn_90;
	
	public GUIText score_text;
	public GUIText h_score;
	
	public GUIText pause_text;
	
	public GUITexture move_pad;
	
	public float move_padW;
	public float move_padH;
	
	public float button_size;
	public float p_size;
	
	public float SW ;
	public float  but_color;
	
	/// <summary>
	/// Static, so every HUD instance reads the same value; when false, Update hides the whole
	/// overlay and skips input and movement.
	/// </summary>
	[System.NonSerialized]
	public static bool hud ;
	
	/// <summary>
	/// Static gate: until it is true the speed stays fixed and the player is not moved.
	/// </summary>
	[System.NonSerialized]
	public static bool start;
	
	public int music_flag ;
	
	public void Start () {
		StartApp.StartAppWrapper.loadAd();	
		
		player = GameObject.Find("/player(Clone)");
		tab = true;
		
		// Sizes scale with screen width; on a 1080 px wide screen buttons are 194.4 px, the pause
		// and music icons 108 px and the score fonts 43.
		SW = Screen.width;
		button_size = SW*0.18f ;
		p_size = SW*0.10f ;
		
		move_padW = Screen.width*0.5f ;
		move_padH = Screen.height*0.3f ;
		
		Rect inset;
		
		inset = move_pad.pixelInset;
		inset.width  = move_padW ;
		inset.height = move_padH ;
		move_pad.pixelInset = inset;
		
		inset = left_45.pixelInset;
		inset.width   = button_size ;
		inset.height  = button_size ;
		left_45.pixelInset = inset;
		
		inset = right_45.pixelInset;
		inset.width  = button_size ;
		inset.height = button_size ;
		right_45.pixelInset = inset;
		
		inset = turn_reset.pixelInset;
		inset.width  = button_size ;
		inset.height = button_size ;
		turn_reset.pixelInset = inset;
		
		inset = turn_90.pixelInset;
		inset.width  = button_size ;
		inset.height = button_size ;
		turn_90.pixelInset = inset;
		
		inset = pause.pixelInset;
		inset.width  = p_size ;
		inset.height = p_size ;
		pause.pixelInset = inset;
		
		inset = music.pixelInset;
		inset.width  = p_size ;
		inset.height = p_size ;
		music.pixelInset = inset;
		
		score_text.fontSize =  (int)(SW*0.04f) ;
		h_score.fontSize =  (int)(SW*0.04f) ;
		
		pause_text.fontSize = (int)(SW*0.10f) ;
		
		// Read from turn_reset and used by reset_tab to restore the resting transparency of
		// whichever button was pressed.
		but_color = turn_reset.color.a ;
		
		// GetInt gives 0 for a missing key, so only a saved 1 tints the music icon red and sets
		// mute.sound_flag at start.
		music_flag = PlayerPrefs.GetInt("music") ;
		
		if( music_flag == 1 ){
			music.color = new Color(0.965f ,0.33f ,0.33f ,0.486f );
			mute.sound_flag = 1 ;
		}
		
	}
	
	public void Update () {
		if( hud == true ){
			move_pad.enabled = true ;
			turn_90.enabled = true ;
			left_45.enabled = true ;
			right_45.enabled = true ;
			turn_reset.enabled = true ;
			pause.enabled = true ;
			music.enabled = true ;
			score_text.enabled = true ;
			h_score.enabled = true ;
			// Speed grows by 4 units per second each second while started and stops rising once it
			// reaches 70; from 0 that takes about 17.5 seconds.
			if( constantVelocity < 70 && start == true)constantVelocity += 4*Time.deltaTime ; 
			if( player != null && start == true && score.gameend == false	){
				Vector3 position = player.transform.position;
				position.z += constantVelocity * Time.deltaTime ;
				player.transform.position = position;
			}
			// Every touch is tested against all buttons in this order; the first hit clears tab,
			// so later buttons in the same frame are ignored.
			for (int i = 0; i < Input.touchCount; i++) {			
				Touch tap = Input.GetTouch (i);
				if ( tap.phase == TouchPhase.Began && turn_reset.HitTest(tap.position) == true  && tab == true) {
					Vector3 angles = player.transform.eulerAngles;
					angles.z = 0 ;
					player.transform.eulerAngles = angles;
					angles = player.transform.eulerAngles;
					angles.x = 0 ;
					player.transform.eulerAngles = angles;
					tab = false ;
					Color color = turn_reset.color;
					color.a = 1.0f ;
					turn_reset.color = color;
					StartCoroutine( reset_tab(turn_reset) );
				}
				if ( tap.phase == TouchPhase.Began && (left_45.HitTest (tap.position) )== true && tab == true ) {
					tab = false ;
					Color color = left_45.color;
					color.a = 1.0f ;
					left_45.color = color;
					StartCoroutine( reset_tab(left_45) );
					
					Vector3 angles = player.transform.eulerAngles;
					angles.z = 45 ;
					player.transform.eulerAngles = angles;
					
				}
				if ( tap.phase == TouchPhase.Began && right_45.HitTest(tap.position) == true && tab == true ) {
					tab = false ;
					Color color = right_45.color;
					color.a = 1.0f ;
					right_45.color = color;
					StartCoroutine( reset_tab(right_45) );
					Vector3 angles = player.transform.eulerAngles;
					angles.z = -45 ;
					player.transform.eulerAngles = angles;
					
				}
				if ( tap.phase == TouchPhase.Began && (turn_90.HitTest(tap.position) == true && tab == true ) ) {
					tab = false ;
					Color color = turn_90.color;
					color.a = 1.0f ;
					turn_90.color = color;
					StartCoroutine( reset_tab(turn_90 ) );
					Vector3 angles = player.transform.eulerAngles;
					angles.z = 90 ;
					player.transform.eulerAngles = angles;
					
				}
				// Toggles music_flag between 0 and 1, saves it under the music key and mirrors it
				// into mute.sound_flag; the icon is red for 1 and gray for 0.
				if ( tap.phase == TouchPhase.Began &&  (music.HitTest( tap.position) == true) && tab == true ) {
					tab = false ;
					if( music_flag == 1 ){
						music_flag = 0 ;
						music.color = new Color(0.502f ,0.502f ,0.502f ,0.486f );
						PlayerPrefs.SetInt("music"  ,0) ;
						mute.sound_flag = 0 ;
					}
					else{
						music_flag = 1 ;
						music.color = new Color(0.965f ,0.33f ,0.33f ,0.486f );
						PlayerPrefs.SetInt("music"  ,1) ;
						mute.sound_flag = 1;
					}
					
					StartCoroutine( reset_tab_s(  ) );
					
				}
				// Pausing uses a scale of 0.0001 rather than 0, so the scaled waits in the
				// coroutines can still finish.
				if ( tap.phase == TouchPhase.Began &&  (pause.HitTest( tap.position) == true) ) {
					if( tab == true){
						tab = false ;
						if( Time.timeScale < 1 ){
							Time.timeScale = 1 ;
							pause_text.enabled = false ;
							StartCoroutine(  set_tab_p() );
						}
						else{
							StartApp.StartAppWrapper.showAd();
							StartApp.StartAppWrapper.loadAd();
							Time.timeScale  = 0.0001f ;
							pause_text.enabled = true ;
							StartCoroutine(  set_tab_p() );
						}
					}
				}
			}
			score_text.text = "Score : "+score.main_score ;
			h_score.text = "Heighest : "+score.h_score ;
		}
		else{
			move_pad.enabled = false ;
			turn_90.enabled = false ;
			left_45.enabled = false ;
			right_45.enabled = false ;
			turn_reset.enabled = false ;
			pause.enabled = false ;
			music.enabled = false ;
			score_text.enabled = false ;
			h_score.enabled = false ;
		}
	}
	
	/// <summary>
	/// Waits about 0.2 real seconds: while paused it asks for 0.2 × 0.0001 scaled seconds, which
	/// also take 0.2 s of real time. It then restores the button's alpha and reopens the gate.
	/// </summary>
	public IEnumerator reset_tab(GUITexture button){
		if( Time.timeScale < 1)yield return new WaitForSeconds( 0.2f*Time.timeScale);
		else yield return new WaitForSeconds( 0.2f );
		Color color = button.color;
		color.a = but_color ;
		button.color = color;
		tab = true;
		
	}
	public IEnumerator reset_tab_s(){
		if( Time.timeScale < 1)yield return new WaitForSeconds( 0.2f*Time.timeScale);
		else yield return new WaitForSeconds( 0.2f );
		tab = true ;
		
	}
	/// <summary>
	/// timeScale is read when the coroutine starts, after the pause button has changed it, so the
	/// wait is about 0.4 real seconds whether pausing or resuming.
	/// </summary>
	public IEnumerator set_tab_p () {
		yield return new WaitForSeconds(0.4f*Time.timeScale);
		tab = true ;
	}
	
	public void OnApplicationPause(bool pauseStatus){
		
		// Only a running, unfinished game is frozen, using the same pause text and 0.0001 scale as
		// the pause button.
		if( start == true && score.gameend == false  ){
			pause_text.enabled = true ;
			Time.timeScale = 0.0001f ;
		}
	}
	
}
