// Does Unity's part for the main menu scene. It builds the scene in code, as the scene holds it,
// then reads one user action a line from standard input: a button handler's name, a key's name (Escape)
// or an empty line. After each it runs one frame and prints the screen.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All scene state is static, in menu and GameObject.all, so each Load replaces the previous scene.
/// </summary>
public static class Scene {

	/// <summary>
	/// Reassigned by each Load to the new scene's MainMenuUIManager; tests read its Text fields
	/// after a Step.
	/// </summary>
	public static MainMenuUIManager menu;

	static void Main () {
		Console.Write(Load());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Step(line));
	}

	// Loads the main menu scene afresh and returns its first screen
	public static string Load () {
		// ToList copies first, because Destroy removes objects from GameObject.all during the loop
		// and also calls each component's OnDestroy.
		foreach (var old in GameObject.all.ToList())
			UnityEngine.Object.Destroy(old);

		var sound = Add("SoundManager");
		sound.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
		sound.AddComponent<SoundManager>();

		// AddComponent calls Awake at once, before the fields below are set, but all are set
		// before Start runs in the first frame.
		var popUps = Add("PopupManager").AddComponent<PopUpManager>();
		popUps.popUp = Hidden("popUp", popUps.gameObject);
		popUps.popUpHeadingText = Label("popUpHeading", popUps.popUp);
		popUps.popUpMessageText = Label("popUpMessage", popUps.popUp);
		popUps.quitPopUp = Hidden("quitPopUp", popUps.gameObject);

		var crossPromotion = Add("CrossPromotion");
		crossPromotion.AddComponent<CrossPromotion>().icon = Add("crossPromotionIcon", crossPromotion);
		Add("AdsInAppManager").AddComponent<AdsInappManager>();
		Add("GlobalGameObject").AddComponent<GlobalGameObject>();

		var ui = Add("UI");
		menu = ui.AddComponent<MainMenuUIManager>();
		var vehicles = ui.AddComponent<SelectVehicleManager>();
		// RunFrame skips disabled behaviours, so this script gets no Start or Update until
		// something sets enabled.
		vehicles.enabled = false;
		// Hidden panels and every child under them stay off the printed screen until the panel is
		// set active.
		menu.MainMenu = Hidden("MainMenu", ui);

		vehicles.SelectVehicle = menu.SelectVehicle = Hidden("SelectVehicle", ui);
		// Range(1, 5) gives 1 to 5, so the children are forklift1 to forklift5, all inactive.
		vehicles.forklifts = Enumerable.Range(1, 5).Select(n => Hidden("forklift" + n, menu.SelectVehicle)).ToArray();
		vehicles.nextArrow = Add("vehicleNextArrow", menu.SelectVehicle);
		vehicles.previousArrow = Add("vehiclePreviousArrow", menu.SelectVehicle);
		vehicles.vehiclePrice = Label("vehiclePrice", menu.SelectVehicle);

		vehicles.selectLevel = menu.SelectLevel = Hidden("SelectLevel", ui);
		menu.levelSprites = Sprites("level", 15);
		menu.levelImage = Picture("levelImage", menu.SelectLevel, menu.levelSprites);
		menu.levelNextArrow = Add("levelNextArrow", menu.SelectLevel);
		menu.levelPreviousArrow = Add("levelPreviousArrow", menu.SelectLevel);
		menu.levelNumber = Label("levelNumber", menu.SelectLevel);
		menu.levelNumber.text = "LEVEL: 1";
		menu.levelTime = Label("levelTime", menu.SelectLevel);
		menu.levelPrice = Label("levelPrice", menu.SelectLevel);

		menu.SelectControl = Hidden("SelectControl", ui);
		menu.controlsSprites = Sprites("controls", 3);
		menu.controlsImage = Picture("controlsImage", menu.SelectControl, menu.controlsSprites);
		menu.controlsNextArrow = Add("controlsNextArrow", menu.SelectControl);
		menu.controlsPreviousArrow = Add("controlsPreviousArrow", menu.SelectControl);

		menu.cashContainer = Hidden("cashContainer", ui);
		menu.playerCash = Label("playerCash", menu.cashContainer);

		var music = Add("MusicManager");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>().songs = new[] { new AudioClip { name = "song1" }, new AudioClip { name = "song2" } };
		Add("Trophy").AddComponent<Rotator>();
		// The first frame runs Start on each enabled behaviour of an active object, so the
		// returned screen already shows what Start set.
		return Step("");
	}

	static GameObject Add (string name, GameObject parent = null) {
		var added = new GameObject(name);
		added.transform.parent = parent?.transform;
		return added;
	}

	static GameObject Hidden (string name, GameObject parent) {
		var hidden = Add(name, parent);
		hidden.SetActive(false);
		return hidden;
	}

	static Text Label (string name, GameObject parent) {
		return Add(name, parent).AddComponent<Text>();
	}

	// Blank placeholders named for what they show
	static Sprite[] Sprites (string name, int count) {
		// Names count from 1, so Sprites("controls", 3) gives controls1 to controls3; Picture
		// needs a count of at least 1.
		return Enumerable.Range(1, count).Select(n => new Sprite { name = name + n }).ToArray();
	}

	static Image Picture (string name, GameObject parent, Sprite[] sprites) {
		var image = Add(name, parent).AddComponent<Image>();
		image.sprite = sprites[0];
		return image;
	}

	// One user action and one frame: returns what was printed, then the screen
	public static string Step (string line) {
		// Prints from handlers and LoadLevel during this step go to the StringWriter and are
		// returned; the console is restored at the end.
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// A KeyCode name presses that key, which stays down until this frame ends; an empty line
		// only runs a frame.
		if (Enum.IsDefined(typeof(KeyCode), line))
			Input.PressKey(Enum.Parse<KeyCode>(line));
		else if (line != "")
			Click(line);
		Application.RunFrame();
		// GameObject.all keeps creation order, so screen lines follow the order Load built them
		// in.
		foreach (var shown in GameObject.all.Where(g => g.activeInHierarchy))
			Console.WriteLine(shown.name + Shows(shown));
		Console.WriteLine();
		Console.SetOut(console);
		return output.ToString();
	}

	// Calls a script's public handler, as a Button's OnClick would
	static void Click (string handler) {
		// Searches scripts in creation order, inactive objects and disabled scripts included; only
		// the first script with a match is called.
		foreach (var script in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>()) {
			// DeclaredOnly skips inherited methods such as GetComponent, and Type.EmptyTypes
			// matches only parameterless handlers.
			var method = script.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			if (method == null)
				continue;
			try {
				method.Invoke(script, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine(handler + " failed: " + e.InnerException.Message);
			}
			return;
		}
		Console.WriteLine("Nothing in the scene is called " + handler);
	}

	// What an object shows: its text, sprite, playing clip or angle
	static string Shows (GameObject shown) {
		var text = shown.GetComponent<Text>();
		var image = shown.GetComponent<Image>();
		var audio = shown.GetComponent<AudioSource>();
		// The first match wins, so an object with a Text shows only its text, and a clip shows
		// only while playing.
		if (text != null)
			return ": " + text.text;
		if (image != null)
			return ": " + image.sprite.name;
		if (audio != null && audio.isPlaying)
			return ": " + audio.clip.name;
		// A Y angle of 0 adds nothing; a turned object prints its angle, such as Trophy: 1.
		return shown.transform.eulerAngles.y != 0 ? ": " + shown.transform.eulerAngles.y : "";
	}
}
