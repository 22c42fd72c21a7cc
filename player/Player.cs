// Stands in for the Unity player and the game's scene files: builds each scene of shared/DESIGN.md in code when
// it loads, with the scripts' fields wired and the buttons joined to their handlers, and plays it from typed
// commands (click, escape, wait, drive, roll, show). Sprites are blank placeholders that carry only a name.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	static void Main() => Run(Console.In, Console.Out);

	/// <summary>
	/// Registers the scene builders in build-index order, so an index given to
	/// Application.LoadLevel picks that entry: 0 Splash, 1 Main Menu, 2 Vehicle Selection, 3 Level
	/// Selection, and 4 to 13 for Level 1 to Level 10, all built by Level.
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		// Run is called once per test in one process, and clearing keeps the scene list from
		// growing.
		Engine.scenes.Clear();
		Engine.scenes.Add(("Splash", Splash));
		Engine.scenes.Add(("Main Menu", MainMenu));
		Engine.scenes.Add(("Vehicle Selection", VehicleSelection));
		Engine.scenes.Add(("Level Selection", LevelSelection));
		for (int n = 1; n <= 10; n++)
			Engine.scenes.Add(("Level " + n, Level));
		Engine.Start(output);
		string line;
		// Reading stops at the end of input or once Application.Quit sets quit, so commands after
		// a quit go unread.
		while (!Application.quit && (line = input.ReadLine()) != null)
		{
			// A count of 2 keeps everything after the first space as one argument, so names with
			// spaces stay whole: "click Menu Text" gives click and Menu Text.
			var words = line.Trim().Split(' ', 2);
			var argument = words.Length > 1 ? words[1] : "";
			// The truck is looked up for each command because a scene load replaces every object;
			// outside a level it is null, and drive and roll do nothing.
			var truck = GameObject.Find("Monster_complete physics");
			switch (words[0])
			{
				case "click":
					// Find sees only objects active in the hierarchy, so a button under a hidden
					// dialog cannot be pressed. Where dialogs share a button name, the first
					// active one in creation order gets the click, which runs inside one frame
					// ahead of that frame's Updates.
					var button = GameObject.Find(argument)?.GetComponent<Button>();
					if (button == null || !button.interactable)
						output.WriteLine(argument + " cannot be pressed");
					else
						Engine.Frame(button.onClick);
					break;
				case "escape":
					// The key is only queued: the next frame makes it Input.down for that frame
					// alone, so a wait must follow before any script sees it.
					Engine.pressed = KeyCode.Escape;
					break;
				case "wait":
					// Runs fifty frames per second, rounded: wait 5.2 runs 260 frames, each with a
					// deltaTime of 0.02 times timeScale, and it stops early once the game quits.
					for (int i = (int)Math.Round(Number(argument) * 50); i > 0 && !Application.quit; i--)
						Engine.Frame();
					break;
				case "drive":
					// Velocity points along the truck's current forward direction, and each frame
					// moves the truck by velocity times deltaTime. So drive 10 at a timeScale of 1
					// covers 0.2 along z per frame and reaches z 150 in 15 seconds.
					truck?.GetComponent<Rigidbody>().velocity = truck.transform.TransformDirection(Vector3.forward) * Number(argument);
					break;
				case "roll":
					// Only the z Euler angle changes. TransformDirection turns about z first, so
					// forward (0, 0, 1), and with it drive's heading, stays as it was.
					truck?.transform.eulerAngles.z += Number(argument);
					break;
				case "show":
					Show(output);
					break;
			}
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Prints the scene line, then one line per object active in the hierarchy, in creation order:
	/// its name, the state of its Text, Button, Image and AudioSource where present, and its
	/// position.
	/// </summary>
	static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevel + " " + Engine.scenes[Application.loadedLevel].name);
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
		{
			var line = g.name;
			var text = g.GetComponent<Text>();
			var button = g.GetComponent<Button>();
			var image = g.GetComponent<Image>();
			var audio = g.GetComponent<AudioSource>();
			if (text != null) line += " text=" + text.text;
			if (button != null) line += " interactable=" + button.interactable;
			if (image != null) line += " sprite=" + image.sprite.name;
			// Reports enabled, not isPlaying.
			if (audio != null) line += " audio=" + (audio.enabled ? "on" : "off");
			var p = g.transform.position;
			output.WriteLine(FormattableString.Invariant($"{line} at {p.x:F1},{p.y:F1},{p.z:F1}"));
		}
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, the scene being built. Parent
	/// only feeds activeInHierarchy, and the position is taken as given, not relative to the
	/// parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name) { parent = parent };
		g.transform.position = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static Button MakeButton(string name, Action onClick, GameObject parent = null, float x = 400, float y = 240)
	{
		var button = Make(name, parent, true, x, y).AddComponent<Button>();
		button.onClick = onClick;
		return button;
	}

	static Text MakeText(string name, GameObject parent = null) => Make(name, parent).AddComponent<Text>();

	static AudioSource MakeAudio(string name) => Make(name).AddComponent<AudioSource>();

	static Sprite Blank(string name) => new Sprite { name = name };

	/// <summary>
	/// All three start off the 800 by 480 screen: Hand below it at y -200, Finger to the left at x
	/// -200 and Feed to the right at x 1000.
	/// </summary>
	static void Splash()
	{
		var splash = Make("Splash").AddComponent<FingerFeedSplash>();
		splash.hand = Make("Hand", x: 400, y: -200);
		splash.finger = Make("Finger", x: -200, y: 240);
		splash.feed = Make("Feed", x: 1000, y: 240);
	}

	static void MainMenu()
	{
		var menu = Make("Main Menu").AddComponent<MainMenuScript>();
		menu.buttons = new[] { MakeButton("Play", menu.ButtonPlay, y: -100), MakeButton("More", menu.ButtonMore, y: -100), MakeButton("Exit", menu.ButtonExit, y: -100) }.Select(b => b.gameObject).ToArray();
		menu.hideAll = menu.buttons;
		menu.manuText = Make("Menu Text", x: -200, y: 420);
		menu.manutextVS = Make("Menu Text VS", x: 1000, y: 360);
		menu.exitDia = Make("ExitDialog", active: false);
		MakeButton("Yes", menu.ButtonYes, menu.exitDia, 300);
		MakeButton("No", menu.ButtonNo, menu.exitDia, 500);
		var setting = Make("Settings").AddComponent<musicSetting>();
		setting.soundButton = MakeButton("Sound", setting.toggleMusic, x: 60, y: 420);
		setting.MusicBtn = MakeButton("Music", setting.Music_btnOff, x: 140, y: 420);
		// The chained assignment makes soundOn and the Image's sprite the same Sprite, so the
		// button starts showing SoundOn.
		setting.soundOn = setting.soundButton.gameObject.AddComponent<Image>().sprite = Blank("SoundOn");
		setting.MusicOn = setting.MusicBtn.gameObject.AddComponent<Image>().sprite = Blank("MusicOn");
		setting.soundOff = Blank("SoundOff");
		setting.MusicOff = Blank("MusicOff");
		setting.sound = MakeAudio("Menu Sound");
		setting.sound.Play();
		var music = MakeAudio("Menu Music");
		music.gameObject.AddComponent<MusicOnOff>().source = music;
		music.Play();
	}

	static void VehicleSelection()
	{
		var selection = Make("Vehicle Selection").AddComponent<VehicleSelection>();
		MakeButton("Truck1", () => selection.SelectVehicle(1), x: 250);
		MakeButton("Truck2", () => selection.SelectVehicle(2), x: 550);
	}

	static void LevelSelection()
	{
		var selection = Make("Level Selection").AddComponent<Exc_LevelSelection>();
		selection.totalLevels = 10;
		// Each lambda keeps its own n and opens scene n + 3, the index Run gave Level n: Level1
		// opens scene 4.
		selection.levels = Enumerable.Range(1, 10).Select(n => MakeButton("Level" + n, () => selection.OpenLevel(n + 3))).ToArray();
		foreach (var level in selection.levels)
		{
			level.interactable = false;
			level.gameObject.SetActive(level == selection.levels[0]);
		}
		selection.rightbtn = MakeButton("Next", selection.nextLevel, x: 700).gameObject;
		selection.leftbtn = MakeButton("Previous", selection.previousLevel, x: 100).gameObject;
		MakeButton("Back", selection.ButtonBack, x: 60, y: 420);
		selection.loading = Make("Loading", active: false);
	}

	static void Level()
	{
		var truck = Make("Monster_complete physics");
		truck.AddComponent<Rigidbody>();
		var play = truck.AddComponent<GamePlay>();
		play.MinspeedLimitValue = 5;
		play.truckSelection = new[] { Make("Truck Body 1", truck, false), Make("Truck Body 2", truck, false) };
		play.coinScoreText = MakeText("Coins");
		play.diamondScoreText = MakeText("Diamonds");
		play.speedText = MakeText("Speed");
		play.speedLimitStartText = Make("Speed Limit", active: false);
		play.gameEndCamera = Make("End Camera", active: false);
		play.ringCatch = MakeAudio("Ring");
		play.ringCatch.gameObject.AddComponent<SoundOnOff>().source = play.ringCatch;
		var music = MakeAudio("Level Music");
		music.gameObject.AddComponent<MusicOnOff>().source = music;
		music.Play();
		var camera = Make("Main Camera", y: 3, z: -6);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		var ui = Make("UI").AddComponent<UIScript>();
		play.showUI = ui;
		ui.objective = Make("Objective");
		MakeButton("Ok", ui.BtnOk, ui.objective);
		ui.dia_pause = Make("Pause Dialog", active: false);
		MakeButton("Resume", ui.Btn_Resume, ui.dia_pause);
		MakeButton("Restart", ui.Btn_Restart, ui.dia_pause);
		MakeButton("MainMenu", ui.Btn_MainMenu, ui.dia_pause);
		ui.dia_success = Make("Success Dialog", active: false);
		ui.scoreSuccess = MakeText("Score", ui.dia_success);
		ui.diamondScoreSuccess = MakeText("Diamond Score", ui.dia_success);
		ui.TotalScorSucces = MakeText("Total Score", ui.dia_success);
		MakeButton("Next", ui.Btn_Next, ui.dia_success);
		MakeButton("Levels", ui.BtnLevels, ui.dia_success);
		MakeButton("Restart", ui.Btn_Restart, ui.dia_success);
		MakeButton("MainMenu", ui.Btn_MainMenu, ui.dia_success);
		ui.dia_failed = Make("Failed Dialog", active: false);
		ui.TotalScorFailed = MakeText("Total Score", ui.dia_failed);
		MakeButton("Restart", ui.Btn_Restart, ui.dia_failed);
		MakeButton("MainMenu", ui.Btn_MainMenu, ui.dia_failed);
		MakeButton("Levels", ui.BtnLevels, ui.dia_failed);
		ui.loading = Make("Loading", active: false);
		ui.btn_pause = MakeButton("Pause", ui.Btn_Paused, x: 760, y: 440).gameObject;
		ui.hideAll = new[] { ui.btn_pause };
		ui.activeVehicle = new[] { Make("Vehicle 1", active: false), Make("Vehicle 2", active: false) };
		// Coins sit at z 20, 24 and 28, then the diamond at 40, the speed zone at 60 and the
		// finish at 150, in a line along z from the truck's start.
		for (int i = 1; i <= 3; i++)
			Make("Coin " + i, z: 16 + 4 * i).AddComponent<CapsuleCollider>().gameObject.tag = "Coin";
		Make("Diamond", z: 40).AddComponent<BoxCollider>().gameObject.tag = "diamond";
		Make("Speed Zone", z: 60).AddComponent<BoxCollider>().gameObject.tag = "checkSpeed";
		Make("Finish", z: 150).AddComponent<BoxCollider>().gameObject.tag = "finish";
		var ground = Make("Ground", y: -3);
		ground.tag = "Floor";
		// The box spans y -3.5 to -2.5 and 1000 units across each way, under the whole course.
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
	}
}
