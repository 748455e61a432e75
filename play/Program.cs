// The start: loads the scene, turns typed commands into taps, keys and waits, and prints what the screen shows.
using System;
using UnityEngine;

public static class start {
	public static void Main () {
		Engine.load(scene.build);
		Engine.step();
		Console.WriteLine(screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			float seconds;
			KeyCode key;
			if (word[0] == "tap" && word.Length == 2) {
				if (!tap(word[1])) Console.WriteLine("no GUI object " + word[1]);
			}
			else if (word[0] == "key" && word.Length == 2 && Enum.TryParse(word[1], out key)) {
				Input.press(key);
				Engine.step();
			}
			else if (word[0] == "wait" && word.Length == 2 && float.TryParse(word[1], out seconds)) wait(seconds);
			else if (word[0] == "background") Engine.background();
			else Console.WriteLine("commands: tap NAME, key NAME, wait SECONDS, background");
			Console.WriteLine(screen());
		}
	}

	// a touch and a click at the centre of the GUI object for one frame, then 0.3 s of frames
	public static bool tap (string name) {
		GameObject o = GameObject.Find("/" + name);
		GUITexture t = o == null ? null : o.GetComponent<GUITexture>();
		if (t == null) return false;
		Input.tap(centre(t));
		Engine.step();
		wait(0.3f);
		return true;
	}

	public static Vector2 centre (GUITexture t) {
		Rect r = t.pixelInset;
		return new Vector2(t.transform.position.x * Screen.width + r.x + r.width / 2, t.transform.position.y * Screen.height + r.y + r.height / 2);
	}

	public static void wait (float seconds) {
		for (int i = (int)Math.Round(seconds / Engine.frame); i > 0; i--) Engine.step();
	}

	// the GUI objects shown, the text of each GUIText shown, and the plane
	public static string screen () {
		string shown = "shown:", texts = "";
		foreach (GameObject o in Engine.objects) {
			GUITexture t = o.GetComponent<GUITexture>();
			GUIText g = o.GetComponent<GUIText>();
			if ((t != null && t.enabled) || (g != null && g.enabled)) shown += " " + o.name;
			if (g != null && g.enabled) texts += "\n" + o.name + ": " + g.text;
		}
		GameObject p = GameObject.Find("/player(Clone)");
		if (p == null) return shown + texts + "\nplane: gone";
		Vector3 at = p.transform.position;
		float roll = p.transform.eulerAngles.z > 180 ? p.transform.eulerAngles.z - 360 : p.transform.eulerAngles.z;
		return shown + texts + "\nplane: at x " + at.x + " y " + at.y + " z " + at.z.ToString("0.0") + ", rolled " + roll;
	}
}
