/*
 * Drives the app through Host.Start and Host.Act, as a console session would, and checks the lines
 * Engine.log records. Play restarts the app on a device and returns the live log, so later Act
 * calls keep adding to that list, and a test clears it to see only what follows. UpTo cuts out the
 * lines that lead to the last occurrence of a given line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job driven as the start drives it: the example's scenes and actions, read off the engine's log.</summary>
public class JobTests
{
	/// <summary>
	/// With no arguments, Start falls back to a 1080x1920 phone at 440 dpi with the model "phone".
	/// </summary>
	static readonly string[] Phone = { };
	static readonly string[] Tablet = { "1536", "2048", "264", "Nexus 9" };
	/// <summary>
	/// Goes from the menu to the gaze scene, with 1.5 s (30 frames) after each tap so the next
	/// scene has loaded before the following tap.
	/// </summary>
	static readonly string[] ToGaze = { "VRButton.onClick", "wait 1.5", "InstructionsContinueButton.onClick", "wait 1.5", "InstructionsTwoContinueButton.onClick", "wait 1.5" };

	/// <summary>Starts the app on the device, acts, and returns what the actions logged.</summary>
	static List<string> Play(string[] device, params string[] actions)
	{
		Host.Start(device);
		// Begin has already logged the menu's load and start-up, so clearing here leaves only what
		// the actions cause.
		Engine.log.Clear();
		foreach (string action in actions) Host.Act(action);
		// An error line means a tap had no receiver or a script threw, so no test can pass with
		// one.
		Assert.DoesNotContain(Engine.log, line => line.StartsWith("error"));
		// This is the engine's own list: the next Start clears it, and each Act adds to it.
		return Engine.log;
	}

	/// <summary>The count lines that end with the last one logged as line.</summary>
	static IEnumerable<string> UpTo(List<string> log, string line, int count)
	{
		// LastIndexOf + 1 keeps everything through the last match, and TakeLast keeps the final
		// count lines; a line that never appears gives Take(0), an empty sequence.
		return log.Take(log.LastIndexOf(line) + 1).TakeLast(count);
	}

	/// <summary>
	/// The diagonals, in pixels over dpi, come to about 5.0, 6.9 and 7.0, so only the last row
	/// hides the other layout. Start is called directly, so the log still holds the menu's load and
	/// start-up.
	/// </summary>
	[Theory]
	[InlineData("1080", "1920", "440", "iPadLayout")]
	[InlineData("4140", "5520", "1000", "iPadLayout")]
	[InlineData("4200", "5600", "1000", "normalLayout")]
	public void MenuStartsInPortraitWithOneLayoutAndItsOverlaysHidden(string width, string height, string dpi, string dropped)
	{
		Host.Start(width, height, dpi);
		Assert.Equal(new[] { "load menu-scene", "orientation Portrait", "hide " + dropped, "hide ShareMenuButton",
			"hide MenuPanel", "hide ExperiencePopupGroup", "hide ExperiencePopupGroupiPad" }, Engine.log);
	}

	[Fact]
	public void MenuButtonOpensThePanelAndCloseMenuShutsIt()
	{
		Assert.Equal(new[] { "hide MenuButton", "show MenuPanel", "show MenuButton", "hide MenuPanel" },
			Play(Phone, "MenuButton.onClick", "MenuCloseButton.closeMenu"));
	}

	[Fact]
	public void EachLinkButtonOpensItsAddress()
	{
		var links = new Dictionary<string, string> {
			{ "GetHeadsetButton", "https://mergevr.com/goggles-checkout/?apply_coupon=goosebumpsvr" },
			{ "OfficialSiteButton", "http://official-site.example" },
			{ "SupportLinkButton", "mailto:app_support@studio.example" },
			{ "BlurayMenuButton", "http://short-link.example/bluray" },
			{ "DigitalHDMainButton", "http://short-link.example/digitalhd" },
			{ "TheWalkButton", "https://play.google.com/store/apps/details?id=com.thewalk.vr&hl=en" },
			{ "SurviveButton", "https://www.youtube.com/watch?v=gzIZVbDRtio&feature=youtu.be" },
			{ "GoosebumpsVRButton", "https://play.google.com/store/apps/details?id=com.renrizo.goosebumps&hl=en" } };
		// Keys and Values of one dictionary enumerate in matching order, so each expected open
		// line pairs with its tap.
		Assert.Equal(links.Values.Select(url => "open " + url), Play(Phone, links.Keys.Select(button => button + ".onClick").ToArray()));
	}

	static readonly string[] MainScreen = { "TheWalkButton", "MoreGoosebumpsButton", "OwnBackgroundBar", "360ButtonPanel", "TrailerPanel", "HeadsetPanel" };

	[Fact]
	public void PhonePopupHidesTheMainScreenAndItsCloseButtonRestoresIt()
	{
		List<string> log = Play(Phone, "MoreGoosebumpsButton.onClick");
		Assert.Equal(new[] { "show ExperiencePopupGroup" }.Concat(MainScreen.Select(o => "hide " + o)).Append("hide VRButtonPanel"), log);
		// Clearing the live log and acting again shows only what the close tap did.
		log.Clear();
		Host.Act("ExperienceCloseButton.onClick");
		Assert.Equal(new[] { "hide ExperiencePopupGroup" }.Concat(MainScreen.Select(o => "show " + o)).Append("show VRButtonPanel"), log);
	}

	/// <summary>
	/// Where a row expects the close button hidden, the later tap on it finds no active object. Act
	/// then only writes a skip line to the console, so the tablet group stays shown.
	/// </summary>
	[Theory]
	[InlineData("Nexus 9", true)]
	[InlineData("iPad6,7", false)]
	public void TabletPopupKeepsTheVRPanelAndItsCloseButtonOnlyOnAnIPad(string model, bool closeHidden)
	{
		List<string> log = Play(new[] { "1536", "2048", "264", model }, "MoreGoosebumpsButton.onClick", "ExperienceCloseButtoniPad.onClick");
		Assert.Equal(closeHidden, log.Contains("hide ExperienceCloseButtoniPad"));
		Assert.Equal(closeHidden, !log.Contains("hide ExperiencePopupGroupiPad"));
		Assert.Equal("show ExperiencePopupGroupiPad", log[0]);
		Assert.DoesNotContain("hide VRButtonPanel", log);
	}

	[Fact]
	public void BackKeyClosesTheMenuPanelThenEitherPopupThenQuits()
	{
		List<string> log = Play(Phone, "MenuButton.onClick", "MoreGoosebumpsButton.onClick", "Escape");
		// With both open, the first Escape closes the menu panel and leaves the popup.
		Assert.Equal(new[] { "hide MenuPanel", "show MenuButton" }, log.Skip(log.Count - 2));
		log.Clear();
		Host.Act("Escape");
		Assert.Equal(new[] { "hide ExperiencePopupGroup", "show TheWalkButton", "show MoreGoosebumpsButton", "show OwnBackgroundBar",
			"show 360ButtonPanel", "show VRButtonPanel", "show TrailerPanel", "show HeadsetPanel" }, log);
		log.Clear();
		Host.Act("Escape");
		Assert.Equal(new[] { "quit" }, log);
		// Start calls Begin, which clears quit, so the app runs again after the quit above.
		log = Play(Tablet, "MoreGoosebumpsButton.onClick");
		log.Clear();
		Host.Act("Escape");
		// On this tablet the popup closes without showing VRButtonPanel, since it never hid it.
		Assert.Equal(new[] { "hide ExperiencePopupGroupiPad" }.Concat(MainScreen.Select(o => "show " + o)), log);
	}

	[Theory]
	[InlineData(new string[0], "LandscapeLeft")]
	[InlineData(new[] { "1536", "2048", "264", "Nexus 9" }, "PortraitUpsideDown")]
	[InlineData(new[] { "1536", "2048", "264", "SGP611" }, "LandscapeLeft")]
	public void VideoSceneLoadsAfterTheFadeAndTurnsTheScreenByDevice(string[] device, string orientation)
	{
		// The tap's frame and 18 more don't load the scene, but it loads within 10 more frames.
		// The whole log is compared, so nothing may be logged before the load.
		Assert.DoesNotContain("load 360-scene", Play(device, "360Button.onClick", "wait 0.9"));
		Host.Act("wait 0.5");
		Assert.Equal(new[] { "load 360-scene", "play VideoSurface", "orientation " + orientation }, Engine.log);
	}

	/// <summary>
	/// The ways out are the back key, the headset back button, BackButton's onBackClick, or a 30 s
	/// wait (600 frames of 50 ms) that lets the clip end. In the trailer scene the headset
	/// component sits on Main Camera.
	/// </summary>
	[Theory]
	[InlineData("360Button.onClick", "Escape", "VideoSurface", "CardboardMain")]
	[InlineData("360Button.onClick", "CardboardMain.PressBackButton", "VideoSurface", "CardboardMain")]
	[InlineData("360Button.onClick", "BackButton.onBackClick", "VideoSurface", "CardboardMain")]
	[InlineData("360Button.onClick", "wait 30", "VideoSurface", "CardboardMain")]
	[InlineData("TrailerButton.trailerClicked", "Escape", "TrailerPlane", "Main Camera")]
	[InlineData("TrailerButton.trailerClicked", "Main Camera.PressBackButton", "TrailerPlane", "Main Camera")]
	[InlineData("TrailerButton.trailerClicked", "wait 30", "TrailerPlane", "Main Camera")]
	public void EachWayOutOfAVideoStopsItAndFadesBackToThePortraitMenu(string enter, string leave, string video, string headset)
	{
		List<string> log = Play(Phone, enter, "wait 1.5", leave, "wait 1.5");
		// Only the last four lines up to the menu's load are compared, whatever else the exit
		// logged.
		Assert.Equal(new[] { "stop " + video, "back button " + headset + " Off", "orientation Portrait", "load menu-scene" }, UpTo(log, "load menu-scene", 4));
	}

	[Fact]
	public void TrailerLoadsInLandscapeAfterTheFade()
	{
		// Landscape is set while the menu is still loaded; the new scene then turns to
		// LandscapeLeft.
		Assert.Equal(new[] { "orientation Landscape", "load trailer-scene", "play TrailerPlane", "orientation LandscapeLeft", "hide PlayButton" },
			Play(Phone, "TrailerButton.trailerClicked", "wait 1.5"));
	}

	[Theory]
	[InlineData(new string[0], "Portrait")]
	[InlineData(new[] { "1536", "2048", "264", "Nexus 9" }, "PortraitUpsideDown")]
	public void InstructionsLeadOnToTheGazeSceneAndBackToTheMenu(string[] device, string menuOrientation)
	{
		Assert.Equal(new[] { "load instructions-scene", "load instructions-two-scene", "load vr-continue-scene" },
			Play(device, ToGaze).Where(line => line.StartsWith("load")));
		// Escape on the second instructions scene goes back to the first, whose headset back
		// button then returns to the menu.
		List<string> log = Play(device, "VRButton.onClick", "wait 1.5", "InstructionsContinueButton.onClick", "wait 1.5",
			"Escape", "wait 1.5", "Main Camera.PressBackButton", "wait 1.5");
		Assert.Equal(new[] { "load instructions-scene", "load instructions-two-scene", "load instructions-scene", "load menu-scene" },
			log.Where(line => line.StartsWith("load")));
		Assert.Equal(new[] { "orientation " + menuOrientation, "back button Main Camera Off", "load menu-scene" }, UpTo(log, "load menu-scene", 3));
	}

	[Fact]
	public void GazeCountsDownResetsOnLeavingAndStartsTheVRScene()
	{
		List<string> log = Play(Phone, ToGaze);
		log.Clear();
		foreach (string action in new[] { "StartText.onPointerEnter", "wait 1.5", "StartText.onPointerExit", "StartText.onPointerEnter", "wait 3.9" })
			Host.Act(action);
		// Leaving resets the text to "Continue", and a new gaze counts again from 3.
		Assert.Equal(new[] { "text StartText 3", "text StartText 2", "text StartText Continue", "text StartText 3", "text StartText 2", "text StartText 1" }, log);
		// Six more frames take the second gaze past its count, so the vr-scene load becomes the
		// seventh line.
		Host.Act("wait 0.3");
		Assert.Equal("load vr-scene", log[6]);
		log = Play(Phone, ToGaze.Append("CardboardMain.PressBackButton").Append("wait 1.5").ToArray());
		Assert.Equal(new[] { "load vr-continue-scene", "orientation Portrait", "load menu-scene" }, UpTo(log, "load menu-scene", 3));
	}

	[Fact]
	public void TrailerControlsPauseSeekWithinTheVideoAndToggleThePanel()
	{
		List<string> log = Play(Phone, "TrailerButton.trailerClicked", "wait 1.5");
		log.Clear();
		foreach (string action in new[] { "PauseButton.onClick", "RewindButton.onClick", "FastForwardButton.onClick", "FastForwardButton.onClick",
			"FastForwardButton.onClick", "FastForwardButton.onClick", "RewindButton.onClick", "PlayButton.onClick", "wait 1.5", "TrailerButton.onClick", "TrailerButton.onClick" })
			Host.Act(action);
		// The first rewind seeks to 0, and each fast-forward adds 10000 ms up to the clip's 30000.
		// The first "hide ControlPanel" comes during the wait, before either TrailerButton tap,
		// and the two taps then show and hide the panel.
		Assert.Equal(new[] { "pause TrailerPlane", "hide PauseButton", "show PlayButton", "seek TrailerPlane 0", "seek TrailerPlane 10000",
			"seek TrailerPlane 20000", "seek TrailerPlane 30000", "seek TrailerPlane 30000", "seek TrailerPlane 20000",
			"play TrailerPlane", "show PauseButton", "hide PlayButton", "hide ControlPanel", "show ControlPanel", "hide ControlPanel" }, log);
	}

	[Fact]
	public void ShareStartsATextSendIntentWithSubjectAndText()
	{
		// The expected line is the activity's chain of recorded calls, with the intent and its own
		// chained calls printed as startActivity's argument.
		Assert.Equal(new[] { "java com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.setAction(android.content.Intent.ACTION_SEND)"
			+ ".setType(text/plain).putExtra(android.content.Intent.EXTRA_SUBJECT, ).putExtra(android.content.Intent.EXTRA_TEXT, ))" }, Play(Phone, "MenuButton.shareText"));
	}
}
