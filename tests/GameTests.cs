/*
 * Runs the game through Host.Start and Host.Run as a console user would, then checks the live
 * scene, PlayerPrefs, Time and the captured console output. Each test begins with Host.Start,
 * whose Boot clears prefs, input, time scale and clock, so no test depends on another. The
 * constructor redirects Console to a StringWriter, and xUnit builds a new instance for each test,
 * so printed holds only that test's lines. The helpers read the scene as it stands: Find walks
 * whole trees, while Count looks only at roots, where Instantiate puts copies named with
 * "(Clone)".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, as Unity is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// Assert.Contains checks on printed rely on this redirect; calls made before it in the same
	/// test would go to the real console.
	/// </summary>
	public GameTests() => Console.SetOut(printed);

	static GameObject Find(string name) => GameObject.Find(name);
	static int Count(string name) => Engine.Roots.Count(g => g.name == name);
	static Vector3 At(string name) => Find(name).transform.position;
	static float VelocityX() => Find("Player").GetComponent<Rigidbody2D>().velocity.x;

	static Generate Level => Find("Generate").GetComponent<Generate>();

	static GameObject Spawn(GameObject prefab, float x, float y)
	{
		// Instantiate without a position copies the prefab where it stands and sends Awake there;
		// the move comes afterwards, so Awake sees the prefab's position, not (x, y).
		var g = (GameObject)UnityEngine.Object.Instantiate(prefab);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	[Fact]
	public void Logo_fills_the_screen_and_the_menu_loads_about_3s_in()
	{
		Host.Start("logo");
		var inset = Find("Logo").GetComponent<GUITexture>().pixelInset;
		Assert.Equal((-240f, -400f, 480f, 800f), (inset.x, inset.y, inset.width, inset.height));
		// 2.9 s is 174 frames, and the 0.2 s below adds 12 more, so the scene changes somewhere
		// between 2.9 and 3.1 s.
		Host.Run("wait 2.9");
		Assert.Equal("logo", Engine.Scene);
		Host.Run("wait 0.2");
		Assert.Equal("menu", Engine.Scene);
	}

	[Fact]
	public void Menu_lays_out_its_buttons_and_draws_the_highscore()
	{
		Host.Start("menu");
		var exit = Find("ExitButton").GetComponent<GUITexture>().pixelInset;
		// At viewport (0.5, 0.5) this inset spans x from 240 - 120 = 120 to 360 and y from 400 -
		// 119 = 281 to 347; the exit test's touch at (240, 310) falls inside.
		Assert.Equal((-120f, -119f, 240f, 66f), (exit.x, exit.y, exit.width, exit.height));
		Assert.EndsWith("drawn: Your Highscore, 0 pts | ", Host.Run("wait 0.1"));
	}

	[Fact]
	public void Menu_new_game_plays_the_click_and_loads_level1()
	{
		Host.Start("menu");
		// The first touch hits no button, so the scene must still be "menu" before the second
		// touch starts the game.
		Host.Run("touch 240 200");
		Assert.Equal("menu", Engine.Scene);
		Host.Run("touch 240 390");
		Assert.Contains("clip played: click", printed.ToString());
		Assert.Equal("level1", Engine.Scene);
	}

	[Fact]
	public void Menu_exit_quits()
	{
		Host.Start("menu");
		Host.Run("touch 240 310");
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void Level_resets_the_score_and_spawns_rods_bricks_and_clouds()
	{
		Host.Start("level1");
		var strip = Find("ScoreStrip").GetComponent<GUITexture>().pixelInset;
		// The inset spans x from 0 to 480 and y from 400 + 343 = 743 to 800, the top 57 pixels of
		// the screen.
		Assert.Equal((-240f, 343f, 480f, 57f), (strip.x, strip.y, strip.width, strip.height));
		while (Count("rud(Clone)") == 0) Host.Run("wait 0.01");
		Assert.Equal(1, Count("brick0(Clone)"));
		Assert.InRange(Engine.Now, 0.75, 0.8);
		Host.Run("wait 3.3");
		Assert.Equal((1, 1), (Count("felho1(Clone)"), Count("felho2(Clone)")));
		// Drawn holds only the last frame's OnGUI text, here the single score label "0".
		Assert.Contains("drawn: 0 |", Host.Status());
	}

	/// <summary>
	/// The scores sit on both sides of each band edge (49/50, 249/250), and 250 picks the same pair
	/// as 50.
	/// </summary>
	[Theory]
	[InlineData(49, "rud", "brick0")]
	[InlineData(50, "rud2", "brick1")]
	[InlineData(100, "rud3", "brick2")]
	[InlineData(150, "rud4", "brick3")]
	[InlineData(249, "rud5", "brick4")]
	[InlineData(250, "rud2", "brick1")]
	public void Score_bands_pick_the_rod_and_brick(int score, string rod, string brick)
	{
		Host.Start("level1");
		// Set after Start because Boot clears every pref; the first spawn comes later and reads
		// this value.
		PlayerPrefs.SetInt("score", score);
		while (!Engine.Roots.Any(g => g.name.EndsWith("(Clone)"))) Host.Run("wait 0.01");
		Assert.Equal((1, 1), (Count(rod + "(Clone)"), Count(brick + "(Clone)")));
		// Exactly two copies means the first spawn brings one rod and one brick and nothing else.
		Assert.Equal(2, Engine.Roots.Count(g => g.name.EndsWith("(Clone)")));
	}

	[Fact]
	public void Rods_are_held_then_rise_and_score_past_the_top()
	{
		Host.Start("level1");
		Host.Run("wait 2");
		var rod = At("rud(Clone)");
		Assert.InRange(rod.x, -6.5f, 2.2f);
		Assert.Equal(-10f, rod.y);
		Host.Run("wait 1");
		// This expects the rod to rise at 5 units a second for 55 of the 60 frames: -10 + 5 · 55 /
		// 60 ≈ -5.42.
		Assert.Equal(-10f + 5 * 55 / 60f, At("rud(Clone)").y, 0.01f);
		Host.Run("wait 3");
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("highscore")));
	}

	[Fact]
	public void Rods_score_and_bricks_do_not()
	{
		Host.Start("level1");
		Host.Run("wait 0.1");
		// y 9 lies above the screen, so both copies leave within one frame; only the rod adds to
		// the score.
		Spawn(Level.platform0, 0, 9);
		Spawn(Level.brick0, 0, 9.4f);
		Host.Run("wait 0.01");
		Assert.Equal(1, PlayerPrefs.GetInt("score"));
		Assert.Equal((0, 0), (Count("rud(Clone)"), Count("brick0(Clone)")));
	}

	[Fact]
	public void Rods_speed_up_while_the_player_is_below_the_screen()
	{
		Host.Start("level1");
		Host.Run("wait 2.5");
		Host.Run("place Player 0 -9");
		Host.Run("wait 1");
		Assert.True(Find("rud(Clone)").GetComponent<Rigidbody2D>().velocity.y > 5.5f);
		Host.Run("place Player 0 0");
		// One frame back on screen is enough to drop the rod's speed from above 5.5 to exactly 5.
		Assert.Equal(5f, Find("rud(Clone)").GetComponent<Rigidbody2D>().velocity.y);
	}

	[Fact]
	public void A_brick_over_a_rod_stays_and_one_beside_it_goes()
	{
		Host.Start("level1");
		Host.Run("wait 0.1");
		Spawn(Level.platform0, 0, -5);
		Host.Run("wait 0.01");
		// Held still (no random x, no thinning, no rising), so only brickDestroy acts on it.
		Spawn(Level.brick0, At("rud(Clone)").x + 1, -4.6f).GetComponent<mozgas>().enabled = false;
		Host.Run("wait 0.01");
		Assert.Equal(1, Count("brick0(Clone)"));
		// At rod x + 1 the brick's linecasts run at rod x + 0.6 and rod x + 1.4, both on the
		// 3-wide rod (±1.5). At + 1.2 the right one is at + 1.6 and misses, so the brick goes.
		// Sitting at -4.6, the brick's bottom is at -4.8, the rod's top.
		Host.Run($"place brick0(Clone) {At("rud(Clone)").x + 1.2f} -4.6");
		Assert.Equal(0, Count("brick0(Clone)"));
	}

	[Fact]
	public void Clouds_drift_left_and_up_and_leave_the_screen()
	{
		Host.Start("level1");
		Host.Run("wait 4.1");
		Vector3 one = At("felho1(Clone)"), two = At("felho2(Clone)");
		// Started in [5, 8] and has drifted about 4 frames since.
		Assert.InRange(one.x, 5f - 0.1f, 8f);
		Host.Run("wait 1");
		// Per second, felho1 moves 1.2 left and 2 up, and felho2 moves 1.3 left.
		Assert.Equal(-1.2f, At("felho1(Clone)").x - one.x, 0.01f);
		Assert.Equal(2f, At("felho1(Clone)").y - one.y, 0.01f);
		Assert.Equal(-1.3f, At("felho2(Clone)").x - two.x, 0.01f);
		Host.Run("place felho1(Clone) -11.5 0");
		Host.Run("place felho2(Clone) 0 9.5");
		// Past the left edge or above the top, a cloud is gone after a single frame.
		Assert.Equal((0, 0), (Count("felho1(Clone)"), Count("felho2(Clone)")));
	}

	[Fact]
	public void Start_ledge_is_removed_at_1_3s()
	{
		Host.Start("level1");
		Host.Run("wait 1.3");
		// It is still there after 78 frames (1.3 s) and gone within the next 3 frames (0.05 s).
		Assert.Equal(1, Count("StartLedge"));
		Host.Run("wait 0.05");
		Assert.Equal(0, Count("StartLedge"));
	}

	[Fact]
	public void Tilt_steers_the_grounded_player_from_1_3s_flips_it_and_crouching_slows_it()
	{
		Host.Start("level1");
		Host.Run("tilt 0.5");
		Host.Run("wait 1.2");
		Assert.Equal(0f, VelocityX());
		Host.Run("wait 0.2");
		Assert.Equal(5f, VelocityX());
		Host.Run("tilt -0.5");
		// The reversed tilt leaves the velocity at 5 until the player is placed over the rod. Then
		// it turns to -5 and the scale's x flips to -1.
		Assert.Equal(5f, VelocityX());
		Host.Run($"place Player {At("rud(Clone)").x} -9");
		Assert.Equal(-5f, VelocityX());
		Assert.Equal(-1f, Find("Player").transform.localScale.x);
		Host.Run("key LeftControl");
		// Holding LeftControl brings -5 down to -1.8, 0.36 of the full speed.
		Assert.Equal(-1.8f, VelocityX(), 0.001f);
	}

	[Fact]
	public void Player_wraps_around_at_both_edges()
	{
		Host.Start("level1");
		Host.Run("place Player 5.1 0");
		// Past 5 the player moves to -8.86; past -8.86 it moves back to 5.
		Assert.Equal(-8.86f, At("Player").x);
		Host.Run("place Player -8.9 0");
		Assert.Equal(5f, At("Player").x);
	}

	[Fact]
	public void Pause_freezes_play_hides_its_button_and_draws_the_box()
	{
		Host.Start("level1");
		Host.Run("wait 1");
		Host.Run("touch 385 758");
		Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
		var status = Host.Run("wait 1");
		// 60 frames plus the touch frame give 1 + 1/60 ≈ 1.017 s. The clock stops there because
		// Frame scales each step by timeScale 0.
		Assert.Equal(1.02, Engine.Now, 0.01);
		Assert.Contains("Pause, Continue, Menu", status);
		Assert.False(Find("PauseButton").GetComponent<GUITexture>().enabled);
		Host.Run("touch 385 758");
		// A second touch on the hidden button must not add a second pauseScript.
		Assert.Single(Find("Player").components.OfType<pauseScript>());
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Pause_continue_resumes_play()
	{
		Host.Start("level1");
		Host.Run("touch 385 758");
		Host.Run("touch 147 378");
		Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
		Assert.Empty(Find("Player").components.OfType<pauseScript>());
		Host.Run("wait 1");
		// The Continue frame itself still runs at timeScale 0, so the clock reads 1/60 + 1 ≈
		// 1.017.
		Assert.Equal(1.02, Engine.Now, 0.01);
		Assert.True(Find("PauseButton").GetComponent<GUITexture>().enabled);
	}

	[Fact]
	public void Pause_menu_keeps_lives_and_level_and_shows_the_best_score()
	{
		Host.Start("level1");
		Host.Run("wait 6");
		// Set mid-game to show that leaving through the pause menu keeps the lives count.
		PlayerPrefs.SetInt("Eletszam", 3);
		Host.Run("touch 385 758");
		Host.Run("touch 340 378");
		Assert.Equal(("menu", 1f, 3), (Engine.Scene, Time.timeScale, PlayerPrefs.GetInt("Eletszam")));
		Assert.Contains("Your Highscore, 1 pts", Host.Run("wait 0.1"));
	}

	[Fact]
	public void Back_key_quits_on_the_phone()
	{
		Host.Start("level1");
		Host.Run("key Escape");
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void Carried_off_the_top_restarts_and_every_second_of_three_shows_the_interstitial()
	{
		Host.Start("level1");
		Host.Run("wait 6");
		Host.Run("place Player 0 7");
		// Leaving past the top counts the death in "halal", zeroes the score and reloads level1 in
		// the same frame.
		Assert.Equal((1, 0, "level1"), (PlayerPrefs.GetInt("halal"), PlayerPrefs.GetInt("score"), Engine.Scene));
		Assert.DoesNotContain("interstitial", printed.ToString());
		Host.Run("place Player 0 7");
		Assert.Equal(2, PlayerPrefs.GetInt("halal"));
		Assert.Contains("interstitial shown", printed.ToString());
		Host.Run("place Player 0 7");
		// The third death sets the counter back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("halal"));
		// The helpers of the scene left behind are destroyed, so the new ones register cleanly.
		Assert.DoesNotContain("error", printed.ToString());
	}

	[Fact]
	public void Ad_demo_buttons_make_their_calls()
	{
		Host.Start("admob");
		foreach (var button in new[] { "clickToShowBanner", "clickToHideBanner", "clickToShowMargin", "clickToShowMarginAndThenAlign", "clickToShowRules", "clicktoloadinterstitial" })
			Host.Run("click " + button);
		Assert.Equal("144 240", Find("clickToShowBanner").GetComponent<GUIText>().text);
		Assert.Equal(new[] { "banner shown", "banner hidden", "banner margins 0.3 0.3", "banner margins 0.1 0", "banner rules ALIGN_PARENT_BOTTOM",
			"banner rules ALIGN_PARENT_LEFT CENTER_VERTICAL", "interstitial shown" }, printed.ToString().Split('\n').Where(l => l.StartsWith("banner") || l.StartsWith("inter")).Select(l => l.Trim()));
	}

	[Fact]
	public void Effects_helpers_register_and_explosions_clear_after_their_lifetime()
	{
		Host.Start("level1");
		// Instance must point at the helpers the scene built before any frame ran, so it is set
		// during Awake.
		Assert.Equal(Find("SpecialEffectsHelper"), SpecialEffectsHelper.Instance.gameObject);
		Assert.Equal(Find("SoundEffectsHelper"), SoundEffectsHelper.Instance.gameObject);
		SpecialEffectsHelper.Instance.Explosion(new Vector3(1, 2, 0));
		Assert.Equal((1f, 2f), (At("smoke(Clone)").x, At("fire(Clone)").y));
		Host.Run("wait 1.1");
		// After 1.1 s the fire copy (lifetime 1) is gone and the smoke (lifetime 4) remains; after
		// 4.1 s both are gone.
		Assert.Equal((1, 0), (Count("smoke(Clone)"), Count("fire(Clone)")));
		Host.Run("wait 3");
		Assert.Equal(0, Count("smoke(Clone)"));
		// Adding the helper to an object already in the scene sends Awake at once, because the
		// scene is not loading, and that Awake logs the error.
		Find("Player").AddComponent<SpecialEffectsHelper>();
		Assert.Contains("error: Multiple instances of SpecialEffectsHelper!", printed.ToString());
	}
}
