/*
 * Shows a five-step tutorial while the static showing flag is set. Each frame it enables the
 * message, ok button and pointer, shows tut_images[tut_count] and moves the pointer to a fixed
 * position for that step. Each ok press advances tut_count, debounced by tab and set_tab. After
 * the fifth step it hides everything, sets HUD.start and stores tutorial as 1 in both
 * main_menu.tut and PlayerPrefs, so later plays skip it.
 */
using System;
using UnityEngine;

[Serializable]
public class tutorial : MonoBehaviour
{
	public static bool showing;
	public GUITexture down;
	public GUITexture msg;
	public GUITexture ok;
	public Texture[] tut_images;
	public int tut_count;
	public float msg_W;
	public float msg_H;
	public float ok_W;
	public float SW;
	public float SH;
	public float down_W;
	public float down_H;
	public bool tab;
	public int tut_flag;

	public virtual void Start()
	{
		tut_count = 0;
		SW = Screen.width;
		SH = Screen.height;
		msg_W = SW * 0.55f;
		msg_H = msg_W / 1.3f;
		ok_W = SW * 0.12f;
		down_W = SW * 0.07f;
		down_H = down_W * 2.32f;
		Rect msg_rect = msg.pixelInset;
		msg_rect.x = -msg_W / 2;
		msg_rect.width = msg_W;
		msg_rect.height = msg_H;
		msg.pixelInset = msg_rect;
		Rect ok_rect = ok.pixelInset;
		ok_rect.width = ok_W;
		ok_rect.height = ok_W;
		ok.pixelInset = ok_rect;
		tab = true;
	}

	public virtual void Update()
	{
		if(showing)
		{
			ok.enabled = true;
			down.enabled = true;
			msg.enabled = true;
			Rect down_rect = down.pixelInset;
			down_rect.width = down_W;
			down_rect.height = down_H;
			down.pixelInset = down_rect;
			// tut_count reaches 4 here, so tut_images needs at least five entries.
			msg.texture = tut_images[tut_count];
			switch(tut_count)
			{
				case 0:
					down.transform.position = new Vector3(0.1f, 0.3f, down.transform.position.z);
					break;
				case 1:
					down.transform.position = new Vector3(0.59f, 0.26f, down.transform.position.z);
					break;
				case 2:
					down.transform.position = new Vector3(0.74f, 0.35f, down.transform.position.z);
					break;
				case 3:
					down.transform.position = new Vector3(0.89f, 0.26f, down.transform.position.z);
					break;
				case 4:
					down.transform.position = new Vector3(0.74f, 0.16f, down.transform.position.z);
					break;
			}
			if(Input.GetMouseButton(0) && ok.HitTest(Input.mousePosition) && tab)
			{
				tut_count++;
				tab = false;
				StartCoroutine(set_tab());
			}
			// This check runs in the same frame as the increment, so a tut_count of 5 never
			// indexes tut_images.
			if(tut_count > 4)
			{
				down.enabled = false;
				msg.enabled = false;
				ok.enabled = false;
				HUD.start = true;
				main_menu.tut = 1;
				PlayerPrefs.SetInt("tutorial", 1);
				showing = false;
			}
		}
		else
		{
			ok.enabled = false;
			down.enabled = false;
			msg.enabled = false;
			showing = false;
		}
	}

	public virtual System.Collections.IEnumerator set_tab()
	{
		yield return new WaitForSeconds(0.2f);
		tab = true;
	}
}
