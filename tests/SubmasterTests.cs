/*
 * Tests submasters, which take a saved group and mix its channel levels into the faders while the
 * submaster screen is active. A shared helper builds the starting state each test needs. The tests
 * then cover mixing, the configuration popup and the icons that follow it, and the flash button
 * curves. Submaster slider values are fractions that scale the group's stored levels: 0.5 of 200
 * gives 100.
 */
using Xunit;

public class SubmasterTests
{
	/// <summary>
	/// A group with channel 1 at 200 on submaster 1, on the submaster screen.
	/// </summary>
	static void GroupOnFirstSubmaster(ConsoleSession console)
	{
		console.NewShow("alpha");
		// Fader 0 is reset to 0 after saving, so any later level on it must come from the
		// submaster.
		console.Run("set Console/Faders/List/0/Slider 200", "Console/Groups SaveConfiguration", "set Console/Faders/List/0/Slider 0");
		console.Run("Managers SetCurrentScreen submaster", "Console/Submasters SetActive true");
		// Picking the group puts the submasters into a "Choose" state. SetCUEToSelectedMaster 0
		// assigns the group to the first submaster and ends that state.
		console.Run("Console/Groups/List/0 ShowButtonClicked");
		Assert.Contains("Choose", console.Run("show Console/Submasters"));
		console.Run("Console/Submasters SetCUEToSelectedMaster 0");
	}

	[Fact]
	public void SubmasterMixesItsGroupIntoTheFadersWhileShown()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			GroupOnFirstSubmaster(console);
			Assert.DoesNotContain("Choose", console.Run("show Console/Submasters"));
			console.Run("set Console/Submasters/Submaster1/Slider 0.5");
			Assert.Contains("Slider =100", console.Run("show Console/Faders/List/0"));

			// A submaster that adds, with its slider at 0, adds nothing.
			console.Run("Console/Submasters ShowSliderPopUpConfiguration 0", "set Console/Submasters/Config/Mix/Add true", "Console/Submasters/Config SaveAndClose");
			console.Run("set Console/Submasters/Submaster1/Slider 0");
			Assert.Contains("Slider =0", console.Run("show Console/Faders/List/1"));

			// Once the screen is inactive, the submaster stops writing the faders, so a manual 30
			// still holds after a short wait.
			console.Run("Console/Submasters SetActive false", "set Console/Faders/List/0/Slider 30", "wait 0.1");
			Assert.Contains("Slider =30", console.Run("show Console/Faders/List/0"));
		}
	}

	[Fact]
	public void PopupSetsTheModesAndTheIconsFollow()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			GroupOnFirstSubmaster(console);
			console.Run("Console/Submasters ShowSliderPopUpConfiguration 0");
			string popup = console.Run("show Console/Submasters/Config");
			Assert.Contains("Name \"GRUPO 1\"", popup);
			// A freshly assigned submaster starts with Max mixing and the KeepOn button mode.
			Assert.Contains("Max on", popup);
			Assert.Contains("KeepOn on", popup);

			console.Run("set Console/Submasters/Config/Mix/Minus true", "set Console/Submasters/Config/Button/MultiHit true", "Console/Submasters/Config SaveAndClose");
			string submaster = console.Run("show Console/Submasters/Submaster1");
			// The row then lists only its slider and the icons for the chosen modes, and
			// SaveAndClose hides the popup.
			Assert.Equal("Submaster1\n  Slider =0\n  Minus\n  MultiHit\n", submaster);
			Assert.Equal("Console/Submasters/Config is hidden\n", console.Run("show Console/Submasters/Config"));

			// Reopening the popup shows the saved modes, with Max now switched off.
			console.Run("Console/Submasters ShowSliderPopUpConfiguration 0");
			popup = console.Run("show Console/Submasters/Config");
			Assert.Contains("Max off", popup);
			Assert.Contains("Minus on", popup);
			Assert.Contains("MultiHit on", popup);
		}
	}

	[Fact]
	public void FlashButtonsDriveTheSliderThroughTheCurves()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			GroupOnFirstSubmaster(console);
			// In the default mode, holding the button drives fader 0 to the full 200 whatever the
			// slider says. Releasing restores slider 0.25 and fader 50 (0.25 × 200).
			console.Run("set Console/Submasters/Submaster1/Slider 0.25", "Console/Submasters ButtonDown 0");
			Assert.Contains("Slider =200", console.Run("show Console/Faders/List/0"));
			console.Run("Console/Submasters ButtonUp 0");
			Assert.Contains("Slider =0.25", console.Run("show Console/Submasters/Submaster1/Slider"));
			Assert.Contains("Slider =50", console.Run("show Console/Faders/List/0"));

			console.Run("Console/Submasters ShowSliderPopUpConfiguration 0", "set Console/Submasters/Config/Button/SingleHit true", "Console/Submasters/Config SaveAndClose");
			// SingleHit starts a timed curve. At 0.45 s the slider is partway down from 0.8, and
			// after another second both the slider and fader 0 are back at 0.
			console.Run("set Console/Submasters/Submaster1/Slider 0.8", "Console/Submasters ButtonDown 0", "Console/Submasters ButtonUp 0", "wait 0.45");
			Assert.InRange(console.Find("Console/Submasters/Submaster1/Slider").GetComponent<UnityEngine.UI.Slider>().value, 0.2f, 0.6f);
			console.Run("wait 1");
			Assert.Contains("Slider =0\n", console.Run("show Console/Submasters/Submaster1/Slider"));
			Assert.Contains("Slider =0\n", console.Run("show Console/Faders/List/0"));
		}
	}
}
