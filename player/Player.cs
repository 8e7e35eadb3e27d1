// The start: builds the game scene, runs its frames and hands a person's typed commands to it,
// one a line, printing one status line after each (see README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Player {
	/// <summary>
	/// Names that Status looks up with GameObject.Find, listing each one found under shown= ahead
	/// of the GUI texts.
	/// </summary>
	static string[] panels = { "ui_play", "ui_ready", "ui_playing", "ui_result", "ui_pauseOpen", "ui_shop", "pop_rate", "pop_quit", "pop_buy", "pop_tut", "pop_inApp", "loading" };

	public static void Main(string[] args) {
		// With --seed N, Unity's random draws, such as waitCar's samples, repeat from run to run.
		int seed = Array.IndexOf(args, "--seed");
		if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
		Start();
		Console.WriteLine(Status());
		// The loop ends at the end of input, on a line reading quit, or once Application.quitting
		// is set.
		for (string line; !Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit";)
			Console.WriteLine(Do(line));
	}

	public static void Start() {
		Register();
		Host.Load("scene");
		Host.Frame();
		WP8NativePreviewBackButton.Create();
	}

	public static string Do(string command) {
		// An empty line gives no first word, so FirstOrDefault returns null and the default branch
		// prints the help.
		var w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault()) {
			case "tap": Tap(w[1]); break;
			case "key" when w[1] == "escape": Host.Key(KeyCode.Escape); break;
			case "drag":
				// A drag takes three frames at column X: press at Y1, move to Y2, then release at
				// Y2.
				Host.Mouse(float.Parse(w[1]), float.Parse(w[2]), true, false);
				Host.Mouse(float.Parse(w[1]), float.Parse(w[3]), false, false);
				Host.Mouse(float.Parse(w[1]), float.Parse(w[3]), false, true);
				break;
			// Run turns seconds into frames at 60 a second, rounded, so wait 0.5 runs 30 frames.
			case "wait": Host.Run(float.Parse(w[1])); break;
			case "pause":
			case "resume":
				Host.Broadcast("OnApplicationPause", w[0] == "pause");
				Host.Frame();
				break;
			case "load":
				SceneManager.LoadScene(w[1]);
				// 2/60 seconds rounds to exactly two frames.
				Host.Run(2 / 60f);
				break;
			default: Console.WriteLine("commands: tap NAME, key escape, drag X Y1 Y2, wait SECONDS, pause, resume, load SCENE, quit"); break;
		}
		return Status();
	}

	// A shown button that takes clicks, or a GUI text drawn in the last frame.
	static void Tap(string name) {
		// A button counts only when it is found, enabled and interactable; otherwise the name is
		// looked up among the GUI texts.
		var b = GameObject.Find(name)?.GetComponent<Button>();
		if (b && b.enabled && b.interactable) {
			// Safe sends a handler's exception to stderr and counts it in Host.errors, so the run
			// goes on.
			Host.Safe(b.onClick.Invoke);
			Host.Frame();
		} else if (GUI.shown.Contains(name)) {
			Host.Click(name);
			Host.Frame();
		} else Console.WriteLine("no button " + name + " shown");
	}

	public static string Status() {
		string shown = string.Join(" ", panels.Where(n => GameObject.Find(n)).Concat(GUI.shown));
		// Any scene other than the game, such as preview, reports the sample image and the popups
		// that are not destroyed.
		if (Host.scene != "scene") {
			var image = UnityEngine.Object.FindObjectOfType(typeof(MultimediaSceneController)) as MultimediaSceneController;
			return $"scene={Host.scene} image={image?.SampleImage.sprite} popups=[{string.Join(" ", popups.Where(p => p).Select(p => p.name))}] shown=[{shown}]";
		}
		var g = game.instance;
		var flags = game.ar_flag.Where(f => f).Select(f => {
			var fl = f.GetComponent<flagg>();
			// A flag's place is given relative to game.origin, rounded on x and z; its number
			// shows as ? while its sprite is blindNum.
			var d = f.transform.position - game.origin;
			return $"{Mathf.RoundToInt(d.x)},{Mathf.RoundToInt(d.z)}:{(fl.spr.sprite == fl.blindNum ? "?" : fl.num.ToString())}";
		});
		return $"state={g.gameSt} mode={game._modeSt} floor={game.currentStage} goal={game.goalNum} flags=[{string.Join(" ", flags)}] " +
			$"next={next.sample} cars={game.ar_car.Count(c => c)} side={g.camCenter.targetAngleY} coins={ui.tx_coin.text} " +
			$"vs={g.ui.vsScore.GetComponent<Text>().text} best={PlayerPrefs.GetInt("bestScore")} shown=[{shown}]";
	}
}
