/*
 * Runs the show lifecycle end to end through a ConsoleSession, which takes text commands and
 * returns what "show" prints for a scene path. Each test opens its own session in a using block,
 * so the session's data folder and scene are disposed afterwards. The tests cover creating,
 * listing, loading and deleting shows, and rejecting empty or duplicate names. They also check
 * that every change is written to both the main file and the security copy, that a damaged file is
 * recovered, and how the confirmation modal behaves. Restart shows that state survives only
 * through the files in DataFolder.
 */
using System.IO;
using Xunit;

public class ShowsTests
{
	[Fact]
	public void ShowListNewLoadDeleteAndBackWithConfirmation()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// A new show opens straight into the console. After Restart, the show list appears
			// instead, and the console stays hidden until a show is picked.
			Assert.Contains("Console", console.Run("show"));
			console.Restart();

			string screen = console.Run("show");
			Assert.Contains("Name \"alpha\"", screen);
			Assert.DoesNotContain("Console", screen);

			console.Run("Shows/List/0 OnClick");
			Assert.Contains("Faders", console.Run("show Console"));

			// Cancelling the back confirmation keeps the console open and Shows hidden. Only Ok
			// returns to the list and hides the console.
			console.Run("Console CheckBackAccepted", "Modal CancelButtonPressed");
			Assert.Equal("Shows is hidden\n", console.Run("show Shows"));
			console.Run("Console CheckBackAccepted", "Modal OkButtonPressed");
			Assert.Contains("Name \"alpha\"", console.Run("show Shows"));
			Assert.Equal("Console is hidden\n", console.Run("show Console"));

			// Deleting from the list must also remove the .foca file from DataFolder, not just the
			// list entry.
			console.Run("Shows/List/0 OnDelete");
			Assert.DoesNotContain("alpha", console.Run("show Shows"));
			Assert.False(File.Exists(Path.Combine(console.DataFolder, "alpha.foca")));
		}
	}

	[Fact]
	public void NewShowWithEmptyOrExistingNameDoesNothing()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// One saved group gives alpha content that a later NewShow with the same name must
			// leave untouched.
			console.Run("set Console/Faders/List/0/Slider 9", "Console/Groups SaveConfiguration");
			console.Run("Console CheckBackAccepted", "Modal OkButtonPressed");

			// An empty name is ignored, so the console never opens.
			console.NewShow("");
			Assert.Equal("Console is hidden\n", console.Run("show Console"));
			// Entering an existing name and pressing Ok keeps the Shows screen with its NewName
			// field, and alpha still has its single saved group.
			console.Run("set Shows/NewName/Name alpha", "Shows OkButton");
			Assert.Equal("Console is hidden\n", console.Run("show Console"));
			Assert.Contains("NewName", console.Run("show Shows"));
			Assert.Single(console.ShowFile("alpha").savedConfigurationsGroups);
		}
	}

	[Fact]
	public void EveryChangeIsWrittenToTheShowAndItsSecurityCopy()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// Each run saves a different part of the show: groups, cues, crossfade and range.
			console.Run("set Console/Faders/List/0/Slider 40", "Console/Groups SaveConfiguration", "Console/Cues SaveConfiguration");
			console.Run("Console/Groups/List/0 RenameButtonClicked", "keyboard Wash");
			console.Run("Console/Cues ConfigLoadInCrosfaderButtonClicked 0", "Console/Crossfade SaveConfiguration");
			// Top is set after SnapValues, and CheckNeedsSave stores it. After reload the fader
			// list has 300 children, so the saved range sets the fader count.
			console.Run("Console/Range SnapValues", "set Console/Range/Top 300", "Console/Range CheckNeedsSave");

			// Byte equality shows that the main file and the security copy are both written after
			// each change.
			byte[] main = File.ReadAllBytes(Path.Combine(console.DataFolder, "alpha.foca"));
			Assert.Equal(main, File.ReadAllBytes(Path.Combine(console.DataFolder, "security", "alpha.foca")));
			Struct_DataToSave saved = console.ShowFile("alpha");
			Assert.Equal("Wash", saved.savedConfigurationsGroups[0].configurationName);
			// Cue 0 stores fader 0's value of 40, which was set before the cue was saved.
			Assert.Equal(40, saved.savedConfigurationsCues[0].dataArrayValue[0]);

			console.Restart();
			console.Run("Shows/List/0 OnClick");
			// Crossfade and Range are activated before being shown, because show reports an
			// inactive object only as hidden.
			string loaded = console.Run("show Console/Groups/List", "show Console/Cues/List", "Console/Crossfade SetActive true", "show Console/Crossfade/Programs", "Console/Range SetActive true", "show Console/Range");
			Assert.Contains("Name \"Wash\"", loaded);
			Assert.Contains("Name \"CUE 1\"", loaded);
			Assert.Contains("Name \"CROSSFADE 1\"", loaded);
			Assert.Contains("Top [300]", loaded);
			Assert.Equal(300, console.Find("Console/Faders/List").transform.childCount);
		}
	}

	[Fact]
	public void DamagedShowLoadsFromTheSecurityCopy()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("set Console/Faders/List/2/Slider 77", "Console/Groups SaveConfiguration");
			// Overwriting the main file with text makes it unreadable, which leaves the security
			// copy, with fader 2 at 77, as the only source.
			File.WriteAllText(Path.Combine(console.DataFolder, "alpha.foca"), "damaged");
			console.Restart();

			console.Run("Shows/List/0 OnClick");
			Assert.Contains("Name \"GRUPO 1\"", console.Run("show Console/Groups"));
			Assert.Contains("Slider =77", console.Run("show Console/Faders/List/2"));

			// With no security copy either, the show is not opened.
			console.Run("Console CheckBackAccepted", "Modal OkButtonPressed");
			File.WriteAllText(Path.Combine(console.DataFolder, "alpha.foca"), "damaged");
			File.Delete(Path.Combine(console.DataFolder, "security", "alpha.foca"));
			// Both copies are now unusable, so clicking the show must leave the console closed.
			console.Run("Shows/List/0 OnClick");
			Assert.Equal("Console is hidden\n", console.Run("show Console"));
		}
	}

	[Fact]
	public void ModalShowsOkOrOkCancelAndRunsTheChosenCallback()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// Going back asks for confirmation, so the modal uses the OkCancel pair and not the
			// lone Ok button.
			console.Run("Console CheckBackAccepted");
			string modal = console.Run("show Modal");
			Assert.Contains("OkCancel", modal);
			Assert.DoesNotContain("  Ok\n", modal);

			// Accepting a file in the browser completes an export, and its notice uses the single
			// Ok layout.
			console.Run("Console/Export ShowFileBrowser", "FileBrowser/Frame/Files AcceptFileSelection");
			modal = console.Run("show Modal");
			Assert.Contains("\"Exportacion completa\"", modal);
			Assert.Contains("  Ok\n", modal);
			Assert.DoesNotContain("OkCancel", modal);
			// Ok hides the modal and leaves the console showing underneath.
			console.Run("Modal OkButtonPressed");
			Assert.Equal("Modal is hidden\n", console.Run("show Modal"));
			Assert.Contains("Faders", console.Run("show Console"));
		}
	}
}
