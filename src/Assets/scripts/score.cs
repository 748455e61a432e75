/*
 * Tracks the score and streams the tunnel as the player moves. Trigger hits on obstacles add
 * points, and the end trigger spawns and populates the next piece at the current tunnel_start. The
 * start trigger of a new piece records it and destroys the previous one. The end_hit and start_hit
 * flags alternate, so each trigger acts once per piece. A physical collision ends the run, saves
 * any new high score and, after a delay, shows the game-over screen and freezes time.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class score : MonoBehaviour
{
	public static int main_score;
	public bool end_hit;
	public bool start_hit;
	public GameObject tunnel;
	public GameObject tunnel_one;
	public GameObject last_tunnel;
	public GameObject next_tunnel;
	public GameObject cur_tunnel;
	public obstacle_spawner spawn_obs;
	public GameObject tunnel_start;
	public static int h_score;
	public GameObject exp;
	public Camera main_cam;
	public AudioClip exp_sound;
	public GameObject plane;
	public static bool gameend;

	public virtual void Start()
	{
		main_score = 0;
		end_hit = true;
		start_hit = true;
		// Looks up the spawner on this same GameObject and populates the first tunnel right away.
		spawn_obs = (obstacle_spawner)this.GetComponent("obstacle_spawner");
		spawn_obs.spawn_obs(tunnel_one);
		h_score = PlayerPrefs.GetInt("h_score");
		gameend = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		// Each trigger collider named obs adds 10 points.
		if(hit.name == "obs")
			main_score = main_score + 10;
		if(hit.collider.name == "end" && end_hit)
		{
			end_hit = false;
			next_tunnel = (GameObject)UnityEngine.Object.Instantiate(tunnel, tunnel_start.transform.position, tunnel_start.transform.rotation);
			next_tunnel.transform.Rotate(new Vector3(0, 180, 90));
			spawn_obs.spawn_obs(next_tunnel);
			// The piece being left becomes last_tunnel and is destroyed once the new piece's start
			// trigger is reached.
			last_tunnel = cur_tunnel;
			start_hit = true;
		}
		if(hit.collider.name == "start" && start_hit)
		{
			start_hit = false;
			// tunnel_start is taken from the piece just entered, so the next end hit spawns ahead
			// of it.
			find_start(hit.collider.transform.parent.gameObject);
			// On the first start hit no tunnel is tracked yet, so the root of the hit object is
			// used.
			if(cur_tunnel == null && next_tunnel == null)
				cur_tunnel = hit.collider.transform.root.gameObject;
			else
				cur_tunnel = next_tunnel;
			if(last_tunnel != null)
				UnityEngine.Object.Destroy(last_tunnel);
			end_hit = true;
		}
	}

	public virtual void find_start(GameObject tunnel_obj)
	{
		foreach(Transform child in tunnel_obj.transform)
		{
			if(child.gameObject.name == "tunnel_start")
			{
				tunnel_start = child.gameObject;
			}
		}
	}

	/// <summary>
	/// Unity runs an OnCollisionEnter that returns IEnumerator as a coroutine, which allows the
	/// wait before game over.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		gameend = true;
		UnityEngine.Object.Instantiate(exp, this.transform.position, this.transform.rotation);
		main_cam.audio.PlayOneShot(exp_sound, 1);
		plane.SetActive(false);
		Handheld.Vibrate();
		if(h_score < main_score)
		{
			h_score = main_score;
			PlayerPrefs.SetInt("h_score", h_score);
		}
		yield return new WaitForSeconds(1.3f);
		gameover.showing = true;
		// WaitForSeconds uses scaled time, so the wait finishes before the time scale is set to 0
		// here.
		Time.timeScale = 0;
		HUD.hud = false;
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
