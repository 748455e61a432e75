/*
 * Places obstacles inside a tunnel piece. spawn_obs gathers the piece's children tagged swan_pos
 * as spawn points, then fills up to five of them with random prefabs from spawn_obj. get_obs
 * widens the pick range max as the shared score.main_score rises, so later prefabs in the array
 * only appear at higher scores. Prefabs tagged turt or d_turret get a fixed orientation after
 * placement.
 */
using System;
using UnityEngine;

[Serializable]
public class obstacle_spawner : MonoBehaviour
{
	public Transform[] spawn_pos;
	public GameObject[] spawn_obj;
	public GameObject[] spawn_pipe;
	public int max;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void spawn_obs(GameObject tunnel_obj)
	{
		int i = 0;
		// Spawn points fill spawn_pos in child order, so the array needs at least as many slots as
		// there are tagged children.
		foreach(Transform child in tunnel_obj.transform)
		{
			if(child.gameObject.tag == "swan_pos")
			{
				spawn_pos[i] = child.gameObject.transform;
				i++;
			}
		}
		for(int j = 0; j < 5; j++)
		{
			// A piece named exactly tunnel skips slots 0 and 1 and gets three obstacles.
			// Instantiated copies carry a (Clone) suffix, so they get all five.
			if(tunnel_obj.name == "tunnel" && j < 2)
				continue;
			get_obs();
			// Integer Range excludes max: max 1 always picks spawn_obj[0], and max 4 picks from
			// indices 0 to 3.
			var ran = UnityEngine.Random.Range(0, max);
			spawn_pipe[j] = (GameObject)UnityEngine.Object.Instantiate(spawn_obj[ran], spawn_pos[j].position, Quaternion.identity);
			if(spawn_pipe[j].tag == "turt")
			{
				// Each wall value from 0 to 3 overrides one coordinate with a fixed value, moving
				// the obstacle off its spawn point.
				int wall = UnityEngine.Random.Range(0, 4);
				if(wall == 0)
					spawn_pipe[j].transform.position = new Vector3(spawn_pipe[j].transform.position.x, 65, spawn_pipe[j].transform.position.z);
				if(wall == 1)
					spawn_pipe[j].transform.position = new Vector3(spawn_pipe[j].transform.position.x, 21, spawn_pipe[j].transform.position.z);
				if(wall == 2)
					spawn_pipe[j].transform.position = new Vector3(11, spawn_pipe[j].transform.position.y, spawn_pipe[j].transform.position.z);
				if(wall == 3)
					spawn_pipe[j].transform.position = new Vector3(-32, spawn_pipe[j].transform.position.y, spawn_pipe[j].transform.position.z);
				Vector3 angles = spawn_pipe[j].transform.eulerAngles;
				angles.y = -180;
				spawn_pipe[j].transform.eulerAngles = angles;
			}
			if(spawn_pipe[j].tag == "d_turret")
			{
				Vector3 angles = spawn_pipe[j].transform.eulerAngles;
				angles.y = -180;
				spawn_pipe[j].transform.eulerAngles = angles;
			}
		}
	}

	public virtual void get_obs()
	{
		// Score bands map to the prefab count; for example, a score of 150 gives max 7. Above 800
		// or below 0 no branch matches, and max keeps its previous value.
		if(score.main_score == 0)
			max = 1;
		else if(score.main_score > 0 && score.main_score <= 100)
			max = 4;
		else if(score.main_score > 100 && score.main_score <= 200)
			max = 7;
		else if(score.main_score > 200 && score.main_score <= 300)
			max = 9;
		else if(score.main_score > 300 && score.main_score <= 400)
			max = 12;
		else if(score.main_score > 400 && score.main_score <= 500)
			max = 14;
		else if(score.main_score > 500 && score.main_score <= 600)
			max = 17;
		else if(score.main_score > 600 && score.main_score <= 700)
			max = 20;
		else if(score.main_score > 700 && score.main_score <= 800)
			max = 21;
	}
}
