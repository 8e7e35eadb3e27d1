/*
 * Exercises the game's core rules by driving play from the test base class, either by calling
 * stage setup directly or by scripted taps and waits through Do. Each test then checks the printed
 * state S, the logged game-service calls and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the game's play rests on.
public class RuleTests : Game {
	/// <summary>
	/// Indexed by floor/10-1, so floor 21 expects c1 and floor 81 expects c3; b1 is set directly
	/// before the loop instead.
	/// </summary>
	static readonly string[] unlocks = { "b1", "c1", "a2", "b2", "c2", "a3", "b3", "c3" };

	[Fact]
	public void Floors_lay_flags_to_the_goal_cycle_themes_give_achievements_and_unlock_characters() {
		PlayerPrefs.SetInt("charb1", 1);
		for (int floor = 2; floor <= 82; floor++) {
			int theme = game.conceptNum;
			G.setNewStage();
			Assert.Equal(floor, game.currentStage);
			var flags = game.ar_flag.Select(f => (cell: f.transform.position - game.origin, num: f.GetComponent<flagg>().num))
				.Select(f => (x: Mathf.RoundToInt(f.cell.x), z: Mathf.RoundToInt(f.cell.z), f.num)).ToList();
			Assert.Equal(game.goalNum, flags.Sum(f => f.num));
			Assert.Equal(flags.Count, flags.Select(f => (f.x, f.z)).Distinct().Count());
			Assert.All(flags, f => Assert.True(f.x >= -2 && f.x <= 1 && f.z >= -2 && f.z <= 1 && f.num >= 1 && f.num <= G.maxFlagNum));
			// Example: floor 25 allows flag values up to 25/10+3 = 5, and floors from 40 on cap at
			// 6.
			Assert.Equal(floor < 10 ? 3 : floor < 40 ? floor / 10 + 3 : 6, G.maxFlagNum);
			// Lower bound of the goal sum: floor 30 gives 6+3 = 9, floor 25 gives 5+2 = 7, and
			// floor 17 gives 2+1 = 3.
			int low = floor % 10 == 0 ? 6 + floor / 10 : floor % 5 == 0 ? 5 + floor / 10 : 2 + floor / 15;
			Assert.InRange(game.goalNum, low, low + 2);
			// The theme advances by one, modulo 3, on every fifth floor.
			Assert.Equal(floor % 5 == 0 ? (theme + 1) % 3 : theme, game.conceptNum);
			Assert.Equal(new[] { 10, 20, 30, 50 }.Count(a => a < floor), StandIn.told.Count(l => l.StartsWith("[game services] achievement")));
			if (floor % 10 == 1 && floor > 11) {
				string c = unlocks[floor / 10 - 1];
				Assert.Equal(1, PlayerPrefs.GetInt("char" + c));
				// The code's digit becomes the pick for its letter, so c2 sets shopLinePickc to 2.
				Assert.Equal(c[1] - '0', PlayerPrefs.GetInt("shopLinePick" + c[0]));
				Assert.Contains(c, G.cm.ar_useCar);
			}
			if (floor == 11) Assert.False(PlayerPrefs.HasKey("shopLinePickb"));
			if (floor == 22) Assert.True(G.ui.ef_getChar.activeSelf);
		}
		Assert.Equal(new[] { "f1", "f2", "f3", "f5" }, StandIn.told.Where(l => l.StartsWith("[game services] achievement")).Select(l => l.Split(' ').Last()));
	}

	[Fact]
	public void A_crash_while_a_clear_is_checked_ends_the_game() {
		Do("tap lane0", "wait 1", "tap lane0", "wait 0.3");
		Assert.Contains("flags=[-2,-2:0]", S);
		Do("tap lane2");
		Assert.Contains("no button lane2 shown", Printed);
		// A crash at this point must reach the result screen without advancing the floor.
		G.handleCarCrash();
		Do("wait 1");
		Assert.Equal(gameEn.result, G.gameSt);
		Assert.Equal(1, game.currentStage);
	}

	[Fact]
	public void A_new_best_above_floor_5_asks_for_a_rating_and_the_rate_button_stops_it() {
		// Five advances put play on floor 6, above the rating threshold.
		for (int i = 0; i < 5; i++) G.setNewStage();
		Assert.Contains("pop_rate", Do("tap lane2", "tap lane2", "wait 1.2"));
		Assert.True(Told("[game services] score 6 to floor"));
		Do("tap rate");
		Assert.Equal(1, PlayerPrefs.GetInt("wasRate"));
		for (int i = 0; i < 3; i++) {
			Do("tap retry");
			// Floors 7 to 9 are each new bests, yet no prompt appears once wasRate is set.
			for (int j = 0; j < 6 + i; j++) G.setNewStage();
			Assert.DoesNotContain("pop_rate", Do("tap lane2", "tap lane2", "wait 1.2"));
		}
		Assert.Contains("best=9", S);
	}

	[Fact]
	public void Coins_are_saved_encoded_and_read_back_after_a_restart() {
		// Coins are stored XORed with 77, so a count of 0 is stored as 77.
		Assert.Equal(0 ^ 77, PlayerPrefs.GetInt("coin"));
		Assert.Equal(0, ui.coin);
		ui.coin = 1234;
		Assert.Equal(1234 ^ 77, PlayerPrefs.GetInt("coin"));
		Restart(1);
		Assert.Contains("coins=1234", S);
	}
}
