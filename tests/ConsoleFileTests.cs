/*
 * Checks file import and export through the shared file browser. Groups and cues exported from one
 * show are imported into another, a file the importer rejects leaves the groups unchanged, and the
 * browser lays files out in a grid of five a row, marks one selection and clears itself on exit.
 * SelectFile finds a file by the label on its FileObject and taps it. Saved data is checked by
 * reading the show file back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ConsoleFileTests
{
	/// <summary>
	/// Taps the file of that name in the open file browser.
	/// </summary>
	static void SelectFile(ConsoleSession console, string fileName)
	{
		Transform files = console.Find("FileBrowser/Frame/Files").transform;
		for (int i = 0; i < files.childCount; i++)
		{
			// Every entry with a matching label is tapped, not just the first.
			if (files.GetChild(i).GetComponent<FileObject>().name.text == fileName)
				console.Run("FileBrowser/Frame/Files/" + i + " Select");
		}
	}

	[Fact]
	public void ExportedGroupsAndCuesImportIntoAnotherShow()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("set Console/Faders/List/0/Slider 10", "Console/Groups SaveConfiguration");
			// The first group holds channel 1 at 10. The second adds channel 512 at 20, since
			// fader 0 is left at 10.
			console.Run("set Console/Faders/List/511/Slider 20", "Console/Groups SaveConfiguration");
			console.Run("Console/Groups/List/1 RenameButtonClicked", "keyboard Wash");
			// The cue saves fader 0 still at 10 and fader 1 at 30.
			console.Run("set Console/Faders/List/1/Slider 30", "Console/Cues SaveConfiguration");
			console.Run("Console/Export ShowFileBrowser");
			Assert.Contains("Directory \"" + console.DataFolder + "\"", console.Run("show FileBrowser"));
			// Accepting with nothing selected writes consoleData.txt to the data folder, then the
			// modal is confirmed.
			console.Run("FileBrowser/Frame/Files AcceptFileSelection", "Modal OkButtonPressed");
			Assert.True(File.Exists(Path.Combine(console.DataFolder, "consoleData.txt")));

			// Leaves alpha through the back-button modal, so a second show can be made.
			console.Run("Console CheckBackAccepted", "Modal OkButtonPressed");
			console.NewShow("beta");
			console.Run("Console/Import LoadFileBrowser");
			SelectFile(console, "consoleData.txt");
			console.Run("FileBrowser/Frame/Files AcceptFileSelection");
			// The modal reports success in the console's own wording.
			Assert.Contains("\"Importacion de datos finalizada\"", console.Run("show Modal"));
			string lists = console.Run("show Console/Groups/List", "show Console/Cues/List");
			Assert.Contains("Name \"GRUPO 1\"", lists);
			Assert.Contains("Name \"Wash\"", lists);
			Assert.Contains("Name \"CUE 1\"", lists);

			Struct_DataToSave saved = console.ShowFile("beta");
			// The second group, Wash, still holds 20 on channel 512 after the round trip.
			Assert.Equal(20, saved.savedConfigurationsGroups[1].dataArrayValue[511]);
			// The range 0..2 takes elements 0 and 1, the cue's first two channels, 10 and 30.
			Assert.Equal(new[] { 10, 30 }, saved.savedConfigurationsCues[0].dataArrayValue[0..2]);
		}
	}

	[Fact]
	public void FileNotInTheFormatGivesTheErrorAndLeavesTheGroups()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("Console/Groups SaveConfiguration");
			// A file with too few values that the importer rejects.
			File.WriteAllText(Path.Combine(console.DataFolder, "bad.txt"), "GROUP\tshort\t1,2,3\n");
			console.Run("Console/Import LoadFileBrowser");
			SelectFile(console, "bad.txt");
			console.Run("FileBrowser/Frame/Files AcceptFileSelection");
			Assert.Contains("\"Error importando datos\"", console.Run("show Modal"));
			Assert.Contains("Name \"GRUPO 1\"", console.Run("show Console/Groups/List"));
			// Still exactly one group in alpha's file, so nothing from the bad file was saved.
			Assert.Single(console.ShowFile("alpha").savedConfigurationsGroups);
		}
	}

	[Fact]
	public void BrowserListsFilesInAGridMarksTheSelectedOneAndExits()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			for (int i = 0; i < 6; i++)
				File.WriteAllText(Path.Combine(console.DataFolder, "f" + i + ".txt"), "");
			console.NewShow("alpha");
			console.Run("Console/Import LoadFileBrowser");
			Transform files = console.Find("FileBrowser/Frame/Files").transform;
			Assert.Equal(7, files.childCount);
			// 7 files at 5 a row take 2 rows of 50.
			Assert.Equal(100, files.GetComponent<RectTransform>().sizeDelta.y);
			Vector2 first = files.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
			Vector2 second = files.GetChild(1).GetComponent<RectTransform>().anchoredPosition;
			Vector2 sixth = files.GetChild(5).GetComponent<RectTransform>().anchoredPosition;
			Assert.Equal(first.y, second.y);
			Assert.True(second.x > first.x);
			// The sixth entry wraps to the first column of the next, lower row.
			Assert.Equal(first.x, sixth.x);
			Assert.True(sixth.y < first.y);

			console.Run("FileBrowser/Frame/Files/1 Select");
			Assert.Contains("File(Clone) #00FF00", console.Run("show FileBrowser/Frame/Files/1"));
			console.Run("FileBrowser/Frame/Files/2 Select");
			// Selecting another file clears the green mark from the first, so only one is marked
			// at a time.
			Assert.DoesNotContain("#00FF00", console.Run("show FileBrowser/Frame/Files/1"));
			Assert.Contains("#00FF00", console.Run("show FileBrowser/Frame/Files/2"));

			console.Run("FileBrowser/Frame/Files Exit");
			Assert.Equal("FileBrowser is hidden\n", console.Run("show FileBrowser"));
			Assert.Equal("Modal is hidden\n", console.Run("show Modal"));
			// Exit also removes every file entry, not just the panel.
			Assert.Equal(0, files.childCount);
		}
	}
}
