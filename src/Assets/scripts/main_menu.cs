/*
 * Runs the main menu: at start it sizes its GUI textures from the screen width and seeds default
 * PlayerPrefs values, and each frame it starts the game when play is pressed. On a first run play
 * leads into the tutorial; otherwise it sets HUD.start directly. While the menu is idle and the
 * player has not rated, it rolls a random chance every three seconds to show a rating prompt,
 * which the ok and later buttons hide again. Each button press clears tab, and reset_tab restores
 * it after 0.2 seconds, so a held mouse button does not register on several frames.
 */
using System;
using UnityEngine;

[Serializable]
public class main_menu : MonoBehaviour
{
	public GUITexture credit;
	public GUITexture play;
	public GUITexture rank;
	public GUITexture ok;
	public GUITexture later;
	public static int tut;

	public float SW;
	public float SH;

	public float credit_W;
	public float credit_H;

	public int rate;
	public float rtime;

	public float but_size;
	public float rankW;
	public float rankH;

	public bool rank_disp;
	public bool tab;

	public virtual void Start()
	{
		SW = Screen.width;
		SH = Screen.height;
		credit_W = SW * 0.8f;
		// Height keeps a 1.28 width-to-height ratio: an 800 px wide screen gives a 640 × 500
		// inset.
		credit_H = credit_W / 1.28f;
		Rect credit_rect = credit.pixelInset;
		// A negative half width centres the inset horizontally on the texture's transform
		// position.
		credit_rect.x = -credit_W / 2;
		credit_rect.width = credit_W;
		credit_rect.height = credit_H;
		credit.pixelInset = credit_rect;
		Rect play_rect = play.pixelInset;
		play_rect.x = -(SW * 0.15f) / 2;
		play_rect.width = SW * 0.2f;
		play_rect.height = SW * 0.2f;
		play.pixelInset = play_rect;
		if(!PlayerPrefs.HasKey("h_score"))
			PlayerPrefs.SetInt("h_score", 0);
		if(!PlayerPrefs.HasKey("sound"))
			PlayerPrefs.SetInt("sound", 0);
		if(!PlayerPrefs.HasKey("music"))
			PlayerPrefs.SetInt("music", 0);
		// The tutorial and rate values are only read back when already stored, so on a first run
		// tut and rate stay 0. The tutorial then shows, and the rating prompt can appear.
		if(!PlayerPrefs.HasKey("tutorial"))
			PlayerPrefs.SetInt("tutorial", 0);
		else
			tut = PlayerPrefs.GetInt("tutorial");
		if(!PlayerPrefs.HasKey("rate"))
			PlayerPrefs.SetInt("rate", 0);
		else
			rate = PlayerPrefs.GetInt("rate");
		// Resets the shared start flag, which the play press or the tutorial sets again.
		HUD.start = false;
		rank_disp = false;
		but_size = SW * 0.15f;
		rankW = SW * 0.7f;
		rankH = rankW / 1.74f;
		Rect rank_rect = rank.pixelInset;
		rank_rect.x = -rankW / 2;
		rank_rect.width = rankW;
		rank_rect.height = rankH;
		rank.pixelInset = rank_rect;
		Rect ok_rect = ok.pixelInset;
		ok_rect.width = but_size;
		ok_rect.height = but_size;
		ok.pixelInset = ok_rect;
		Rect later_rect = later.pixelInset;
		later_rect.width = but_size;
		later_rect.height = but_size;
		later.pixelInset = later_rect;
		tab = true;
	}

	public virtual void Update()
	{
		// GetMouseButton is true on every frame the button is held. This branch sets HUD.hud, and
		// the !HUD.hud check stops it from running again.
		if(Input.GetMouseButton(0) && play.HitTest(Input.mousePosition) && !HUD.hud)
		{
			if(tut == 0)
				tutorial.showing = true;
			else
			{
				tutorial.showing = false;
				HUD.start = true;
			}
			HUD.hud = true;
			credit.enabled = false;
			play.enabled = false;
		}
		// The Delete key wipes every stored preference, including the high score and the tutorial
		// flag. Start re-seeds them only on the next load.
		if(Input.GetKey(KeyCode.Delete))
			PlayerPrefs.DeleteAll();
		// The rating roll only runs on the idle menu, with no prompt or tutorial open, and only
		// while rate is 0.
		if(!HUD.start && !rank_disp && !tutorial.showing && rate == 0)
		{
			rtime += Time.deltaTime;
			// Each 3 seconds check_rate has a 1-in-5 chance, so the prompt appears after about 15
			// seconds on average.
			if(rtime > 3)
			{
				rtime = 0;
				check_rate();
			}
		}
		if(rank_disp && !HUD.start)
		{
			rank.enabled = true;
			ok.enabled = true;
			later.enabled = true;
			credit.enabled = false;
			play.enabled = false;
			// Later hides the prompt without storing anything, so rate stays 0 and the prompt can
			// roll again.
			if(Input.GetMouseButton(0) && later.HitTest(Input.mousePosition) && tab)
			{
				rank_disp = false;
				tab = false;
				StartCoroutine(reset_tab());
				rank.enabled = false;
				ok.enabled = false;
				later.enabled = false;
				credit.enabled = true;
				play.enabled = true;
			}
			if(Input.GetMouseButton(0) && ok.HitTest(Input.mousePosition) && tab)
			{
				rank_disp = false;
				tab = false;
				StartCoroutine(reset_tab());
				// Storing rate as 1 stops the prompt in this session and in later ones.
				PlayerPrefs.SetInt("rate", 1);
				rate = 1;
				rank.enabled = false;
				ok.enabled = false;
				later.enabled = false;
				credit.enabled = true;
				play.enabled = true;
				Application.OpenURL("market://details?id=com.CrazyGames.aceofthetunnel");
			}
		}
	}

	public virtual void check_rate()
	{
		// The integer Range excludes its upper bound, giving 0 to 4.
		var ran = UnityEngine.Random.Range(0, 5);
		if(ran == 1)
			rank_disp = true;
	}

	public virtual System.Collections.IEnumerator reset_tab()
	{
		yield return new WaitForSeconds(0.2f);
		tab = true;
	}
}
