/*
 * Lays out the game-over screen at Start, with sizes scaled to the screen width, and reads the
 * stored high score. While the static showing flag is true, Update shows the panel with the
 * current and best scores. It reveals the new-record badge when the best has risen since load, and
 * reloads scene 0 when the retry button is pressed.
 */
using UnityEngine;

[System.Serializable]
public class gameover : MonoBehaviour {
		[System.NonSerialized]
		public static bool showing;
		public GUITexture bg;
		public GUIText score_m;
		public GUIText score_h;
		public GUITexture retry;
		public GUITexture new_h;
		
		public float SW;
		public float SH;
		public float bg_W;
		public float but_W;
		public float new_h_W;
		public float new_h_H;
		public int old_h;
		
		public void Start(){
		showing = false;		
		SW = Screen.width;
		SH = Screen.height;
		// Example: with a screen 1280 wide, the panel is a 768-pixel square with insets of -384,
		// centring it on its anchor. Retry is 192 pixels square, and the badge is 192 by about
		// 174.5.
		bg_W = SW*0.6f;
		but_W = SW*0.15f;
		new_h_W =SW * 0.15f;
		new_h_H = new_h_W/1.1f;
		
	Rect m_pos = bg.pixelInset;
m_pos.x = -bg_W/2;
	bg.pixelInset = m_pos;
	
	 m_pos = bg.pixelInset;
m_pos.y = -bg_W/2;
	bg.pixelInset = m_pos;
	
	 m_pos = new_h.pixelInset;
m_pos.width = new_h_W;
	new_h.pixelInset = m_pos;
	
	 m_pos = new_h.pixelInset;
m_pos.height = new_h_H;
	new_h.pixelInset = m_pos;
	
	 m_pos = bg.pixelInset;
m_pos.width = bg_W;
	bg.pixelInset = m_pos;
	
	 m_pos = bg.pixelInset;
m_pos.height = bg_W;
	bg.pixelInset = m_pos;
	
	 m_pos = retry.pixelInset;
m_pos.width = but_W;
	retry.pixelInset = m_pos;
	
	 m_pos = retry.pixelInset;
m_pos.height = but_W;
	retry.pixelInset = m_pos;
	
	 m_pos = retry.pixelInset;
m_pos.x = -but_W/2;
	retry.pixelInset = m_pos;

score_m.fontSize = (int)(SW* 0.05f);
score_h.fontSize = (int)(SW* 0.05f);
// The high score stored at load, compared each frame against score.h_score to decide whether to
// show new_h.
old_h = PlayerPrefs.GetInt("h_score");
}
		
	public void Update (){
	if (showing){
	bg.enabled = true;
	retry.enabled = true;
	score_h.enabled = true;
	score_m.enabled = true;
	score_h.text = "Highest : " + score.h_score;
		
		
		score_m.text = "Score : " + score.main_score;
		if (old_h < score.h_score)
		new_h.enabled = true;
		
		// The button fires while the mouse is held over it. It restores normal time scale before
		// reloading, since a paused timeScale would carry into the new scene.
		if (Input.GetMouseButton(0) && retry.HitTest(Input.mousePosition)) {
		Time.timeScale =1;	
		HUD.hud = false;
		Application.LoadLevel(0);
		}
	}
	
	}
}
