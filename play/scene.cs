// Builds the game's scene in code, as the Unity scene and prefabs would, with blank placeholder art.
using UnityEngine;

/// <summary>
/// build is the loader the start hands to Engine.load, so it runs again whenever
/// Application.LoadLevel asks for a reload, and each time it remakes every object from nothing.
/// </summary>
public static class scene {
	// the obstacle prefabs, easiest first: the first tag is the root's, the others its children's
	static readonly string[] kinds = {
		"s_pipe", "i_pipe", "c_pipe", "cc_pipe", "s_wall", "i_wall", "Untagged d_pipe", "prop",
		"d_wall d_wall d_wall", "Untagged t_pipe", "Untagged 4_pipe", "moving_w moving_w moving_w",
		"fire_p", "fire_wall fire_wall_m", "turt", "fire_pipe_s", "fire_pipe_m", "Untagged s_laser i_laser",
		"laser_s_w w_laser", "d_turret d_turret_s", "Untagged c_laser_1 c_laser_2" };
	/// <summary>
	/// shared with piece: player fills pipe_m, wall_m and canon_fire before it makes the
	/// cannonball, and it sets cannonball before it makes the obstacles, so every obstacle's
	/// del_pipe gets all four.
	/// </summary>
	static Material[] pipe_m;
	static Material[] wall_m;
	static GameObject cannonball;
	static AudioClip canon_fire;

	public static void build () {
		RenderSettings.fog = false;
		RenderSettings.fogDensity = 0;
		RenderSettings.ambientLight = new Color(1, 1, 1, 1);
		GameObject cam = new GameObject("Camera");
		cam.transform.position = new Vector3(-10, 48, 0);
		Camera main_cam = cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<SmoothFollow>();

		main_menu menu = new GameObject("main_menu").AddComponent<main_menu>();
		// the inset has no size, so the start taps at x times the screen width plus the inset x,
		// and the same for y: play, at 0.5, 0.5 with inset 0, 40, is tapped at (400, 280) on the
		// 800 by 480 screen.
		menu.credit = texture("credit", 0.5f, 0, 0, -20, true);
		menu.play = texture("play", 0.5f, 0.5f, 0, 40, true);
		// only credit and play start shown; every other texture made here starts hidden, as does
		// each text made by text.
		menu.rank = texture("rank", 0.5f, 0.5f, 0, -161, false);
		menu.ok = texture("main_menu_ok", 0.5f, 0.5f, -200, -150, false);
		menu.later = texture("later", 0.5f, 0.5f, 80, -150, false);

		tutorial tut = new GameObject("tutorial").AddComponent<tutorial>();
		tut.down = texture("down", 0.1f, 0.3f, -28, 0, false);
		tut.msg = texture("msg", 0.5f, 0.5f, 0, -100, false);
		tut.ok = texture("tutorial_ok", 0.5f, 0.5f, -200, -220, false);
		tut.tut_images = new Texture[5];
		// five pages, named tutorial_page_1 to tutorial_page_5, are art only and have no object of
		// their own.
		for (int i = 0; i < 5; i++) tut.tut_images[i] = blank<Texture>("tutorial_page_" + (i + 1));

		HUD hud = new GameObject("HUD").AddComponent<HUD>();
		hud.move_pad = texture("move_pad", 0, 0, 0, 10, false);
		hud.left_45 = texture("left_45", 0.59f, 0.26f, -134, -21, false);
		hud.right_45 = texture("right_45", 0.89f, 0.26f, -10, -21, false);
		hud.turn_90 = texture("turn_90", 0.74f, 0.35f, -72, -64, false);
		hud.turn_reset = texture("turn_reset", 0.74f, 0.16f, -72, -118, false);
		// pause, at (0, 1) with inset (10, -90), is tapped at (10, 390).
		hud.pause = texture("pause", 0, 1, 10, -90, false);
		hud.music = texture("music", 0, 1, 100, -90, false);
		hud.score_text = text("score_text");
		hud.h_score = text("h_score");
		hud.pause_text = text("pause_text");
		// the only text given words here.
		hud.pause_text.text = "Paused";
		hud.main_cam = main_cam;

		gameover over = new GameObject("gameover").AddComponent<gameover>();
		over.bg = texture("bg", 0.5f, 0.5f, 0, 0, false);
		over.retry = texture("retry", 0.5f, 0.5f, 0, -100, false);
		over.new_h = texture("new_h", 0.5f, 0.5f, 100, 100, false);
		over.score_m = text("score_m");
		over.score_h = text("score_h");

		effects fx = new GameObject("effects").AddComponent<effects>();
		fx.effect_text = text("effect_text");
		fx.sun = light("sun", 0.5f);
		fx.flashlight = light("flashlight", 1);
		fx.pointlight = light("pointlight", 1);
		new GameObject("mute").AddComponent<mute>();
		GameObject fps = new GameObject("FPS");
		// added directly rather than through text, so this GUIText is not switched off here.
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPS>();

		// two identical tunnels: the first stays in the scene as the tunnel the plane starts in,
		// and the second is taken out by Engine.prefab to serve only as the pattern for later
		// tunnels.
		GameObject tunnel_one = tunnel();
		GameObject tunnel_prefab = tunnel();
		Engine.prefab(tunnel_prefab);
		// the player is built as a prefab, and only this copy, named player(Clone), runs; it
		// starts at the same point as the first tunnel's start trigger, (-10, 43, 10).
		Object.Instantiate(player(tunnel_one, tunnel_prefab, main_cam), new Vector3(-10, 43, 10), Quaternion.identity);
	}

	/// <summary>
	/// with a zero-size inset the texture is a point at the inset corner, and that point is where
	/// the start taps.
	/// </summary>
	static GUITexture texture (string name, float x, float y, float inset_x, float inset_y, bool shown) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		GUITexture t = o.AddComponent<GUITexture>();
		t.texture = blank<Texture>(name);
		t.pixelInset = new Rect(inset_x, inset_y, 0, 0);
		t.enabled = shown;
		return t;
	}

	static GUIText text (string name) {
		GUIText t = new GameObject(name).AddComponent<GUIText>();
		t.enabled = false;
		return t;
	}

	static Light light (string name, float intensity) {
		Light l = new GameObject(name).AddComponent<Light>();
		l.intensity = intensity;
		return l;
	}

	/// <summary>
	/// the placeholder art is a bare object that holds only its name.
	/// </summary>
	static T blank<T> (string name) where T : Object, new() {
		T art = new T();
		art.name = name;
		return art;
	}

	/// <summary>
	/// the parent is set first, so at is taken relative to the parent.
	/// </summary>
	static GameObject child (string name, GameObject parent, Vector3 at) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		o.transform.localPosition = at;
		return o;
	}

	static BoxCollider box (GameObject o, Vector3 size, bool trigger) {
		BoxCollider b = o.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	// the next tunnel joins at tunnel_start; score reads the triggers start and end
	static GameObject tunnel () {
		// tunnel_start ends up at (-10, 43, 200) in the world, 200 ahead of this origin on z.
		GameObject t = new GameObject("tunnel");
		t.transform.position = new Vector3(-10, 43, 0);
		child("tunnel_start", t, new Vector3(0, 0, 200)).transform.eulerAngles = new Vector3(0, 180, 270);
		// five spawn points tagged swan_pos, at local z 40, 80, 120, 160 and 200.
		for (int i = 1; i <= 5; i++) child("swan_pos", t, new Vector3(0, 0, 40 * i)).tag = "swan_pos";
		// start and end are triggers 60 by 60 across and 4 deep, at local z 10 and 150.
		box(child("start", t, new Vector3(0, 0, 10)), new Vector3(60, 60, 4), true);
		box(child("end", t, new Vector3(0, 0, 150)), new Vector3(60, 60, 4), true);
		return t;
	}

	/// <summary>
	/// the prefabs and the scene tunnel that score and the spawner refer to lie outside this tree,
	/// so the player's copy keeps pointing at them, while plane, a child, is repointed at the
	/// copy's own child.
	/// </summary>
	static GameObject player (GameObject tunnel_one, GameObject tunnel_prefab, Camera main_cam) {
		GameObject p = new GameObject("player");
		p.AddComponent<Rigidbody>();
		box(p, new Vector3(2, 2, 4), false);
		score s = p.AddComponent<score>();
		s.tunnel = tunnel_prefab;
		s.tunnel_one = tunnel_one;
		// only the scene tunnel's tunnel_start is looked up; the prefab tunnel's is not.
		foreach (Transform part in tunnel_one.transform)
			if (part.name == "tunnel_start") s.tunnel_start = part.gameObject;
		s.exp = new GameObject("explosion");
		Engine.prefab(s.exp);
		s.main_cam = main_cam;
		s.exp_sound = blank<AudioClip>("explosion");
		s.plane = child("plane", p, new Vector3());

		pipe_m = new Material[6];
		for (int i = 0; i < 6; i++) pipe_m[i] = blank<Material>("pipe_" + i);
		wall_m = new Material[12];
		for (int i = 0; i < 12; i++) wall_m[i] = blank<Material>("wall_" + i);
		canon_fire = blank<AudioClip>("cannon_fire");
		// the cannonball is itself a scripted piece tagged canon, then given a Rigidbody and a
		// solid 3 by 3 by 3 box before it becomes a prefab.
		cannonball = piece("cannonball", "canon", null, true);
		cannonball.AddComponent<Rigidbody>();
		box(cannonball, new Vector3(3, 3, 3), false);
		Engine.prefab(cannonball);

		obstacle_spawner spawner = p.AddComponent<obstacle_spawner>();
		// spawn_pos and spawn_pipe are five empty slots each; nothing here fills them.
		spawner.spawn_pos = new Transform[5];
		spawner.spawn_pipe = new GameObject[5];
		spawner.spawn_obj = new GameObject[kinds.Length];
		// one prefab per entry of kinds, 21 in all, named obstacle_0 to obstacle_20 in the same
		// order.
		for (int i = 0; i < kinds.Length; i++) spawner.spawn_obj[i] = obstacle("obstacle_" + i, kinds[i].Split(' '));
		// from here on, the player and its plane child are out of the scene, so the copy made in
		// build is the only player that runs.
		Engine.prefab(p);
		return p;
	}

	// a trigger named obs scores when passed; the body, off centre, meets the plane only where del_pipe moves it across
	static GameObject obstacle (string name, string[] tags) {
		// the root is always scripted; each further tag adds a child of the root, not of the
		// previous piece, scripted only when its tag differs from the root's. d_wall d_wall d_wall
		// gives a scripted root and two plain children, and body ends as the last child, or as the
		// root when there is one tag.
		GameObject root = piece(name, tags[0], null, true);
		GameObject body = root;
		for (int i = 1; i < tags.Length; i++) body = piece(tags[i], tags[i], root, tags[i] != tags[0]);
		// obs sits at the root and is 60 by 60 by 2; body is 4 wide, 6 along x from the last
		// piece.
		box(child("obs", root, new Vector3()), new Vector3(60, 60, 2), true);
		box(child("body", body, new Vector3(6, 0, 0)), new Vector3(4, 60, 2), false);
		// this takes the whole tree out of the scene, children included.
		Engine.prefab(root);
		return root;
	}

	static GameObject piece (string name, string tag, GameObject parent, bool script) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		if (parent != null) o.transform.parent = parent.transform;
		o.AddComponent<Renderer>();
		// an unscripted piece stops here with only a Renderer.
		if (!script) return o;
		o.AddComponent<AudioSource>();
		del_pipe d = o.AddComponent<del_pipe>();
		d.pipe_m = pipe_m;
		d.wall_m = wall_m;
		d.canon = cannonball;
		d.canon_fire = canon_fire;
		// the barrel sits 3 units back on z from the piece.
		if (tag == "turt" || tag == "d_turret_s") d.barrel = child("barrel", o, new Vector3(0, 0, -3));
		// this matches any tag containing laser, such as s_laser, laser_s_w, w_laser or c_laser_1.
		if (tag.Contains("laser")) {
			o.AddComponent<LineRenderer>();
			o.AddComponent<laser>();
		}
		return o;
	}
}
