/*
 * Drives the example game through text commands, one test per feature. Each test starts a scene
 * with Example.Start and feeds it commands such as frames, click, key, touch and pref through
 * Play. It then checks the console lines it captured, the draw calls in Engine.drawn, object
 * positions, saved prefs and static game state. All tests share the console and the static engine
 * state, so each one begins with a fresh Example.Start. PickLevel and StartLevel fold the common
 * start-up steps into one call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, each driving the example's scenes with its commands.
public class JobTests
{
	// Runs the commands on the current scene and returns what they printed.
	internal static string Play (params string[] lines)
	{
		// Each call swaps in a new writer, so the returned text holds only what these lines
		// printed and none of the earlier output.
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in lines)
			Example.Run(line);
		return output.ToString();
	}

	/// <summary>
	/// First throws when no scene object carries the name; a named object without the component
	/// gives whatever GetComponent returns.
	/// </summary>
	internal static T Part<T> (string name) where T : Component => Engine.scene.First(g => g.name == name).GetComponent<T>();

	internal static Vector3 At (string name) => Part<Transform>(name).position;

	/// <summary>
	/// This is a whole-string match, so the bounds, skin and label must all be equal.
	/// </summary>
	internal static bool Drawn (string control) => Engine.drawn.Contains(control);

	// Start, then Redux or Retro, then a cell of the level grid.
	internal static string PickLevel (bool retro, int cell, params string[] prefs)
	{
		Example.Start("menu");
		Play(prefs);
		// The cell maps to a grid five cells wide with steps of 70 by 56 pixels: cell 7 clicks at
		// x 345 + 2*70 = 485, y 198 + 1*56 = 254. Prefs are played after Start and before the
		// first frame, and only this last Play's output is returned.
		return Play("frames 1", "click 450 290", retro ? "click 600 300" : "click 300 300", $"click {345 + cell % 5 * 70} {198 + cell / 5 * 56}");
	}

	// The first level of a mode, with the default paddle speed the menu saves.
	internal static void StartLevel (bool retro)
	{
		LevelMaster.isRetro = retro;
		// Scene 24 is the first retro level and scene 2 the first redux level, the same nextLevel
		// values the level grid sets.
		Example.Start(retro ? "24" : "2");
		Play("pref paddleSpeed 200.0");
	}

	[Fact]
	public void Menu_buttons_move_between_screens_and_exit_quits ()
	{
		Example.Start("menu");
		// Each screen is reached by a click, and a frame runs before Engine.drawn is checked.
		Play("frames 1", "click 450 290", "click 300 300", "frames 1");
		Assert.Contains(Engine.drawn, d => d.StartsWith("SelectionGrid"));
		Play("click 480 440", "click 600 300", "frames 1");
		Assert.Contains(Engine.drawn, d => d.StartsWith("SelectionGrid"));
		Play("click 480 440", "click 480 430", "click 450 360", "frames 1");
		Assert.True(Drawn("Button [405, 335, 200, 50] mySkinCalibrate \"\""));
		Play("click 470 420", "frames 1");
		Assert.True(Drawn("Button [420, 270, 150, 50] mySkinStart \"\""));
		// The exit button and Escape each print quit, so two lines are expected.
		Assert.Equal("quit\nquit\n", Play("click 470 420", "key Escape"));
	}

	[Fact]
	public void Level_select_starts_an_unlocked_level_and_not_a_locked_one ()
	{
		// With three levels completed, cell 3 is locked and prints nothing. Cell 2 loads scene 4,
		// which is cell plus two, and sets currLevel 3 and nextLevel 4.
		Assert.Equal("", PickLevel(false, 3, "pref levelsCompleted 3"));
		Assert.Equal("load scene 4\n", PickLevel(false, 2, "pref levelsCompleted 3"));
		Assert.Equal((false, 3, 4), (LevelMaster.isRetro, LevelMaster.currLevel, LevelMaster.nextLevel));
		Assert.NotNull(Part<Paddle>("Paddle"));
	}

	[Fact]
	public void Options_save_speed_and_calibration_on_back ()
	{
		Example.Start("menu");
		Play("pref paddleDeadZone 0.5", "frames 1");
		// After the first frame the dead zone reads 0, although 0.5 was stored just before.
		Assert.Equal(200, PlayerPrefs.GetFloat("paddleSpeed"));
		Assert.Equal(0, PlayerPrefs.GetFloat("paddleDeadZone"));
		Play("click 450 360", "click 450 280", "click 405 330", "click 450 420");
		Assert.Equal(150, PlayerPrefs.GetFloat("paddleSpeed"));
		// The slider shows the value inverted; frames before Back keep it.
		Play("click 450 360", "click 405 330", "frames 2", "click 450 420");
		Assert.Equal(0.02f, PlayerPrefs.GetFloat("paddleDeadZone"), 5);
	}

	[Fact]
	public void Control_buttons_swap_highlight_and_save_the_mode ()
	{
		Example.Start("menu");
		Play("frames 1", "click 200 350", "frames 1");
		// The fallback of 1 means this passes only if 0 was really stored.
		Assert.Equal(0, PlayerPrefs.GetInt("isTilt", 1));
		Assert.True(Drawn("Button [115.2, 295, 200, 40] mySkinControls image:tiltButtonOff"));
		Assert.True(Drawn("Button [115.2, 335, 200, 40] mySkinControls image:touchButton"));
		Play("click 200 310", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("isTilt"));
		Assert.True(Drawn("Button [115.2, 295, 200, 40] mySkinControls image:tiltButton"));
	}

	[Fact]
	public void LevelMaster_is_made_once_with_the_saved_scores_and_survives_loads ()
	{
		PickLevel(false, 0, "pref reduxScore1 500", "pref retroScore20 7");
		// Pref keys count from 1 and the arrays from 0: reduxScore1 lands at index 0 and
		// retroScore20 at index 19.
		Assert.Equal(500, LevelMaster.reduxScores[0]);
		Assert.Equal(7, LevelMaster.retroScores[19]);
		GameObject master = GameObject.FindGameObjectWithTag("LevelMaster");
		Assert.True(master);
		Application.LoadLevel(0);
		Play("frames 2");
		// After going back to the menu and running two frames, the tagged object is still the same
		// single instance.
		Assert.Same(master, Assert.Single(Engine.scene, g => g.tag == "LevelMaster"));
		Assert.NotNull(Part<MainMenu>("MainMenu"));
	}

	[Fact]
	public void Load_screen_counts_down_shows_the_touch_hint_and_a_touch_loads_the_first_level ()
	{
		LevelMaster.isRetro = true;
		Example.Start("23");
		Play("pref isTilt 0", "frames 1");
		Assert.Contains(Engine.drawn, d => d.EndsWith("\"21\""));
		Assert.True(Part<Transform>("TouchMessage").active);
		Assert.False(Part<Transform>("TiltMessage").active);
		// With tilt off, the touch hint shows, and a touch goes straight to scene 24.
		Assert.Equal("load scene 24\n", Play("touch Began 100 100"));
		Assert.Equal(24, LevelMaster.nextLevel);
	}

	[Fact]
	public void Paddle_steers_by_keys_and_tilt_launches_one_ball_and_pauses ()
	{
		StartLevel(false);
		Play("frames 1", "axis 1", "frames 1", "axis 0");
		// One frame at axis 1 moves the paddle to x 4. Tilt -0.5 for one frame then brings it to
		// 6, so negative tilt steers the same way as positive axis.
		Assert.Equal(4, At("Paddle").x, 4);
		Play("tilt -0.5", "frames 1", "tilt 0");
		Assert.Equal(6, At("Paddle").x, 4);
		// A second Space adds no ball; the single ball sits at (2, 0, 5).
		Play("key Space", "key Space");
		Assert.Equal(new Vector3(2, 0, 5), Assert.Single(Engine.scene, g => g.name == "Ball").transform.position);
		Play("key Escape");
		Assert.Equal((BreakoutGameState.pause, 0f), (BreakoutGame.SP.gameState, Time.timeScale));
		Play("key Escape");
		Assert.Equal((BreakoutGameState.playing, 1f), (BreakoutGame.SP.gameState, Time.timeScale));
	}

	[Fact]
	public void Hits_deflect_the_ball_push_it_along_z_and_catch_the_power_up ()
	{
		Example.Start("2");
		Play("frames 1", "key Space");
		Rigidbody ball = Part<Rigidbody>("Ball");
		// Each hit is delivered as a collision between the named object and Ball. Two paddle hits
		// give two sounds and two sparks.
		string output = Play("hit Paddle Ball", "hit PaddleOpposite Ball");
		Assert.Equal(2, ball.velocity.x);
		Assert.Equal("sound Paddle audioHit\nsound PaddleOpposite audioHit\n", output);
		Assert.Equal(2, Engine.scene.Count(g => g.name == "sparkPrefab"));
		Play("hit SideWallLeft Ball");
		Assert.InRange(ball.velocity.z, 11, 13);
		float z = ball.velocity.z;
		ball.transform.position = new Vector3(2, 0, 3);
		// With the ball moved to z 3, the next wall hit lowers z velocity by 1 to 3 instead of
		// raising it.
		Play("hit SideWallLeft Ball");
		Assert.InRange(ball.velocity.z, z - 3, z - 1);
		Play("hit Paddle PowerUp");
		// Catching the power-up with the paddle scores 100 and removes it.
		Assert.Equal(100, BreakoutGame.SP.score);
		Assert.DoesNotContain(Engine.scene, g => g.name == "PowerUp");
	}

	[Fact]
	public void Scene_parts_move_as_their_comments_say ()
	{
		Example.Start("2");
		// The spinning power-up travels toward the player at 15 a second.
		Play("frames 10");
		Assert.Equal(11, At("PowerUp").z, 3);
		// After 40 more frames, 50 in all, the power-up has left the scene.
		Play("frames 40");
		Assert.Equal(1, At("MoveMe").x, 3);
		Assert.Equal(1, At("MoveMeUp").z, 3);
		Assert.Equal((-5, 25), (MathF.Round(At("FallingBlock").y, 3), MathF.Round(At("FallingBlock").z, 3)));
		Vector3 facing = Part<Transform>("RotateMe").rotation * Vector3.forward;
		// RotateMe has turned so that the x of its forward direction equals sin 50 degrees.
		Assert.Equal(MathF.Sin(50 * MathF.PI / 180), facing.x, 3);
		Assert.InRange(At("Camera").y, 3, 3.1f);
		Assert.DoesNotContain(Engine.scene, g => g.name == "PowerUp");
		Play("frames 200");
		Assert.DoesNotContain(Engine.scene, g => g.name == "FallingBlock");
	}

	[Fact]
	public void Credits_scroll_up_and_loop ()
	{
		Example.Start("credits");
		Play("frames 50");
		Assert.Equal(0.1f, At("Credit1").y, 3);
		// After 350 frames in all, Credit1 has wrapped back to between -1 and 0, and Credit2 stays
		// 0.7 above -0.5.
		Play("frames 300");
		Assert.InRange(At("Credit1").y, -1, 0);
		Assert.Equal(-0.5f + 0.7f, At("Credit2").y, 3);
	}

	[Fact]
	public void End_screen_starts_music_after_1_s_and_skips_to_the_menu_after_5_s ()
	{
		Example.Start("end");
		// A touch at 45 frames neither skips nor starts music. The music line appears within the
		// next 210 frames, and only then does a touch load scene 0.
		Assert.Equal("", Play("frames 45", "touch Began 1 1"));
		Assert.Equal("sound EndGameRedux looping\n", Play("frames 210"));
		Assert.Contains(Engine.drawn, d => d.EndsWith("\"Touch screen to skip\""));
		Assert.Equal("load scene 0\n", Play("touch Began 1 1"));
		Assert.NotNull(Part<MainMenu>("MainMenu"));
	}

	[Fact]
	public void MeshMerger_makes_one_skinned_mesh_with_a_bone_a_brick ()
	{
		Example.Start("2");
		Play("frames 1");
		SkinnedMeshRenderer merged = Part<SkinnedMeshRenderer>("Bricks");
		// Three bricks of four vertices give 12. The second brick's triangles are its indices
		// shifted by 4, and vertex 4, its first vertex, is weighted fully to bone 1.
		Assert.Equal(12, merged.sharedMesh.vertices.Length);
		Assert.Equal(new[] { 0, 2, 1, 2, 3, 1, 4, 6, 5, 6, 7, 5 }, merged.sharedMesh.triangles.Take(12));
		Assert.Equal(new[] { "Brick1", "Brick2", "Brick3" }, merged.bones.Select(b => b.gameObject.name));
		Assert.Equal((1f, 1), (merged.sharedMesh.boneWeights[4].weight0, merged.sharedMesh.boneWeights[4].boneIndex0));
		Assert.False(Part<MeshRenderer>("Brick2").enabled);
		Assert.Same(Part<MeshMerger>("Bricks").material, merged.material);
		// A merging object with its own mesh: the skinned renderer takes its own renderer's place.
		Example.Start("2");
		GameObject bricks = Part<MeshMerger>("Bricks").gameObject;
		bricks.AddComponent<MeshFilter>().mesh = Part<MeshFilter>("Brick1").mesh;
		bricks.AddComponent<MeshRenderer>();
		Play("frames 1");
		merged = Part<SkinnedMeshRenderer>("Bricks");
		// Bricks now also holds Brick1's mesh, so its 4 vertices raise the count to 16, and the
		// skinned renderer is the one found on Bricks.
		Assert.Equal(16, merged.sharedMesh.vertices.Length);
		Assert.Same(merged, Part<Renderer>("Bricks"));
		Assert.Same(Part<MeshMerger>("Bricks").material, merged.material);
	}

	[Fact]
	public void High_scores_create_send_rank_and_list_through_the_server ()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Port 0 lets the OS pick a free port; the listener is stopped so the server can bind that
		// port.
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var server = new HighScoreServer(port, HighScoreServer.DefaultKey);
		try
		{
			Example.Start("highscores");
			iXHighScoreBinding hs = Part<iXHighScoreBinding>("HighScores");
			hs.url = $"http://localhost:{port}/";
			string today = DateTime.Today.ToString("yyyy-MM-dd");
			string TextArea () => Engine.drawn.Last(d => d.StartsWith("TextArea"));
			Play("frames 1", "click 300 60", "click 300 30", "click 500 60", "click 500 30", "click 650 60", "frames 1");
			// Replies list rows as position;name;score;date;mode;.
			Assert.Equal($"1;PlayerAEasy;100;{today};1;", hs.sResultPostReturn);
			Assert.Contains($"\t\t1\t\tPlayerAEasy\t\t1\t\t100\t\t{today}\n", TextArea());
			Play("click 850 30");
			Assert.Equal($"1;PlayerBHard;50;{today};2;", hs.sResultPostReturn);
			Play("click 50 60", "type PlayerC", "click 300 60", "click 420 60", "type 300", "click 500 60");
			Play("click 480 110", "type 1", "click 100 110", "frames 1");
			// Typing 1 into the limit field caps the list at one row. With a limit of 5, PlayerC
			// at 300 ranks above PlayerAEasy at 100, and PlayerBHard, posted with mode 2, is
			// absent.
			Assert.Equal(1, hs.iMaxTOP);
			Assert.Equal($"1;PlayerC;300;{today};1;", hs.sResultPostReturn);
			Play("click 480 110", "type 5", "click 100 135", "frames 1");
			Assert.Equal($"1;PlayerC;300;{today};1;2;PlayerAEasy;100;{today};1;", hs.sResultPostReturn);
			Assert.EndsWith($"\t\t2\t\tPlayerAEasy\t\t1\t\t100\t\t{today}\n\"", TextArea());
			Play("click 50 60", "type Ghost", "click 500 60");
			// The post made after typing Ghost is answered with ERROR.
			Assert.StartsWith("ERROR;", hs.sResultPostReturn);
		}
		finally
		{
			// Stopped in finally, so a failing assertion doesn't leave the port held.
			server.Stop();
		}
	}

	[Fact]
	public void Ad_test_buttons_reach_the_ad_view ()
	{
		Example.Start("ads");
		string output = Play("frames 1", "click 100 340", "click 50 430", "type 30", "click 150 430", "click 100 500", "click 100 560");
		const string adView = "android com.unity3d.MobclixTest.MobclixTestActivity.adView.";
		// Each button prints one call on the ad view, and the refresh call passes the typed 30.
		Assert.Equal($"{adView}getAd()\n{adView}setRefreshTime(30)\n{adView}pause()\n{adView}resume()\n", output);
	}
}
