/*
 * Each frame sets the global audio volume from the static sound_flag: 0 means full volume, and any
 * other value mutes.
 */
using System;
using UnityEngine;

[Serializable]
public class mute : MonoBehaviour
{
	public static int sound_flag;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if(sound_flag == 0)
			AudioListener.volume = 1;
		else
			AudioListener.volume = 0;
	}
}
