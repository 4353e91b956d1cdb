/*
 * Runs the app from the console. Main sends the engine's log to the console, and Start sets the
 * screen and device before Engine.Begin loads the menu. Each input line then goes through Act
 * until the app quits or input ends. Act turns a line into frames to wait, a one-frame key press
 * or a message to a named object, and the engine calls Build when a scene load comes due.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Unity's part, and no more: it builds each scene's objects with their scripts, runs frames, and
/// turns each line of input into a tap or gaze event ("Object.method"), the back key ("Escape") or
/// time passing ("wait S"), each followed by a frame.
/// Arguments: screen width, height, dpi and device model; without them a 1080x1920 phone at 440 dpi.
/// </summary>
public static class Host
{
	/// <summary>
	/// Milliseconds. At 50 ms of play per frame the clip ends after 600 frames, which a "wait 30"
	/// line covers.
	/// </summary>
	public const int videoLength = 30000;

	public static void Main(string[] args)
	{
		Engine.onLog = Console.WriteLine;
		Start(args);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Act(line);
	}

	public static void Start(params string[] args)
	{
		// Arguments are positional, so a model can only be given after all three numbers, and a
		// non-numeric number makes Parse throw.
		Screen.width = args.Length > 0 ? int.Parse(args[0]) : 1080;
		Screen.height = args.Length > 1 ? int.Parse(args[1]) : 1920;
		Screen.dpi = args.Length > 2 ? float.Parse(args[2], CultureInfo.InvariantCulture) : 440;
		SystemInfo.deviceModel = args.Length > 3 ? args[3] : "phone";
		Engine.Begin(Build, "menu-scene");
	}

	public static void Act(string line)
	{
		line = line.Trim();
		float seconds;
		if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			// Waits run in whole frames only: 1.5 s runs 30 frames, 0.9 s runs 18 and 0.02 s runs
			// none.
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
			return;
		}
		if (line == "Escape")
		{
			// The frame below clears the key at its end, so scripts see it down in that frame
			// only.
			Input.keyDown = KeyCode.Escape;
		}
		else
		{
			// The line splits at the last dot, so "Main Camera.PressBackButton" finds "Main
			// Camera", and a line with no name before its dot is skipped.
			int dot = line.LastIndexOf('.');
			GameObject target = dot > 0 ? GameObject.Find(line.Substring(0, dot)) : null;
			if (target == null)
			{
				Console.WriteLine("skipped, not an action or no active object of that name: " + line);
				return;
			}
			target.SendMessage(line.Substring(dot + 1));
		}
		// A scene load that the action asks for only happens at the start of the next frame.
		Engine.Frame();
	}

	/// <summary>Makes the objects of the scene that the scripts find, read or get taps on.</summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
		case "menu-scene":
			Make("Main Camera", typeof(DeviceCheckScript), typeof(FadingScript), typeof(BackScript));
			foreach (string name in new[] { "MenuPanel", "ExperiencePopupGroup", "360ButtonPanel", "VRButtonPanel", "TrailerPanel", "HeadsetPanel", "OwnBackgroundBar", "normalLayout", "iPadLayout" })
				Make(name);
			foreach (string name in new[] { "360Button", "360ButtoniPad", "VRButton", "GetHeadsetButton", "GetHeadsetButtoniPad", "MenuButton", "MenuCloseButton",
				"OfficialSiteButton", "SupportLinkButton", "BlurayMainButton", "BlurayMenuButton", "BlurayMainButtoniPad", "DigitalHDMainButton", "DigitalHDMenuButton",
				"DigitalHDMainButtoniPad", "MoreGoosebumpsButton", "TheWalkButton", "SurviveButton", "GoosebumpsVRButton", "ExperienceCloseButton",
				"ExperienceCloseButtoniPad", "ExperiencePopupGroupiPad", "TrailerButton" })
				Make(name, typeof(ClickScript));
			// RectTransform gives this button a transform; an object without a Transform component
			// returns null from its transform property.
			Make("ShareMenuButton", typeof(ClickScript), typeof(RectTransform));
			break;
		case "360-scene":
		case "vr-scene":
			Make("CardboardMain", typeof(Cardboard));
			// The duration is set inside the loading frame before its Start calls, so the player
			// starts with its length known.
			Make("VideoSurface", typeof(MediaPlayerCtrl)).GetComponent<MediaPlayerCtrl>().duration = videoLength;
			Make("Main Camera", typeof(FadingScript));
			Make("BackButton", typeof(GameBackScript), typeof(DeviceCheckScript));
			break;
		case "instructions-scene":
		case "instructions-two-scene":
			Make("Main Camera", typeof(DeviceCheckScript), typeof(Cardboard), typeof(FadingScript), typeof(InstructionsScript));
			Make(scene == "instructions-scene" ? "InstructionsContinueButton" : "InstructionsTwoContinueButton", typeof(ClickScript));
			break;
		case "vr-continue-scene":
			Make("CardboardMain", typeof(Cardboard));
			Make("StartText", typeof(TextMesh), typeof(StartScript), typeof(FadingScript));
			break;
		case "trailer-scene":
			Make("Main Camera", typeof(Cardboard));
			Make("TrailerPlane", typeof(MediaPlayerCtrl), typeof(TrailerVideoEnd), typeof(FadingScript)).GetComponent<MediaPlayerCtrl>().duration = videoLength;
			Make("ControlPanel");
			foreach (string name in new[] { "PauseButton", "PlayButton", "RewindButton", "FastForwardButton", "TrailerButton" })
				Make(name, typeof(VideoControlsScript));
			break;
		}
	}

	static GameObject Make(string name, params Type[] scripts)
	{
		// The constructor puts the object in the loaded scene, and each added component waits in
		// the engine's fresh list until its Start is called.
		GameObject made = new GameObject(name);
		foreach (Type script in scripts) made.AddComponent(script);
		return made;
	}
}
