// The host's part that Unity's editor would hold: the scenes "scene" (the game) and "preview" (the
// plug-in's example), built in code with every inspector field that a script reads wired.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Player {
	/// <summary>
	/// Inactive holder made at the start of BuildGame; Prefab parents every template under it.
	/// </summary>
	static Transform prefabs;
	/// <summary>
	/// The waitCar made in BuildGame, whose sample Status prints as next=.
	/// </summary>
	static waitCar next;
	/// <summary>
	/// Popups opened in the preview through Show; entries whose popup is destroyed are skipped
	/// through Unity's null check.
	/// </summary>
	static List<WP8PopupBase> popups = new List<WP8PopupBase>();

	/// <summary>
	/// Must run before Host.Load, which looks the scene's builder up in Host.scenes by name; Start
	/// calls it first.
	/// </summary>
	public static void Register() {
		Host.scenes["scene"] = BuildGame;
		Host.scenes["preview"] = BuildPreview;
		// The store's catalogue, as its console would hold it.
		UM_InAppPurchaseManager.Client.Products = new List<UM_InAppProduct> {
			new UM_InAppProduct { id = "coin1", IsConsumable = true, LocalizedPrice = "$0.99" },
			new UM_InAppProduct { id = "coin2", IsConsumable = true, LocalizedPrice = "$1.99" },
			new UM_InAppProduct { id = "coin3", IsConsumable = true, LocalizedPrice = "$3.99" },
			new UM_InAppProduct { id = "removeAd", LocalizedPrice = "$1.99" },
		};
	}

	/// <summary>
	/// With no parent the object is a root, and Host.Load wakes roots that are active once the
	/// builder returns.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	// Prefabs live under an inactive holder, so they never wake; their copies do.
	static GameObject Prefab(string name) => Go(name, prefabs.gameObject);

	/// <summary>
	/// Host.Step tests overlap with these sizes: two 0.5 trigger boxes meet when their centres are
	/// under 0.5 apart on x and z and under 1 on y.
	/// </summary>
	static Collider Box(GameObject g, float size, bool trigger) {
		var c = g.AddComponent<Collider>();
		c.size = new Vector3(size, 1, size);
		c.isTrigger = trigger;
		return c;
	}

	static Rigidbody Body(GameObject g, bool kinematic) {
		// Host.Step moves a kinematic body only through MovePosition, never by gravity or force.
		var b = g.AddComponent<Rigidbody>();
		b.isKinematic = kinematic;
		return b;
	}

	static Text Txt(string name, GameObject parent) => Go(name, parent).AddComponent<Text>();
	static Sprite Spr(string name) => new Sprite { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static Button Btn(string name, GameObject parent, params Action[] clicks) {
		var g = Go(name, parent);
		g.AddComponent<Image>();
		var b = g.AddComponent<Button>();
		// Listeners are added in the order given, so they run in that order on a click.
		foreach (var c in clicks) b.onClick.AddListener(c);
		return b;
	}

	static GameObject Popup(string name, GameObject canvas, string close, Action onClose = null) {
		var p = Go(name, canvas);
		p.AddComponent<RectTransform>();
		var panel = p.AddComponent<Panel>();
		panel.startClose = true;
		// The close button runs onClose when one is given, otherwise the Panel's own Close.
		Btn(close, p, onClose ?? panel.Close).gameObject.AddComponent<androidEscapeBt>();
		return p;
	}

	static void BuildGame() {
		// Made first, since Prefab needs it; being inactive it is left out when Host.Load wakes
		// the roots.
		prefabs = Go("prefabs", active: false).transform;

		var managers = Go("managers");
		var ads = managers.AddComponent<ad_manager>();
		ads.RewardedAdUnitId_android = "rewarded-video";
		var inApp = managers.AddComponent<inApp_manager>();
		var services = managers.AddComponent<gameService_manager>();
		managers.AddComponent<analytics_manager>();
		var sound = managers.AddComponent<sound_manager>();
		sound.bgm = Clip("bgm");
		sound.ar_sound = new[] { Clip("coin"), Clip("crash") };
		var share = managers.AddComponent<share_manager>();
		var others = managers.AddComponent<others_manager>();
		managers.AddComponent<notification_manager>();
		managers.AddComponent<time_manager>();
		var device = managers.AddComponent<device_manager>();

		// the camera rig: a colour and a particle object per floor theme
		var rig = Go("camCenter");
		var cam = rig.AddComponent<camCenter>();
		// innerCam sits above and behind the rig centre and is the one tagged MainCamera; uiCam is
		// a separate root camera handed to game.
		cam.innerCam = Go("innerCam", rig, 0, 4.97f, -5.96f);
		cam.innerCam.tag = "MainCamera";
		cam.innerCam.AddComponent<Camera>();
		cam.backGroundColor = new[] { new Color(0.55f, 0.8f, 0.95f), new Color(0.95f, 0.75f, 0.5f), new Color(0.3f, 0.25f, 0.45f) };
		cam.ar_particle = new[] { Go("particle0", rig), Go("particle1", rig), Go("particle2", rig) };
		var uiCam = Go("uiCam");
		uiCam.AddComponent<Camera>();

		// three floor themes with a decoration; the last carries a trap
		var deco = Prefab("deco");
		var dc = deco.AddComponent<deco>();
		// The decoration gets a kinematic body and a single skin prefab.
		dc.rigidBody = Body(deco, true);
		dc.skinBox = Go("skinBox", deco).transform;
		dc.skins = new[] { Prefab("skin") };
		var floors = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			floors[i] = Prefab("floor" + i);
			var f = floors[i].AddComponent<floor>();
			f.rigidBody = Body(floors[i], true);
			// Each floor gets a kinematic body and a solid box 5 wide and 1 high, and all three
			// share the one deco prefab.
			f.collider = Box(floors[i], 5, false);
			f.deco = deco;
		}
		// Only floor2 has a trap: a child tagged car at local (1, -1.9, 1), whose 0.8 box starts
		// disabled.
		var trapObject = Go("trap", floors[2], 1, -1.9f, 1);
		trapObject.tag = "car";
		var tr = trapObject.AddComponent<trap>();
		tr.coll = Box(trapObject, 0.8f, false);
		tr.coll.enabled = false;

		// the flag, with its number sprites and the coin it gives
		var coinObject = Prefab("coin");
		coinObject.AddComponent<coin>().as_coin = coinObject.AddComponent<AudioSource>();
		var flag = Prefab("flag");
		var fg = flag.AddComponent<flagg>();
		Box(flag, 0.5f, true);
		fg.spr = flag.AddComponent<SpriteRenderer>();
		fg.ar_sp = new Sprite[7];
		// Sprite i is named after i, 0 to 6; blindNum is a separate sprite.
		for (int i = 0; i < 7; i++) fg.ar_sp[i] = Spr(i.ToString());
		fg.blindNum = Spr("?");
		fg.coin = coinObject;
		var guideLine = Prefab("guideLine");
		guideLine.AddComponent<Billboard>();

		// nine cars: lines a, b and c at three speeds, tiers 1 to 3
		var boom = Prefab("ef_boom");
		boom.AddComponent<effect>();
		var cars = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			// i / 3 picks the line and i % 3 + 1 the tier: i = 4 gives b2 with speed 5. These
			// names are what carManager.sampleToCar matches samples against.
			cars[i] = Prefab("abc"[i / 3].ToString() + (i % 3 + 1));
			var c = cars[i].AddComponent<car>();
			c.speed = 4 + i / 3;
			c.ef_boom = boom;
			c.rigidBody = Body(cars[i], false);
			c.collider = Box(cars[i], 0.8f, false);
			// The car's own box starts disabled; the sensor child, tagged carSens, carries a 0.5
			// trigger box, so in Host.Step it meets trigger boxes such as the flag's, never solid
			// ones.
			c.collider.enabled = false;
			c.mr = Go("body", cars[i]).AddComponent<MeshRenderer>();
			var sensor = Go("sensor", cars[i]);
			sensor.tag = "carSens";
			Box(sensor, 0.5f, true);
		}
		var checkClear = Prefab("ef_checkClear");
		checkClear.AddComponent<effect>();
		// Kept in Resources.placed under the key prefab/ef_checkClear rather than wired to a
		// field.
		Resources.placed["prefab/ef_checkClear"] = checkClear;

		// the game, its ui and the cars in use
		var gameObject = Go("game");
		gameObject.AddComponent<AudioSource>();
		var g = gameObject.AddComponent<game>();
		var u = gameObject.AddComponent<ui>();
		var loc = gameObject.AddComponent<localizer>();
		// English comes first, so any language not listed gets the English text (IndexOf gives -1,
		// read as 0).
		loc.ar_language = new[] { SystemLanguage.English, SystemLanguage.Korean };
		loc.ar_sample = new[] { "Your cars are waiting on the floor!", "자동차들이 기다리고 있어요!" };
		// The reward for the coin unit names method testCoin on the game object, which also
		// carries ui.
		ads.rewardedAdSetup = new[] { new adsFlow { id = "coin", target = gameObject, func = "testCoin" } };
		var cm = Go("carManager").AddComponent<carManager>();
		cm.ar_car = cars;
		next = Go("waitCar").AddComponent<waitCar>();
		next.cm = cm;
		// autoRotation turns the waiting car at rotDirSpeed (0, 2, 0).
		next.gameObject.AddComponent<autoRotation>().rotDirSpeed = new Vector3(0, 2, 0);
		g.ui = u;
		g.ar_pfFloor = floors;
		g.uiCam = uiCam;
		g.guideLine = guideLine;
		g.flag = flag;
		g.cm = cm;
		g.camCenter = cam;
		u.game = g;

		// the panels
		var canvas = Go("canvas");
		var coinPanel = Go("Panel - coin", canvas);
		u._tx_coin = Txt("coinText", coinPanel);
		g.ui_coin = coinPanel;
		// menuManager.setSt activates one child and deactivates its siblings, so mm_main switches
		// between ui_play and ui_result, and mm_play between ui_ready and ui_playing.
		g.mm_main = Go("mm_main", canvas).AddComponent<menuManager>();
		g.ui_play = Go("ui_play", g.mm_main.gameObject);
		g.mm_play = Go("mm_play", g.ui_play).AddComponent<menuManager>();
		g.ui_ready = Go("ui_ready", g.mm_play.gameObject);
		g.ui_playing = Go("ui_playing", g.mm_play.gameObject);
		g.ui_buttonSet = Go("buttonSet", g.ui_play);
		g.ui_buttonSet2 = Go("buttonSet2", g.ui_play);
		// Lanes 0 to 4 go under buttonSet and 5 to 9 under buttonSet2; each click runs
		// btMakeCar.OnBtClick with that lane's num.
		for (int i = 0; i < 10; i++) {
			var lane = Btn("lane" + i, i < 5 ? g.ui_buttonSet : g.ui_buttonSet2);
			var make = lane.gameObject.AddComponent<btMakeCar>();
			make.num = i;
			make.game = g;
			make.cm = cm;
			make.waitCar = next;
			lane.onClick.AddListener(make.OnBtClick);
		}
		u.vsScore = Txt("vsScore", g.ui_play).gameObject;
		// ui_result starts inactive, so textBestScore.OnEnable, which saves and shows the best
		// floor, runs only when the panel is activated.
		g.ui_result = Go("ui_result", g.mm_main.gameObject, active: false);
		var best = Txt("best", g.ui_result);
		best.gameObject.AddComponent<textBestScore>().leaderBoardId = "floor";
		u.noNeedVsMode = new[] { best.gameObject };
		u.noNeedBasicMode = new[] { u.vsScore };
		// Retry calls game.stateToReady directly.
		Btn("retry", g.ui_result, g.stateToReady);
		Btn("share", g.ui_result, share.shareScreenshot);

		var ready = g.ui_ready;
		var mode = Btn("mode", ready);
		var bm = mode.gameObject.AddComponent<bt_mode>();
		bm.game = g;
		bm.img = mode.GetComponent<Image>();
		bm.spr_bt = new[] { Spr("1p"), Spr("2p") };
		mode.onClick.AddListener(bm.onClick);
		Btn("shop", ready, u.openShop);
		Btn("inApp", ready, u.openPopInApp);
		// noAds buys the removeAd product and also carries bt_ads.
		Btn("noAds", ready, () => inApp.purchase("removeAd")).gameObject.AddComponent<bt_ads>();
		Btn("video", ready, () => ads.startRewardedAd("coin"));
		var rec = Btn("rec", ready).gameObject.AddComponent<bt_rec>();
		rec.toggleImg = new[] { Go("recOff", rec.gameObject), Go("recOn", rec.gameObject) };
		rec.GetComponent<Button>().onClick.AddListener(rec.toggleRecording);
		var video = Btn("shareVideo", ready);
		var sv = video.gameObject.AddComponent<bt_shareVideo>();
		sv.img_this = video.GetComponent<Image>();
		sv.bt_this = video;
		sv.ef_loading = Go("videoLoading", video.gameObject, active: false);
		video.onClick.AddListener(sv.onClick);
		g.bt_shareVideo = sv;
		Btn("leaderboard", ready, () => services.showLeaderboard("floor"));
		Btn("achievement", ready, services.showAchievement);
		Btn("connect", ready, services.connect);
		Btn("developer", ready, others.linkToDeveloperPage);
		Btn("facebook", ready, others.linkToFacebookPage);
		var link = Btn("link", ready).gameObject.AddComponent<bt_link>();
		link.url = "https://example.com/more-games";
		link.GetComponent<Button>().onClick.AddListener(link.urlOpen);
		Btn("testCoin", ready, u.testCoin);
		Btn("reset", ready, u.resetPlayerPref);
		// gameCenter starts active and googlePlay inactive.
		device.ar_ios_object = new[] { Go("gameCenter", ready) };
		device.ar_android_object = new[] { Go("googlePlay", ready, active: false) };

		var pause = Btn("pause", g.ui_playing);
		pause.gameObject.AddComponent<bt_pause>();
		// mm_pause has two children, closed and ui_pauseOpen; the pause and resume buttons switch
		// between them through setSt.
		g.mm_pause = Go("mm_pause", canvas).AddComponent<menuManager>();
		var closed = Go("closed", g.mm_pause.gameObject);
		g.ui_pauseOpen = Go("ui_pauseOpen", g.mm_pause.gameObject, active: false);
		pause.onClick.AddListener(() => g.mm_pause.setSt(g.ui_pauseOpen));
		Btn("resume", g.ui_pauseOpen, () => g.mm_pause.setSt(closed));

		// the popups, closed at the start, with Escape on their close buttons
		u.pop_rate = Popup("pop_rate", canvas, "rateClose");
		// Two listeners run in order: first the app page link, then the popup's Close.
		Btn("rate", u.pop_rate, others.linkToAppPage, u.pop_rate.GetComponent<Panel>().Close);
		u.pop_quit = Popup("pop_quit", canvas, "quitClose");
		Btn("quit", u.pop_quit, u.quit);
		u.pop_buy = Popup("pop_buy", canvas, "buyClose", u.closePopBuy);
		Btn("buy", u.pop_buy, u.buyChar);
		u.pop_tut = Popup("pop_tut", canvas, "tutClose");
		u.pop_inApp = Popup("pop_inApp", canvas, "inAppClose", u.closePopInApp);
		// One flow per product, with the same four ids as Register's catalogue; each loop pass has
		// its own id, so every button buys its own product.
		var flows = new List<purchaseFlow>();
		foreach (var id in new[] { "coin1", "coin2", "coin3", "removeAd" }) {
			var product = Btn(id, u.pop_inApp, () => inApp.purchase(id)).gameObject;
			var bp = product.AddComponent<bt_purchase>();
			bp.id = id;
			bp.icon_lock = Go("lock", product);
			bp.icon_price = Go("price", product);
			bp.icon_own = Go("own", product);
			flows.Add(new purchaseFlow { id = id, tx = bp.icon_price.AddComponent<Text>() });
		}
		inApp.purchaseFlow = flows.ToArray();
		inApp.loading = Go("loading", canvas, active: false);

		// the shop: three lines of three characters, one above another
		u.shop = Go("ui_shop", canvas, active: false);
		// The shop lines stand at x = -3, 0 and 3.
		u.shopLine = new GameObject[3];
		// Row i is line a, b or c and column t is tier t + 1: b2 gets price 2000 and floor 41.
		int[][] prices = { new[] { 0, 1500, 3000 }, new[] { 500, 2000, 3500 }, new[] { 1000, 2500, 4000 } };
		int[][] unlock = { new[] { 1, 31, 61 }, new[] { 11, 41, 71 }, new[] { 21, 51, 81 } };
		for (int i = 0; i < 3; i++) {
			string name = "abc"[i].ToString();
			u.shopLine[i] = Go("line_" + name, u.shop, i * 3 - 3);
			var line = u.shopLine[i].AddComponent<shopListLine>();
			line.line = name;
			line.center = u.shop.transform;
			line.cm = cm;
			line.ar_price = prices[i];
			line.ar_floor = unlock[i];
			line.ar_char = new bt_charBuy[3];
			for (int t = 0; t < 3; t++) {
				// Tier t + 1 sits t × gap below the line's origin (gap is 3 by default);
				// shopListLine.settle raises the line by (tier - 1) × gap, so for tier 2 the line
				// sits 3 above the shop's centre and b2, 3 below its origin, lands on it.
				var item = Go(name + (t + 1), u.shopLine[i], 0, -t * line.gap);
				line.ar_char[t] = item.AddComponent<bt_charBuy>();
				line.ar_char[t].tx_price = Txt("price", item);
				line.ar_char[t].tx_floor = Txt("floor", item);
			}
			// line is declared inside the loop, so each buy button opens the popup for its own
			// line.
			Btn("buy" + name.ToUpper(), u.shop, () => u.openPopBuy(line));
		}
		Btn("shopClose", u.shop, u.closeShop);

		u.ef_clearCheck = Go("ef_clearCheck", canvas);
		u.ef_cross = Go("ef_cross", canvas);
		u.ef_getChar = Go("ef_getChar", canvas);

		// ui_manager's panels, reached by path
		var help = Go("Panel-help", Go("box_ui", canvas));
		// ui_manager sits on box_ui, the parent of Panel-help.
		help.transform.parent.gameObject.AddComponent<ui_manager>();
		var page = Go("Panel-page", help);
		foreach (var p in new[] { help, page }) {
			p.AddComponent<RectTransform>();
			p.AddComponent<Panel>();
		}
	}

	// The plug-in's example: a sample image, popups answered by OK or Cancel as the phone would.
	static void BuildPreview() {
		var canvas = Go("canvas");
		var controller = Go("controller").AddComponent<MultimediaSceneController>();
		controller.SampleImage = Go("SampleImage", canvas).AddComponent<Image>();
		controller.SampleTexture = new Texture2D(256, 256) { name = "sample" };
		Btn("Dialog", canvas, () => Show(WP8Dialog.Create("Dialog", "Do you like it?")));
		Btn("Message", canvas, () => Show(WP8Message.Create("Message", "Hello")));
		Btn("RateUs", canvas, () => Show(WP8RateUsPopUp.Create("Rate us", "Please rate")));
		// Newest is called a second time for the GetComponent test; nothing runs in between, so
		// both calls name the same popup. A Message answers onPopUpCallBack, while the others
		// answer OnOkDel.
		Btn("OK", canvas, () => Newest()?.SendMessage(Newest().GetComponent<WP8Message>() ? "onPopUpCallBack" : "OnOkDel"));
		// With no popup left, Newest gives null and the button does nothing.
		Btn("Cancel", canvas, () => Newest()?.SendMessage("OnCancelDel"));
		Btn("PickImage", canvas, controller.PickImage);
		Btn("SaveScreenshot", canvas, controller.SaveScreenshot);
	}

	static void Show(WP8PopupBase popup) {
		popups.Add(popup);
		// Each popup's answer is logged with its type name.
		popup.OnComplete += result => Debug.Log(popup.GetType().Name + " answered " + result);
	}

	static GameObject Newest() => popups.FindLast(p => p)?.gameObject;
}
