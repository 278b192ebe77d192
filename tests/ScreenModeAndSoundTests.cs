/*
 * Checks how the current screen mode changes group and cue rows: which buttons each row shows, and
 * whether tapping a row loads its levels, adds it to the crossfade program or offers it to a
 * submaster. A second test reads the name of the clip on the Managers audio source after each
 * save, tap and delete.
 */
using UnityEngine;
using Xunit;

public class ScreenModeAndSoundTests
{
	[Fact]
	public void ScreenModeDecidesWhatARowTapDoesAndWhichPartsShow()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// The level 70 is stored in both a group and a cue, then the fader goes back to 0, so
			// a later load shows up as the slider returning to 70.
			console.Run("set Console/Faders/List/0/Slider 70", "Console/Groups SaveConfiguration", "Console/Cues SaveConfiguration", "set Console/Faders/List/0/Slider 0");
			Assert.Equal("Row(Clone)\n  Name \"GRUPO 1\"\n  Load\n  Delete\n  Rename\n", console.Run("show Console/Groups/List/0"));
			console.Run("Console/Groups/List/0 ShowButtonClicked");
			Assert.Contains("Slider =70", console.Run("show Console/Faders/List/0"));

			console.Run("set Console/Faders/List/0/Slider 0", "Managers SetCurrentScreen crossfade", "Console/Crossfade SetActive true", "Console/Cues ShowCUESAddToCrossfadeIcon");
			// In crossfade mode a cue row shows AddToCrossfade instead of Delete and Rename.
			Assert.Equal("Cues\n  List\n    Row(Clone)\n      Name \"CUE 1\"\n      Load\n      AddToCrossfade\n  AddAll\n", console.Run("show Console/Cues"));
			console.Run("Console/Groups/List/0 ShowButtonClicked", "Console/Cues/List/0 ShowButtonClicked");
			// In crossfade mode a group tap loads nothing, and a cue tap only adds the cue to the
			// program.
			Assert.Contains("Slider =0", console.Run("show Console/Faders/List/0"));
			Assert.Equal(1, console.Find("Console/Crossfade/Program").transform.childCount);

			console.Run("Console/Crossfade SetActive false", "Managers SetCurrentScreen submaster", "Console/Submasters SetActive true", "Console/Groups ShowGroupInSubmasterMode");
			Assert.Equal("Groups\n  List\n    Row(Clone)\n      Name \"GRUPO 1\"\n      Load\n", console.Run("show Console/Groups"));
			console.Run("Console/Cues/List/0 ShowButtonClicked");
			// In submaster mode a cue tap opens a choice in the submasters panel and leaves the
			// crossfade program unchanged.
			Assert.Contains("Choose", console.Run("show Console/Submasters"));
			Assert.Equal(1, console.Find("Console/Crossfade/Program").transform.childCount);

			console.Run("Managers SetCurrentScreen directChannelManipulation", "Console/Groups ShowGroupInDirectChannelMode");
			// In direct channel mode the groups panel shows Save after the row buttons.
			Assert.Contains("Rename\n  Save", console.Run("show Console/Groups"));
		}
	}

	[Fact]
	public void TapsDeletesAndSavesPlayTheirSounds()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			AudioSource audio = console.Find("Managers").GetComponent<AudioSource>();
			console.NewShow("alpha");
			console.Run("Console/Groups SaveConfiguration");
			Assert.Equal("save", audio.clip.name);
			console.Run("Console/Groups/List/0 ShowButtonClicked");
			Assert.Equal("tap", audio.clip.name);
			console.Run("Console/Groups/List/0 RemoveButtonClicked");
			Assert.Equal("delete", audio.clip.name);
			// Switching a fast on/off toggle on also plays the tap sound.
			console.Run("Console/FastOnOff SetActive true", "Console/FastOnOff LoadAllData", "Console/Cues SaveConfiguration", "set Console/FastOnOff/List/0/Toggle true");
			Assert.Equal("tap", audio.clip.name);
		}
	}
}
