/*
 * Exercises group and cue rows end to end: saving takes the current faders, renaming goes through
 * the keyboard, and deleting, loading and paging act on the slot behind each row. Default names
 * count up as GRUPO n and CUE n. Each test opens a new show and checks both the listed rows and
 * the saved show file. The paging tests reopen the show after 51 saves so the list is rebuilt with
 * the second page. On the crossfade screen, loading a cue appends it to the program instead of to
 * the faders.
 */
using Xunit;

public class GroupAndCueTests
{
	[Fact]
	public void GroupsAreSavedRenamedDeletedAndLoadedThroughTheirRows()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("set Console/Faders/List/0/Slider 10", "Console/Groups SaveConfiguration");
			// Two groups from fader 0, at 10 and then 20, named GRUPO 1 and GRUPO 2.
			console.Run("set Console/Faders/List/0/Slider 20", "Console/Groups SaveConfiguration");
			console.Run("Console/Groups/List/1 RenameButtonClicked", "keyboard Front wash");
			// A rename through the keyboard is saved to the show file at once.
			Assert.Equal("Front wash", console.ShowFile("alpha").savedConfigurationsGroups[1].configurationName);

			console.Run("Console/Groups/List/0 RemoveButtonClicked");
			string groups = console.Run("show Console/Groups/List");
			Assert.DoesNotContain("GRUPO 1", groups);
			Assert.Contains("Name \"Front wash\"", groups);

			console.Run("set Console/Faders/List/0/Slider 0", "Console/Groups/List/0 ShowButtonClicked");
			// The surviving row is the second group, which held 20.
			Assert.Contains("Slider =20", console.Run("show Console/Faders/List/0"));
			console.Run("Console/Groups/List/0 RenameButtonClicked", "keyboard Back light");
			Struct_DataToSave saved = console.ShowFile("alpha");
			Assert.Single(saved.savedConfigurationsGroups);
			// After the delete that group sits in slot 0, which is where the rename lands.
			Assert.Equal("Back light", saved.savedConfigurationsGroups[0].configurationName);
		}
	}

	[Fact]
	public void CancelledRenameRestoresTheNameAndSavesNothing()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("Console/Groups SaveConfiguration", "Console/Groups/List/0 RenameButtonClicked");
			UnityEngine.TouchScreenKeyboard.current.text = "Typed";
			console.Run("wait 0.1");
			// The text is typed first and the cancel comes on a later frame, so the cancel has to
			// undo a name already entered.
			UnityEngine.TouchScreenKeyboard.current.wasCanceled = true;
			console.Run("wait 0.1");
			Assert.Contains("Name \"GRUPO 1\"", console.Run("show Console/Groups/List"));
			Assert.Equal("GRUPO 1", console.ShowFile("alpha").savedConfigurationsGroups[0].configurationName);
		}
	}

	[Fact]
	public void NewGroupKeepsTheHiddenChannelsOfTheLastLoadedGroupAndOverwriteKeepsOthers()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("set Console/Faders/List/0/Slider 10", "set Console/Faders/List/2/Slider 30", "Console/Groups SaveConfiguration");
			console.Run("Console/Groups/List/0 ShowButtonClicked");
			// Narrows the view to channel 2 alone, so fader row 0 becomes channel 2.
			console.Run("Console/Range SnapValues", "set Console/Range/Bottom 2", "set Console/Range/Top 2", "Console/Range CheckNeedsSave");
			console.Run("set Console/Faders/List/0/Slider 20", "Console/Groups SaveConfiguration");
			// The new group takes 20 on channel 2 and keeps the hidden channels 1 and 3, at 10 and
			// 30, from the group loaded last.
			Assert.Equal(new[] { 10, 20, 30 }, console.ShowFile("alpha").savedConfigurationsGroups[1].dataArrayValue[0..3]);

			console.Run("set Console/Faders/List/0/Slider 25", "Managers SaveData 0");
			// Overwriting slot 0 changes only channel 2 and leaves the hidden 10 and 30 in place.
			Assert.Equal(new[] { 10, 25, 30 }, console.ShowFile("alpha").savedConfigurationsGroups[0].dataArrayValue[0..3]);
		}
	}

	[Fact]
	public void GroupsAreListedInPagesOfFifty()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			for (int i = 0; i < 51; i++)
				console.Run("Console/Groups SaveConfiguration");
			// Leaving and reopening the show rebuilds the list with its pages.
			console.Run("Console CheckBackAccepted", "Modal OkButtonPressed", "Shows/List/0 OnClick");

			Assert.Equal(50, console.Find("Console/Groups/List").transform.childCount);
			string pages = console.Run("show Console/Groups/Pages");
			Assert.Contains("Text \"1\"", pages);
			Assert.Contains("Text \"51\"", pages);

			// More saved than listed: a delete renumbers only the listed rows, and a new group
			// keeps its own slot.
			Assert.Equal("", console.Run("Console/Groups/List/0 RemoveButtonClicked"));
			console.Run("set Console/Faders/List/0/Slider 123", "Console/Groups SaveConfiguration", "set Console/Faders/List/0/Slider 0");
			console.Run("Console/Groups/List/49 ShowButtonClicked");
			// The new group is listed at row 49, right after the 49 rows left on page one.
			Assert.Contains("Slider =123", console.Run("show Console/Faders/List/0"));

			console.Run("Console/Groups/Pages/List/1 OnClick");
			Assert.Equal(1, console.Find("Console/Groups/List").transform.childCount);
			Assert.Contains("Name \"GRUPO 51\"", console.Run("show Console/Groups/List"));
			Assert.Equal("", console.Run("Console/Groups/List/0 RemoveButtonClicked"));
			Assert.Equal(0, console.Find("Console/Groups/List").transform.childCount);
			// 51 saved, less the first group, plus the new one, less GRUPO 51, gives 50.
			Assert.Equal(50, console.ShowFile("alpha").savedConfigurationsGroups.Count);
		}
	}

	[Fact]
	public void CuesOnEitherPageAreRemovedSavedAndAppendedByTheirSlot()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			for (int i = 0; i < 51; i++)
				console.Run("Console/Cues SaveConfiguration");
			console.Run("Console CheckBackAccepted", "Modal OkButtonPressed", "Shows/List/0 OnClick");
			// An empty output means the delete printed nothing.
			Assert.Equal("", console.Run("Console/Cues/List/0 RemoveButtonClicked"));
			console.Run("set Console/Faders/List/0/Slider 45", "Console/Cues SaveConfiguration", "set Console/Faders/List/0/Slider 0");
			console.Run("Console/Cues/List/49 ShowButtonClicked");
			Assert.Contains("Slider =45", console.Run("show Console/Faders/List/0"));

			console.Run("Managers SetCurrentScreen crossfade", "Console/Crossfade SetActive true");
			console.Run("Console/Cues/Pages/List/1 OnClick", "Console/Cues ShowCUESAddToCrossfadeIcon");
			// On page two, CUE 51 is added by its own row and then again by load-all, so the
			// program lists it twice.
			console.Run("Console/Cues/List/0 AddToCrossfaderButtonClicked", "Console/Cues ConfigLoadAllCuesInCrosfaderButtonClicked");
			Assert.Equal(2, console.Find("Console/Crossfade/Program").transform.childCount);
			Assert.Matches("CUE 51\"[\\s\\S]*CUE 51\"", console.Run("show Console/Crossfade/Program"));

			console.Run("Managers SetCurrentScreen directChannelManipulation");
			// Deletes are done back on the direct screen, and 51 − 1 + 1 − 1 leaves 50 cues.
			Assert.Equal("", console.Run("Console/Cues/List/0 RemoveButtonClicked"));
			Assert.Equal(0, console.Find("Console/Cues/List").transform.childCount);
			Assert.Equal(50, console.ShowFile("alpha").savedConfigurationsCues.Count);
		}
	}

	[Fact]
	public void CuesAreSavedOverwrittenLoadedAndAppendedToTheProgram()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("set Console/Faders/List/0/Slider 50", "Console/Cues SaveConfiguration", "Console/Cues SaveConfiguration");
			// Slot 1 is the second cue, overwritten from 50 to 60 while keeping the name CUE 2.
			console.Run("set Console/Faders/List/0/Slider 60", "Managers SaveCUEData 1");
			Assert.Contains("Name \"CUE 2\"", console.Run("show Console/Cues/List"));
			Assert.Equal(60, console.ShowFile("alpha").savedConfigurationsCues[1].dataArrayValue[0]);

			console.Run("Console/Cues/List/0 ShowButtonClicked");
			Assert.Contains("Slider =50", console.Run("show Console/Faders/List/0"));

			console.Run("Managers SetCurrentScreen crossfade", "Console/Crossfade SetActive true");
			// On the crossfade screen, a cue row's show button adds CUE 2 to the program as its
			// first row.
			console.Run("Console/Cues/List/1 ShowButtonClicked");
			Assert.Equal(1, console.Find("Console/Crossfade/Program").transform.childCount);
			console.Run("Console/Cues ConfigLoadAllCuesInCrosfaderButtonClicked");
			string program = console.Run("show Console/Crossfade/Program");
			Assert.Equal(3, console.Find("Console/Crossfade/Program").transform.childCount);
			// Load-all appends CUE 1 and CUE 2 after the CUE 2 already there, giving three rows.
			Assert.Matches("CUE 2\"[\\s\\S]*CUE 1\"[\\s\\S]*CUE 2\"", program);
		}
	}
}
