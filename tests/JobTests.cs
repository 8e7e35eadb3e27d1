/*
 * Each test inherits Game's fresh start, issues commands such as tap, wait, drag, key and load
 * through Do, and reads the status string that the last command returns. It also checks the
 * StandIn journal, the text printed to the console, PlayerPrefs and the scene's objects. The tests
 * share statics, so they run one at a time, as Game's assembly attribute sets. Dispose fails any
 * test in which Host counted errors.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test for each thing the game does, through the player's scene (seed 1 unless said).
public class JobTests : Game {
	[Fact]
	public void Start_loads_a_ready_floor_with_flags_theme_music_and_services() {
		Assert.Contains("state=ready mode=basic floor=1 ", S);
		Assert.Contains("shown=[ui_play ui_ready]", S);
		Assert.InRange(game.goalNum, 2, 4);
		// The goal is the sum of every flag's count, so goalNum equals the number of cars that the
		// flags ask for.
		Assert.Equal(game.goalNum, game.ar_flag.Sum(f => f.GetComponent<flagg>().num));
		Assert.Equal(G.camCenter.backGroundColor[game.conceptNum], Camera.main.backgroundColor);
		Assert.True(sound_manager.instance.GetComponent<AudioSource>().isPlaying);
		Assert.True(Told("[analytics] screen Main") && Told("[game services] signed in") && Told("[billing] connected"));
		Assert.Equal("$0.99", inApp_manager.instance.purchaseFlow[0].tx.text);
		Assert.Empty(UM_NotificationController.instance.scheduled);
		// Reminders are scheduled only after the first second; at start-up the list is still
		// empty.
		Do("wait 1");
		Assert.Equal(2, UM_NotificationController.instance.scheduled.Count);
	}

	[Fact]
	public void Launch_makes_the_waiting_car_which_runs_and_the_side_turns_after_three() {
		string kind = ((waitCar)UnityEngine.Object.FindObjectOfType(typeof(waitCar))).sample;
		Assert.NotEmpty(game.ar_gline);
		Do("tap lane2");
		var car = game.ar_car[0];
		// The launched car is a copy of the prefab named by the waiting car, so Instantiate's
		// "(Clone)" suffix is added to that name.
		Assert.Equal(kind + "(Clone)", car.name);
		Assert.Equal(gameEn.play, G.gameSt);
		Assert.All(game.ar_gline, g => Assert.False(g));
		float z = car.transform.position.z;
		// The side stays at 0 with two cars and turns to 90 with the third.
		Assert.Contains("cars=2 side=0", Do("wait 0.5", "tap lane3"));
		// In half a second the first car must have gone more than 1.5 units along z.
		Assert.True(car.transform.position.z > z + 1.5f);
		Assert.Contains("cars=3 side=90", Do("wait 0.5", "tap lane4"));
	}

	[Fact]
	public void Covering_every_flag_gives_a_coin_each_and_the_next_floor_turned() {
		Assert.Contains("flags=[-2,-2:2]", S);
		Assert.Contains("flags=[-2,-2:1]", Do("tap lane0", "wait 0.3"));
		Assert.True(GameObject.Find("coin(Clone)"));
		// After 2.5 more seconds the coin object is gone and the coin count is 1.
		Assert.Contains("flags=[-2,-2:1] next=a1 cars=1 side=0 coins=1", Do("wait 2.5"));
		Assert.False(GameObject.Find("coin(Clone)"));
		// Covering the last flag clears the floor; the check effect is shown before the next floor
		// starts a second later.
		Assert.Contains("floor=1 goal=2 flags=[-2,-2:0]", Do("tap lane0", "wait 0.3"));
		Assert.True(G.ui.ef_clearCheck.activeSelf);
		var s = Do("wait 1");
		Assert.Contains("state=play mode=basic floor=2 ", s);
		Assert.Contains("cars=0 side=90 coins=2", s);
		Assert.Equal(game.goalNum, game.ar_flag.Sum(f => f.GetComponent<flagg>().num));
		Assert.True(G.ui.ef_cross.activeSelf);
	}

	[Fact]
	public void A_crash_brings_the_result_the_best_floor_saved_and_retry_starts_again() {
		// Tapping the same lane twice sends the second car into the first, which makes the crash.
		Do("tap lane2", "tap lane2");
		Assert.True(GameObject.Find("ef_boom(Clone)"));
		Assert.Contains("state=play", S);
		// The result screen comes 1.2 s after the crash, and the floor reached is kept as best.
		var s = Do("wait 1.2");
		Assert.Contains("state=result", s);
		Assert.Contains("best=1 shown=[ui_result]", s);
		Assert.True(Told("[game services] score 1 to floor"));
		Assert.False(game.ar_floor[0].GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("1F", GameObject.Find("best").GetComponent<Text>().text);
		Do("wait 1");
		Assert.False(GameObject.Find("ef_boom(Clone)"));
		Assert.Contains("state=ready mode=basic floor=1 ", Do("tap retry"));
	}

	[Fact]
	public void Two_players_take_turns_and_crashes_score_for_the_other_up_to_three() {
		Assert.Contains("mode=vs floor=1 goal=1 flags=[1,-1:1]", Do("tap mode"));
		Assert.Contains("vs=0 : 0", S);
		int turn = game.playerTurn;
		Assert.True((turn == 0 ? G.ui_buttonSet : G.ui_buttonSet2).activeSelf);
		Assert.False((turn == 0 ? G.ui_buttonSet2 : G.ui_buttonSet).activeSelf);
		// Lane maps a column to the lane of the player on turn: column 1 is lane3 for player 0 and
		// lane6 (7 - 1) for player 1.
		Assert.Contains("side=90", Do("tap " + Lane(1), "wait 0.5"));
		Assert.Equal(1 - turn, game.playerTurn);
		Assert.True(game.ar_flag.All(f => !f.GetComponent<flagg>().bl_complete));
		int[] score = new int[2];
		// At most five crashes are needed, because with only two players one of them reaches 3
		// within five points, for example at 3 : 2.
		for (int i = 0; i < 5 && G.gameSt != gameEn.result; i++) {
			// A crash scores for the player who is not on turn, so the point is counted before the
			// turn's two taps.
			score[1 - game.playerTurn]++;
			Do("tap " + Lane(0), "tap " + Lane(0), "wait 1.2");
			Assert.Equal(score[0] + " : " + score[1], G.ui.vsScore.GetComponent<Text>().text);
		}
		Assert.Equal(3, score.Max());
		Assert.Equal(gameEn.result, G.gameSt);
	}

	[Fact]
	public void Pause_opens_from_the_button_escape_in_play_or_the_app_pausing() {
		// The app pausing before play has begun opens no pause panel.
		Assert.DoesNotContain("ui_pauseOpen", Do("pause"));
		Do("tap lane0");
		Assert.Contains("ui_pauseOpen", Do("tap pause"));
		Assert.DoesNotContain("ui_pauseOpen", Do("tap resume"));
		// Escape during play opens pause, not the quit popup.
		var s = Do("key escape");
		Assert.Contains("ui_pauseOpen", s);
		Assert.DoesNotContain("pop_quit", s);
		Do("tap resume");
		// Once play has begun, the app pausing opens the pause panel.
		Assert.Contains("ui_pauseOpen", Do("pause"));
	}

	[Fact]
	public void Escape_outside_play_opens_the_quit_popup_and_closes_it_and_quit_quits() {
		Assert.Contains("pop_quit", Do("key escape"));
		// Escape with the purchase popup open shows the quit popup and closes the purchase popup.
		var s = Do("tap inApp", "key escape");
		Assert.Contains("pop_quit", s);
		Assert.DoesNotContain("pop_inApp", s);
		// A second escape closes the quit popup; the next one reopens it so quit can be tapped.
		Assert.DoesNotContain("pop_quit", Do("key escape"));
		Do("key escape", "tap quit");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void The_shop_settles_a_dragged_line_picks_owned_buys_with_coins_and_reloads_cars() {
		// Set before the shop opens, so car c2 already counts as owned.
		PlayerPrefs.SetInt("charc2", 1);
		Do("tap shop", "drag 500 900 1500");
		var line = G.ui.shopLine[1].GetComponent<shopListLine>();
		Assert.Equal(2000, line.price);
		// The dragged line settles at y 3.
		Assert.Equal(3, line.transform.position.y);
		Assert.Equal("2000", line.ar_char[1].tx_price.text);
		Assert.Equal("41F", line.ar_char[1].tx_floor.text);
		// Buying without coins opens the buy popup and does not save the car.
		Assert.Contains("pop_buy", Do("tap buyB", "tap buy"));
		Assert.False(PlayerPrefs.HasKey("charb2"));
		// The price is 2000 and the coins end at 0, so the two test taps together gave exactly
		// 2000.
		Assert.Contains("coins=0", Do("tap testCoin", "tap testCoin", "tap buy"));
		Assert.Equal(2, PlayerPrefs.GetInt("shopLinePickb"));
		// Once the car is owned its line shows price 0, and its pick is saved under the line's
		// letter.
		Assert.Equal(0, line.price);
		Do("drag 900 900 1500");
		Assert.Equal(2, PlayerPrefs.GetInt("shopLinePickc"));
		Do("drag 100 900 9000");
		Assert.Equal(3000, G.ui.shopLine[0].GetComponent<shopListLine>().price);
		// The cars in use are reloaded only when the shop closes, which is when the owned and
		// picked c2 is added.
		Assert.Equal(new[] { "a1", "b2" }, G.cm.ar_useCar);
		Do("tap shopClose");
		Assert.Equal(new[] { "a1", "b2", "c2" }, G.cm.ar_useCar);
	}

	[Fact]
	public void In_app_purchases_show_prices_answer_unpaid_and_when_paid_give_coins_or_remove_ads() {
		Do("tap inApp");
		var coin1 = GameObject.Find("coin1").GetComponent<bt_purchase>();
		Assert.True(coin1.icon_price.activeSelf && !coin1.icon_lock.activeSelf && !coin1.icon_own.activeSelf);
		// An unpaid answer leaves no loading panel and adds no coins.
		Assert.DoesNotContain("loading", Do("tap coin1"));
		Assert.True(Told("[billing] coin1 unpaid"));
		Assert.Contains("coins=0", S);
		UM_InAppPurchaseManager.Client.TestAnswersPaid = true;
		// The three coin packs together give 13600 coins.
		Assert.Contains("coins=13600", Do("tap coin1", "tap coin2", "tap coin3"));
		Assert.Equal(4, GameObject.Find("Panel - coin").transform.childCount);
		// Buying removeAd hides the noAds object and turns interstitials off.
		Do("tap removeAd");
		Assert.False(GameObject.Find("noAds"));
		Assert.False(ad_manager.instance.use_interstitialAd);
		Assert.Equal(562, PlayerPrefs.GetInt("removedAds"));
		Do("tap inAppClose", "tap inApp");
		// After the purchase popup reopens, the bought item shows as owned.
		Assert.True(GameObject.Find("removeAd").GetComponent<bt_purchase>().icon_own.activeSelf);
	}

	[Fact]
	public void Interstitials_come_when_the_count_reaches_the_delay_and_rewarded_videos_reward() {
		Func<int> shown = () => StandIn.told.Count(l => l == "[ads] interstitial shown");
		// Mode taps are repeated until the first interstitial appears, and at most six taps are
		// made.
		for (int i = 0; i < 6 && shown() == 0; i++) Do("tap mode");
		int n = shown();
		Assert.Equal(1, n);
		// After the 80-second wait one more tap shows no interstitial; the tap after it shows the
		// next one.
		Do("wait 80", "tap mode");
		Assert.Equal(n, shown());
		Do("tap mode");
		Assert.Equal(n + 1, shown());
		// A rewarded video gives 1000 coins.
		Assert.Contains("coins=1000", Do("tap video"));
	}

	[Fact]
	public void A_refused_sign_in_is_remembered_and_the_leaderboard_signs_in_first() {
		Assert.True(UM_GameServiceManager.Instance.IsConnected);
		UM_GameServiceManager.Instance.refuseSignIn = true;
		Do("tap connect");
		// The refusal is kept in PlayerPrefs under rejectGameService.
		Assert.Equal(1, PlayerPrefs.GetInt("rejectGameService"));
		// Restart sets PlayerPrefs' cache back to null, but the file in the same data folder is
		// read again, so the refusal survives and no sign-in happens at start.
		Restart(1);
		Assert.False(UM_GameServiceManager.Instance.IsConnected);
		Do("tap leaderboard", "tap achievement");
		// Opening the leaderboard signs in first; the achievements entry then follows with no
		// second sign-in.
		Assert.Equal(new[] { "[game services] signed in", "[game services] leaderboard floor", "[game services] achievements" },
			StandIn.told.Where(l => l.StartsWith("[game services]")));
	}

	[Fact]
	public void Analytics_sends_the_screen_play_mode_link_and_coded_events() {
		Do("tap link", "tap lane0");
		Assert.True(Told("[analytics] event others,link,https://example.com/more-games,-1"));
		Assert.True(Told("[analytics] event play,mode,nomal mode,1"));
		analytics_manager.instance.sendEvent("shop,open,line b,3");
		Assert.True(Told("[analytics] event shop,open,line b,3"));
		// sendEvent needs four comma-separated fields, and the fourth must parse as a number:
		// three fields give IndexOutOfRangeException and "x" gives FormatException.
		Assert.Throws<IndexOutOfRangeException>(() => analytics_manager.instance.sendEvent("shop,open,line b"));
		Assert.Throws<FormatException>(() => analytics_manager.instance.sendEvent("shop,open,line b,x"));
	}

	[Fact]
	public void Reminders_are_scheduled_in_the_players_language_and_cancelled() {
		ui.language = SystemLanguage.Korean;
		Do("wait 1");
		var list = UM_NotificationController.instance.scheduled;
		// The second reminder is due in 691200 s, which is 8 days of 86400 s.
		Assert.Equal("Cross or Crash: 자동차들이 기다리고 있어요! in 691200 s", list[1]);
		// English + 7 names no member of the enum, and the English message is expected for it.
		ui.language = SystemLanguage.English + 7;
		notification_manager.setNotification("title", G.GetComponent<localizer>().sample, 60);
		Assert.Equal("title: Your cars are waiting on the floor! in 60 s", list[2]);
		// Cancelling empties the same list that list refers to.
		notification_manager.cancelAllNotifination();
		Assert.Empty(list);
	}

	[Fact]
	public void Sharing_captures_the_screen_for_the_share_intent_and_records_video() {
		Do("tap lane2", "tap lane2", "wait 1.2", "tap share", "wait 0.1");
		var png = File.ReadAllBytes(Path.Combine(data, "screenshot.png"));
		// In the PNG, the 8-byte signature, the 4-byte length and "IHDR" take 16 bytes, so the
		// big-endian width starts at offset 16.
		Assert.Equal(1080, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
		Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", Printed);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Do("tap share", "wait 0.1");
		// On iPhone no second Android intent is started, so the intent line still appears once.
		Assert.Single(Printed.Split('\n'), l => l.EndsWith("startActivity(android.content.Intent)"));
		Do("tap retry", "tap rec");
		Assert.True(Everyplay.IsRecording() && GameObject.Find("recOn"));
		// Stopping the recording and sharing the video sends the score and opens the sharing view
		// a second time.
		Do("tap rec", "tap shareVideo");
		Assert.False(Everyplay.IsRecording());
		Assert.True(Told("[Everyplay] score = 1"));
		Assert.Equal(2, StandIn.told.Count(l => l == "[Everyplay] sharing view"));
	}

	[Fact]
	public void Links_open_the_store_page_the_developer_and_facebook_on_the_web() {
		var om = others_manager.instance;
		// The rate popup is opened directly so that tapping rate can close it and record wasRate.
		G.ui.pop_rate.SetActive(true);
		Do("tap rate", "tap developer", "tap facebook");
		Assert.True(PlayerPrefs.HasKey("wasRate"));
		Assert.False(G.ui.pop_rate.activeSelf);
		Assert.Contains("[OpenURL] market://details?id=" + om.appLink_android, Printed);
		Assert.Contains("[OpenURL] " + om.devLink_android, Printed);
		Assert.Contains("getInstalledPackages(0)", Printed);
		Assert.Contains("[OpenURL] https://www.facebook.com/" + om.facebookPageNum, Printed);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Do("tap facebook");
		// On iPhone the Android package lookup is not run again.
		Assert.Single(Printed.Split('\n'), l => l.EndsWith("getInstalledPackages(0)"));
	}

	[Fact]
	public void Sound_plays_music_and_named_clips() {
		Assert.True(sound_manager.instance.GetComponent<AudioSource>().isPlaying);
		var speaker = GameObject.Find("speaker-coin").GetComponent<AudioSource>();
		sound_manager.playSet("coin", 0.5f, true);
		// playSet plays the named speaker at the given volume and sets its loop flag.
		Assert.True(speaker.isPlaying && speaker.loop && speaker.volume == 0.5f);
		sound_manager.stop("coin");
		Assert.False(speaker.isPlaying);
		// A clip name with no speaker throws KeyNotFoundException.
		Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => sound_manager.play("nothing"));
	}

	[Fact]
	public void The_timer_ticks_each_second_and_reads_seconds() {
		int ticks = 0;
		time_manager.onTimerTick += () => ticks++;
		Do("wait 3");
		Assert.Equal(3, ticks);
		// DateTime ticks are 100 ns, so dividing by 10000000 gives seconds, and the timer may lag
		// by one.
		Assert.InRange(DateTime.Now.Ticks / 10000000 - time_manager.timer, 0, 1);
	}

	[Fact]
	public void Panels_by_path_open_close_take_messages_and_read() {
		// Panels are opened, closed and checked by paths of names separated by '/'.
		Assert.True(ui_manager.isOpen("help/page"));
		ui_manager.close("help/page");
		Assert.False(ui_manager.isOpen("help/page"));
		Assert.True(ui_manager.isOpen("help"));
		ui_manager.open("help/page");
		ui_manager.control_sendMessage("help/page", "Close");
		Assert.False(ui_manager.isOpen("help/page"));
		ui_manager.open("help/page");
		// Broadcasting Close to help closes its child panel as well.
		ui_manager.control_Broadcast("help", "Close");
		Assert.False(ui_manager.isOpen("help"));
		Assert.False(GameObject.Find("Panel-page"));
		// A path whose panel is not found throws NullReferenceException.
		Assert.Throws<NullReferenceException>(() => ui_manager.open("help/nothing"));
	}

	[Fact]
	public void The_camera_rig_eases_follows_the_theme_and_shakes() {
		var cam = G.camCenter;
		cam.targetAngleY = 90;
		Do("wait 0.0167");
		// One frame of about 1/60 s moves the angle 4.5 of the 90 degrees, which is 5% of the gap.
		Assert.Equal(4.5f, cam.currentAngleY, 3);
		game.conceptNum = (game.conceptNum + 1) % 3;
		Assert.Equal(cam.backGroundColor[game.conceptNum], Camera.main.backgroundColor);
		Assert.True(cam.ar_particle[game.conceptNum].activeSelf);
		Assert.Equal(1, cam.ar_particle.Count(p => p.activeSelf));
		cam.damageCam();
		// A shake starts with the inner camera at x 0.8 and returns it to 0 within 1.4 s.
		Assert.Equal(0.8f, cam.innerCam.transform.localPosition.x, 3);
		Do("wait 1.4");
		Assert.Equal(0, cam.innerCam.transform.localPosition.x, 3);
		Assert.False(GameObject.Find("gameCenter"));
		Assert.True(GameObject.Find("googlePlay"));
		Assert.Equal(new Vector2(), G.ui.pop_tut.GetComponent<RectTransform>().offsetMax);
		var line = GameObject.Find("guideLine(Clone)");
		Assert.Equal(Camera.main.transform.eulerAngles, line.transform.eulerAngles);
		var wait = GameObject.Find("waitCar").transform;
		float y = wait.localEulerAngles.y;
		Do("wait 0.0167");
		// The waiting car turns 2 degrees a frame, and localEulerAngles wraps the result into 0 to
		// 360.
		Assert.Equal((y + 2) % 360, wait.localEulerAngles.y, 3);
	}

	[Fact]
	public void Floors_carry_decorations_and_traps_and_cars_die_or_lose_their_sensor() {
		var f = game.ar_floor[0].GetComponent<floor>();
		f.setDeco(0.5f, 0.5f);
		f.setDeco(-0.5f, 0.5f);
		var decos = f.ar_deco.ToArray();
		Assert.Equal(new Vector3(0.5f, 0, 0.5f), decos[0].transform.localPosition);
		G.setNewStage();
		// Starting a new stage takes the decorations off the old floor's list; they then fall
		// below the floor and are destroyed within about 3 s.
		Assert.Empty(f.ar_deco);
		Do("wait 1");
		Assert.True(decos[0].transform.position.y < f.transform.position.y);
		Do("wait 2.1");
		Assert.All(decos, d => Assert.False(d));
		var now = game.ar_floor[1].GetComponent<floor>();
		for (int i = 0; i < 4; i++) now.setDeco(i - 1.5f, 1.5f);
		decos = now.ar_deco.ToArray();
		now.damage();
		Assert.Empty(now.ar_deco);
		Do("wait 3.1");
		// After damage some decorations are destroyed and others remain.
		Assert.Contains(decos, d => !d);
		Assert.Contains(decos, d => d);

		var trapFloor = (GameObject)UnityEngine.Object.Instantiate(G.ar_pfFloor.First(p => p.transform.FindChild("trap")), new Vector3(0, 60, 0), Quaternion.identity);
		var tr = trapFloor.transform.FindChild("trap").GetComponent<trap>();
		bool raised = false, lowered = false;
		// 150 frames of about 1/60 s each, which is about 2.5 s, let the trap both rise with its
		// collider on and sink to -1.9 with it off.
		for (int i = 0; i < 150; i++) {
			Do("wait 0.0167");
			raised |= tr.coll.enabled && tr.transform.localPosition.y > -0.5f;
			lowered |= !tr.coll.enabled && tr.transform.localPosition.y == -1.9f;
		}
		Assert.True(raised && lowered);

		Do("tap lane2", "wait 0.3");
		var car = game.ar_car[0].GetComponent<car>();
		car.makeNoSens();
		// Losing the sensor turns off the collider of the car's second child.
		Assert.False(car.transform.GetChild(1).GetComponent<Collider>().enabled);
		float height = car.transform.position.y;
		car.dead();
		Do("wait 0.5");
		// A dead car drops more than 0.5 units in half a second.
		Assert.True(car.transform.position.y < height - 0.5f);
	}

	[Fact]
	public void The_plug_in_preview_shows_the_image_answers_popups_and_goes_back() {
		Assert.Contains("scene=preview image=sample popups=[] shown=[Back]", Do("load preview"));
		Assert.Contains("popups=[WP8Dialog]", Do("tap Dialog"));
		Do("tap OK", "tap Dialog", "tap Cancel", "tap Message", "tap OK", "tap RateUs", "tap OK", "tap RateUs", "tap Cancel");
		// Each popup's answer is printed in the order in which the buttons were tapped.
		Assert.Contains("WP8Dialog answered YES\nWP8Dialog answered NO\nWP8Message answered YES\nWP8RateUsPopUp answered RATED\nWP8RateUsPopUp answered DECLINED", Printed);
		Assert.Contains("popups=[]", S);
		WSAMultimediaManager.SaveScreenshot();
		Assert.Contains("[screenshot] taken\n[ScreenshotReady]", Printed);
		Assert.Contains("state=ready mode=basic floor=1 ", Do("tap Back"));
		// The plug-in's singleton resolves to the same game instance.
		Assert.Same(game.instance, WPN_Singletone<game>.instance);
		Assert.True(WPN_Singletone<game>.HasInstance);
		// An init result of 0 counts as success and 2 does not; Products starts empty.
		Assert.True(new WP8_InAppsInitResult(0).IsSucceeded);
		Assert.False(new WP8_InAppsInitResult(2).IsSucceeded);
		Assert.Empty(new WP8_InAppsInitResult(0).Products);
	}
}
