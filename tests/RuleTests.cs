/*
 * Checks the smaller rules behind the job tests and reuses the JobTests helpers through a static
 * import. The rules covered are level unlocking and scene numbering, the load screen timeout,
 * paddle limits, pausing, touch steering, the retro speed factor, and the parsing and hashing in
 * HighscoreTools.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules the jobs rest on.
public class RuleTests
{
	[Fact]
	public void Level_grid_opens_one_level_by_default_and_cell_0_goes_through_the_load_screen ()
	{
		Assert.Equal("", PickLevel(false, 1));
		// Only cell 0 is open by default. It goes to load screen 1 or 23, with first level 2 or 24
		// as nextLevel, while retro cell 2 loads 24 + 2 = 26 directly.
		Assert.Equal("load scene 1\n", PickLevel(false, 0));
		Assert.Equal(2, LevelMaster.nextLevel);
		Assert.Equal("load scene 23\n", PickLevel(true, 0, "pref retrosCompleted 3"));
		Assert.Equal(24, LevelMaster.nextLevel);
		Assert.Equal("load scene 26\n", PickLevel(true, 2, "pref retrosCompleted 3"));
		Assert.Equal((true, 3, 26), (LevelMaster.isRetro, LevelMaster.currLevel, LevelMaster.nextLevel));
	}

	[Fact]
	public void Load_screen_times_out_into_the_first_level ()
	{
		LevelMaster.isRetro = false;
		Example.Start("1");
		// 1000 frames don't leave the load screen, but the following frames command does.
		Assert.Equal("", Play("frames 1000"));
		Assert.Equal("load scene 2\n", Play("frames 3 1"));
		Assert.Equal(2, LevelMaster.nextLevel);
	}

	[Fact]
	public void Paddle_stays_within_max_and_a_pause_freezes_it_and_its_launch ()
	{
		StartLevel(false);
		Play("axis 1", "frames 10");
		// Ten frames at full axis stop at the limit of 14 on either side.
		Assert.Equal(14, At("Paddle").x);
		Play("axis -1", "frames 10", "axis 0");
		Assert.Equal(-14, At("Paddle").x);
		// While paused, neither tilt nor Space has any effect; after unpausing, Space launches.
		Play("key Escape", "tilt -1", "frames 5", "key Space", "tilt 0");
		Assert.Equal(-14, At("Paddle").x);
		Assert.DoesNotContain(Engine.scene, g => g.name == "Ball");
		Play("key Escape", "key Space");
		Assert.Contains(Engine.scene, g => g.name == "Ball");
	}

	[Fact]
	public void Paddle_touch_steers_by_screen_side_and_launches_after_0_7_s ()
	{
		StartLevel(false);
		Play("pref isTilt 0", "frames 1", "touch Moved 700 100", "touch Moved 700 100", "touch Moved 100 100", "touch Moved 480 100");
		// Two right-half touches and one left-half touch net one step at touchSpeed 1, and the
		// touch at x 480 adds nothing.
		Assert.Equal(1, At("Paddle").x, 4);
		Play("touch Began 700 100");
		Assert.DoesNotContain(Engine.scene, g => g.name == "Ball");
		Play("frames 35", "touch Began 700 100");
		Assert.Contains(Engine.scene, g => g.name == "Ball");
	}

	[Fact]
	public void Retro_raises_the_key_speed_by_a_fifth_but_not_the_touch_speed ()
	{
		StartLevel(true);
		Play("frames 1", "axis 1", "frames 1", "axis 0");
		// One frame at axis 1 gives 4.8 instead of redux's 4, a fifth more, while touchSpeed stays
		// 1.
		Assert.Equal(4.8f, At("Paddle").x, 4);
		Assert.Equal(1, Part<Paddle>("Paddle").touchSpeed, 4);
	}

	[Fact]
	public void Score_rows_take_five_fields_each_and_an_incomplete_row_is_dropped ()
	{
		// Twelve fields make two full rows of five, and the leftover 3;Cy is dropped. OK alone
		// yields no rows.
		List<Score> rows = HighscoreTools.getDataScoreTransform("1;Ann;300;2026-12-13;1;2;Bob;100;2026-12-12;2;3;Cy", 5);
		Assert.Equal(new[] { "Ann", "Bob" }, rows.Select(r => r.pseudoname));
		Assert.Equal((2, 100, "2026-12-12", "2"), (rows[1].position, rows[1].score, rows[1].date, rows[1].mode));
		Assert.Empty(HighscoreTools.getDataScoreTransform("OK", 5));
	}

	[Fact]
	public void Md5Sum_writes_each_byte_as_two_hex_digits ()
	{
		// MD5 yields 16 bytes, so the hex is 32 lowercase digits. Bytes under 0x10 keep a leading
		// zero, as the 00 in f00b shows.
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", HighscoreTools.Md5Sum(""));
	}
}
