// Each test gets a fresh scene as play/ builds it, its own PlayerPrefs file, and the scripts' statics as at a new start.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Scripts keep their state in statics and the tests capture Console, so tests cannot run in
/// parallel.
/// </summary>
public abstract class game : IDisposable {
	protected StringWriter said = new StringWriter();
	TextWriter console = Console.Out;

	protected game () {
		// A new prefs file for each test keeps saved keys from leaking into the next one. Dispose
		// deletes it.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		// Printed sound, ad and store lines are what the tests assert on.
		Console.SetOut(said);
		restart();
	}

	public void Dispose () {
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}

	// a new start of the app: the saved data stays
	protected static void restart () {
		// Statics outlive a scene load, so each one is reset by hand here.
		HUD.hud = HUD.start = tutorial.showing = gameover.showing = score.gameend = false;
		main_menu.tut = mute.sound_flag = score.main_score = score.h_score = 0;
		Time.timeScale = 1;
		Engine.load(scene.build);
		// One step lets Start run before any test looks at the scene.
		Engine.step();
	}

	// Play with the tutorial seen; at x -25 the plane is clear of the bodies of the first kinds
	protected static void fly () {
		PlayerPrefs.SetInt("tutorial", 1);
		restart();
		plane.transform.position = new Vector3(-25, 43, 10);
		start.tap("play");
	}

	protected static GameObject plane {
		get { return GameObject.Find("/player(Clone)"); }
	}

	protected static T find<T> (string name) where T : Component {
		return GameObject.Find("/" + name).GetComponent<T>();
	}

	// a touch on the GUI object for one frame
	protected static void touch (string name) {
		Input.tap(start.centre(find<GUITexture>(name)));
		Engine.step();
	}

	protected static void wait_for (Func<bool> seen, float seconds) {
		// Steps are counted at 30 frames per second, so 20 seconds allows 600 steps. The final
		// assert fails on a timeout.
		for (int i = 0; i < seconds * 30 && !seen(); i++) Engine.step();
		Assert.True(seen());
	}

	// a copy of an obstacle prefab of the spawner's, as the spawner makes one
	protected static GameObject add (int kind, float x, float z) {
		GameObject prefab = plane.GetComponent<obstacle_spawner>().spawn_obj[kind];
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 43, z), Quaternion.identity);
	}

	protected static GameObject part (GameObject root, string tag) {
		foreach (Transform child in root.transform)
			if (child.tag == tag) return child.gameObject;
		return null;
	}

	// a cannonball where the plane is: the stand-in's physics sends the collision
	protected static void crash () {
		// The cannonball prefab is reached through obstacle kind 0.
		GameObject ball = plane.GetComponent<obstacle_spawner>().spawn_obj[0].GetComponent<del_pipe>().canon;
		UnityEngine.Object.Instantiate(ball, plane.transform.position, Quaternion.identity);
		Engine.step();
	}
}
