// One test for each thing the game does, through the scripts as play/ joins them, then the rules they rest on.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs on the fresh scene, PlayerPrefs file and reset statics that the game base class
/// sets up in its constructor, and xunit builds a new instance for every test.
/// </summary>
public class jobs : game {
	[Fact]
	public void load_spawns_the_player_fills_the_first_tunnel_shows_the_menu_and_sets_default_prefs () {
		// Slots 0 and 1 start empty, and slots 2 to 4 hold obstacles at z 40*(j+1), which is 120,
		// 160 and 200.
		GameObject[] spawned = plane.GetComponent<obstacle_spawner>().spawn_pipe;
		Assert.Null(spawned[0]);
		Assert.Null(spawned[1]);
		for (int j = 2; j < 5; j++) Assert.Equal(40 * (j + 1), spawned[j].transform.position.z);
		Assert.True(find<GUITexture>("credit").enabled && find<GUITexture>("play").enabled);
		Assert.False(find<GUITexture>("rank").enabled || find<GUITexture>("retry").enabled);
		foreach (string key in new[] { "h_score", "sound", "music", "tutorial", "rate" }) Assert.True(PlayerPrefs.HasKey(key));
	}

	[Fact]
	public void play_hides_the_menu_shows_the_hud_and_opens_the_tutorial_the_first_time () {
		Assert.False(find<GUITexture>("left_45").enabled);
		start.tap("play");
		Assert.False(find<GUITexture>("credit").enabled || find<GUITexture>("play").enabled);
		Assert.True(find<GUITexture>("left_45").enabled && find<GUITexture>("tutorial_ok").enabled);
		Assert.False(HUD.start);
	}

	[Fact]
	public void tutorial_points_at_each_control_and_after_the_fifth_page_starts_the_run_and_is_skipped_next_time () {
		start.tap("play");
		string[] controls = { "move_pad", "left_45", "turn_90", "right_45", "turn_reset" };
		for (int page = 0; page < 5; page++) {
			Vector3 pointer = find<GUITexture>("down").transform.position;
			// The pointer's position is in screen fractions, so it is scaled by the screen size
			// into pixels, the units HitTest compares against.
			Assert.True(find<GUITexture>(controls[page]).HitTest(new Vector3(pointer.x * Screen.width, pointer.y * Screen.height, 0)));
			Assert.Equal("tutorial_page_" + (page + 1), find<GUITexture>("msg").texture.name);
			Assert.False(HUD.start);
			start.tap("tutorial_ok");
		}
		Assert.True(HUD.start);
		Assert.False(find<GUITexture>("msg").enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		restart();
		start.tap("play");
		Assert.True(HUD.start);
		Assert.False(find<GUITexture>("msg").enabled);
	}

	[Fact]
	public void rate_prompt_comes_by_chance_later_closes_it_and_ok_opens_the_store_once_for_all () {
		GUITexture rank = find<GUITexture>("rank");
		// wait_for steps at most seconds*30 frames, so this allows up to 9000 frames for the
		// prompt to appear by chance.
		wait_for(() => rank.enabled, 300);
		Assert.False(find<GUITexture>("play").enabled);
		start.tap("later");
		Assert.False(rank.enabled || find<GUITexture>("later").enabled);
		Assert.True(find<GUITexture>("play").enabled);
		wait_for(() => rank.enabled, 300);
		start.tap("main_menu_ok");
		Assert.Contains("open: market://details?id=com.CrazyGames.aceofthetunnel", said.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		// With rate saved as 1, a new start followed by a minute of frames must not bring the
		// prompt back.
		restart();
		start.wait(60);
		Assert.False(find<GUITexture>("rank").enabled);
	}

	[Fact]
	public void delete_key_clears_the_saved_data () {
		Input.press(KeyCode.Delete);
		Engine.step();
		Assert.False(PlayerPrefs.HasKey("h_score"));
	}

	[Fact]
	public void the_plane_flies_faster_each_second_up_to_seventy_and_the_hud_shows_the_scores () {
		fly();
		HUD hud = find<HUD>("HUD");
		// Two seconds into the run, the speed is between 9 and 10 and the plane has covered about
		// 19 to 22 units.
		start.wait(2);
		Assert.InRange(hud.constantVelocity, 9, 10);
		Assert.InRange(plane.transform.position.z, 19, 22);
		Assert.Equal("Score : 0", find<GUIText>("score_text").text);
		Assert.Equal("Heighest : 0", find<GUIText>("h_score").text);
		// The speed keeps rising after the plane is destroyed, and twenty more seconds take it to
		// its cap of 70, with a 0.2 margin allowed above that.
		UnityEngine.Object.Destroy(plane);
		start.wait(20);
		Assert.InRange(hud.constantVelocity, 70, 70.2f);
	}

	[Fact]
	public void roll_buttons_roll_the_plane_and_light_up_for_a_moment () {
		fly();
		string[] buttons = { "left_45", "right_45", "turn_90", "turn_reset" };
		// Rolls are read back in 0 to 360 degrees, so right_45 shows as 315, and turn_reset
		// returns to 0.
		float[] rolls = { 45, 315, 90, 0 };
		for (int i = 0; i < 4; i++) {
			touch(buttons[i]);
			Assert.Equal(rolls[i], plane.transform.eulerAngles.z);
			// A pressed button's alpha is 1 at once and back to 0.5 after 0.3 s.
			Assert.Equal(1, find<GUITexture>(buttons[i]).color.a);
			start.wait(0.3f);
			Assert.Equal(0.5f, find<GUITexture>(buttons[i]).color.a);
		}
	}

	[Fact]
	public void music_button_mutes_and_unmutes_and_the_setting_holds_at_the_next_load () {
		fly();
		start.tap("music");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		fly();
		// A red value of 0.965 marks music as muted and 0.502 marks it as on, and the muted state
		// carries over to the next fly().
		Assert.Equal(0.965f, find<GUITexture>("music").color.r);
		Assert.Equal(0, AudioListener.volume);
		start.tap("music");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(0.502f, find<GUITexture>("music").color.r);
	}

	[Fact]
	public void pause_slows_time_and_shows_an_ad_pause_again_resumes_and_the_background_pauses_a_run () {
		Assert.Contains("ad: the next ad is loaded", said.ToString());
		// A background event while not in a run leaves the time scale at 1.
		Engine.background();
		Assert.Equal(1, Time.timeScale);
		fly();
		start.tap("pause");
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(find<GUIText>("pause_text").enabled);
		// Pausing shows the loaded ad and then loads the next one, in that order.
		Assert.EndsWith("ad: the loaded ad is shown\nad: the next ad is loaded\n", said.ToString());
		// The second pause tap leaves time slowed, and only the third tap resumes it.
		start.tap("pause");
		Assert.Equal(0.0001f, Time.timeScale);
		start.tap("pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(find<GUIText>("pause_text").enabled);
		Engine.background();
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(find<GUIText>("pause_text").enabled);
	}

	[Fact]
	public void passing_an_obstacle_scores_ten () {
		fly();
		// The first pass must score exactly 10, not more.
		wait_for(() => score.main_score > 0, 20);
		Assert.Equal(10, score.main_score);
	}

	[Fact]
	public void the_end_of_a_tunnel_joins_the_next_and_the_start_of_the_next_removes_the_old () {
		fly();
		wait_for(() => GameObject.Find("/tunnel(Clone)") != null, 20);
		Transform next = GameObject.Find("/tunnel(Clone)").transform;
		// The next tunnel sits unrotated at z 200, and every obstacle spawned for it lies beyond
		// that z.
		Assert.Equal(new Vector3(-10, 43, 200), next.position);
		Assert.Equal(new Vector3(), next.eulerAngles);
		Assert.All(plane.GetComponent<obstacle_spawner>().spawn_pipe, p => Assert.True(p.transform.position.z > 200));
		Assert.NotNull(GameObject.Find("/tunnel"));
		wait_for(() => GameObject.Find("/tunnel") == null, 5);
		Assert.True(plane.transform.position.z > 200);
	}

	[Fact]
	public void the_spawner_sets_turrets_on_a_wall_turned_round () {
		// A score of 800 allows every kind, and turrets come by chance, so the spawner is run up
		// to 200 times until one appears.
		score.main_score = 800;
		obstacle_spawner spawner = plane.GetComponent<obstacle_spawner>();
		GameObject turret = null;
		for (int i = 0; i < 200 && turret == null; i++) {
			spawner.spawn_obs(GameObject.Find("/tunnel"));
			turret = Array.Find(spawner.spawn_pipe, p => p != null && p.tag == "turt");
		}
		Vector3 at = turret.transform.position;
		// A turret sits on the ceiling or floor (y 65 or 21) or on a side wall (x 11 or -32),
		// turned 180 degrees about y.
		Assert.True(at.y == 65 || at.y == 21 || at.x == 11 || at.x == -32);
		Assert.Equal(180, turret.transform.eulerAngles.y);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(100, 4)]
	[InlineData(110, 7)]
	[InlineData(300, 9)]
	[InlineData(310, 12)]
	[InlineData(500, 14)]
	[InlineData(600, 17)]
	[InlineData(700, 20)]
	[InlineData(800, 21)]
	public void get_obs_allows_more_kinds_as_the_score_grows (int points, int max) {
		score.main_score = points;
		obstacle_spawner spawner = plane.GetComponent<obstacle_spawner>();
		spawner.get_obs();
		Assert.Equal(max, spawner.max);
	}

	[Fact]
	public void obstacles_take_a_material_turn_and_place_by_kind_lasers_sweep_walls_turn_props_spin_and_sounds_switch_on_near () {
		// Kinds 0, 17, 11 and 7 are placed at z 80, near the plane's start, and kind 12 at z 200,
		// far away.
		GameObject pipe = add(0, -10, 80), pair = add(17, -10, 80), wall = add(11, -10, 80), prop = add(7, -10, 80), fire = add(12, -10, 200);
		GameObject beam = part(pair, "s_laser");
		// The bounds start at the opposite ends of the sweep, so the asserts pass only if the beam
		// reaches exactly x 8 and x -29.
		float low = 8, high = -29;
		for (int i = 0; i < 150; i++) {
			Engine.step();
			low = Math.Min(low, beam.transform.position.x);
			high = Math.Max(high, beam.transform.position.x);
		}
		Assert.StartsWith("pipe_", pipe.renderer.material.name);
		Assert.InRange(pipe.transform.position.x, -20, -2);
		Assert.Equal(270, pipe.transform.eulerAngles.x);
		Assert.Equal(8, high);
		Assert.Equal(-29, low);
		Assert.Contains(wall.transform.eulerAngles.z, new[] { 45f, 315f });
		float spun = prop.transform.eulerAngles.z;
		// The propeller has spun about 85 degrees in either direction, so 85 and 275 both pass.
		Assert.InRange(Math.Min(spun, 360 - spun), 84, 86);
		Assert.True(beam.audio.enabled);
		Assert.False(fire.audio.enabled);
	}

	[Fact]
	public void turrets_fire_at_a_plane_in_range_and_cannonballs_outlive_passing_for_ten_seconds_while_obstacles_behind_go () {
		// The turret at z 60 is in range and the one at z 200 is not, and the pipe at z 5 sits
		// behind the plane.
		GameObject near = add(14, 11, 60), far = add(14, 11, 200), behind = add(0, -10, 5);
		start.wait(0.6f);
		Assert.True(behind == null && far != null);
		// A split length of 2 means exactly one cannon shot was heard.
		Assert.Equal(2, said.ToString().Split("sound: cannon_fire").Length);
		GameObject ball = Engine.objects.Find(o => o.tag == "canon");
		Assert.True(ball.rigidbody.velocity.z < 0);
		UnityEngine.Object.Destroy(near);
		start.wait(2);
		Assert.True(ball != null && ball.transform.position.z < plane.transform.position.z);
		// The ball survives the turret's removal and passing the plane, and it is gone about ten
		// seconds after the turret is destroyed.
		start.wait(8.1f);
		Assert.True(ball == null);
	}

	[Fact]
	public void a_crash_explodes_the_plane_saves_a_new_best_and_shows_game_over_until_retry () {
		fly();
		score.main_score = 30;
		crash();
		Assert.Contains("sound: explosion at volume 1\nthe phone vibrates", said.ToString());
		Assert.Equal(30, PlayerPrefs.GetInt("h_score"));
		Assert.False(find<GUITexture>("retry").enabled);
		// Game over waits 1.4 s after the crash, then stops time and shows the scores and the
		// new-best badge.
		start.wait(1.4f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Score : 30", find<GUIText>("score_m").text);
		Assert.Equal("Highest : 30", find<GUIText>("score_h").text);
		Assert.True(find<GUITexture>("new_h").enabled);
		start.tap("retry");
		Assert.Equal(1, Time.timeScale);
		Assert.True(find<GUITexture>("play").enabled && !find<GUITexture>("retry").enabled);
	}

	[Fact]
	public void a_crash_below_the_best_keeps_the_best () {
		PlayerPrefs.SetInt("h_score", 100);
		fly();
		score.main_score = 30;
		crash();
		start.wait(1.4f);
		Assert.Equal(100, PlayerPrefs.GetInt("h_score"));
		Assert.Equal("Highest : 100", find<GUIText>("score_h").text);
		Assert.False(find<GUITexture>("new_h").enabled);
	}

	[Fact]
	public void the_camera_follows_behind_and_above_and_backs_off_once_when_the_plane_is_gone () {
		fly();
		start.wait(1);
		Transform cam = GameObject.Find("/Camera").transform;
		// The camera sits 10 units behind the plane at height 48, 5 above the flight height of 43.
		Assert.Equal(plane.transform.position.z - 10, cam.position.z, 3);
		Assert.Equal(48, cam.position.y, 3);
		UnityEngine.Object.Destroy(plane);
		Engine.step();
		float z = cam.position.z;
		start.wait(0.5f);
		// Half a second after the plane is gone, the camera has moved back 200 units from where it
		// was one frame after the loss.
		Assert.Equal(z - 200, cam.position.z, 3);
	}

	[Fact]
	public void tunnel_effects_come_by_chance_during_a_run_and_pass_after_forty_seconds () {
		fly();
		UnityEngine.Object.Destroy(plane);
		GUIText message = find<GUIText>("effect_text");
		effects fx = find<effects>("effects");
		// The effect comes by chance, so up to 90000 frames are allowed; type 0 means fog, and any
		// other type sets the ambient red to 0.2.
		wait_for(() => message.enabled, 3000);
		Assert.Equal(fx.effect_type == 0 ? "Foggy Tunnel Ahead" : "Dark Tunnel Ahead", message.text);
		Assert.True(fx.effect_type == 0 ? RenderSettings.fog : RenderSettings.ambientLight.r == 0.2f);
		start.wait(4.1f);
		Assert.False(message.enabled);
		Assert.True(fx.sun.intensity < 0.5f);
		// The message hides after about 4 s, and at about 40 s the sun returns to 0.5 and the
		// settings are restored.
		start.wait(36);
		Assert.Equal(0.5f, fx.sun.intensity);
		Assert.True(fx.effect_type == 0 ? !RenderSettings.fog : RenderSettings.ambientLight.r == 1);
	}

	[Fact]
	public void the_fps_counter_shows_frames_per_second_four_times_a_second () {
		start.wait(1);
		// At the engine's rate the counter reads about 30, and its next update is due within a
		// quarter second.
		Assert.InRange(int.Parse(find<GUIText>("FPS").text), 28, 32);
		Assert.InRange(find<FPS>("FPS").nextUpdate - Time.time, 0, 0.25f);
	}

	[Fact]
	public void the_laser_draws_a_zigzag_from_its_object_to_sixty_units_above () {
		GameObject beam = part(add(17, -10, 80), "s_laser");
		start.wait(0.1f);
		Vector3 at = beam.transform.position;
		Vector3[] points = beam.GetComponent<LineRenderer>().points;
		Assert.Equal(at, points[0]);
		// The second point lies 2 to 4 units from the spot 60 above the beam, and the last point
		// ends within 1.2 of the start.
		Assert.InRange(Vector3.Distance(points[1], at + new Vector3(0, 60, 0)), 1.99f, 4.01f);
		Assert.InRange(Vector3.Distance(points[points.Length - 1], at), 0, 1.2f);
		Assert.True(points.Length >= 16);
	}

	[Fact]
	public void taps_within_a_fifth_of_a_second_are_held_off () {
		start.tap("play");
		tutorial tut = find<tutorial>("tutorial");
		// touch presses for one frame without start.tap's 0.3 s wait, so a second touch 0.1 s
		// later is ignored, while one at 0.3 s counts.
		touch("tutorial_ok");
		start.wait(0.1f);
		touch("tutorial_ok");
		Assert.Equal(1, tut.tut_count);
		start.wait(0.2f);
		touch("tutorial_ok");
		Assert.Equal(2, tut.tut_count);
		fly();
		touch("left_45");
		start.wait(0.1f);
		// This right_45 press comes too soon and is ignored, so the roll stays at 45 until the
		// later press gives 315.
		touch("right_45");
		Assert.Equal(45, plane.transform.eulerAngles.z);
		start.wait(0.2f);
		touch("right_45");
		Assert.Equal(315, plane.transform.eulerAngles.z);
	}
}
