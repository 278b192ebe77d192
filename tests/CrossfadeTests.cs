/*
 * Drives the crossfade screen through a fresh ConsoleSession per test, checking both the DMX
 * orders that reach the loopback receiver and the text the host prints for a part.
 * ProgramOfThreeCues sets up a show whose three cues are all appended to the crossfade program,
 * then drains the orders so each test starts with an empty queue. The tests go from starting and
 * blending a program, through timed tweens between cues and a program too short to start, to
 * saving, renaming, reloading and deleting programs in the show file.
 */
using Xunit;

public class CrossfadeTests
{
	/// <summary>
	/// Three cues with channel 1 at 0, 200 and 100, appended to the crossfade program.
	/// </summary>
	static void ProgramOfThreeCues(ConsoleSession console)
	{
		console.NewShow("alpha");
		// The first cue is saved before any fader moves, so channel 1 holds 0 in it.
		console.Run("Console/Cues SaveConfiguration");
		console.Run("set Console/Faders/List/0/Slider 200", "Console/Cues SaveConfiguration");
		console.Run("set Console/Faders/List/0/Slider 100", "Console/Cues SaveConfiguration");
		console.Run("Managers SetCurrentScreen crossfade", "Console/Crossfade SetActive true");
		console.Run("Console/Cues ConfigLoadAllCuesInCrosfaderButtonClicked");
		// Draining here keeps the orders sent while building out of the first assertion in each
		// test.
		console.Orders();
	}

	[Fact]
	public void ProgramStartsBlendsAdvancesAndStops()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			ProgramOfThreeCues(console);
			console.Run("Console/Crossfade/Program/0 ShowButtonClicked");
			// Starting a program sends one order for each of the 512 channels.
			Assert.Equal(512, console.Orders().Count);
			string screen = console.Run("show Console/Crossfade");
			Assert.Contains("CurrentCue \"CUE 1\"", screen);
			Assert.Contains("NextCue \"CUE 2\"", screen);
			Assert.Contains("TowardsEnd", screen);

			// Halfway between CUE 1 at 0 and CUE 2 at 200 gives 100.
			console.Run("set Console/Crossfade/Slider 0.5");
			Assert.Equal(new[] { "ch 1 100" }, console.Orders());
			console.Run("set Console/Crossfade/Slider 1");
			Assert.Equal(new[] { "ch 1 200" }, console.Orders());
			// At the far end the program steps on: CUE 2 now stands at the slider's 1 end and CUE
			// 3 becomes the cue at its 0 end, so the direction flips to TowardsStart.
			screen = console.Run("show Console/Crossfade");
			Assert.Contains("TowardsStart", screen);
			Assert.Contains("NextCue \"CUE 2\"", screen);
			Assert.Contains("CurrentCue \"CUE 3\"", screen);

			// Halfway between CUE 2 at 200 and CUE 3 at 100 gives 150.
			console.Run("set Console/Crossfade/Slider 0.5");
			Assert.Equal(new[] { "ch 1 150" }, console.Orders());

			console.Run("Console/Crossfade StopProgram");
			screen = console.Run("show Console/Crossfade");
			Assert.Contains("CurrentCue \"\"", screen);
			Assert.DoesNotContain("Playing\n    ", screen);
			// Once stopped, moving the slider sends nothing.
			console.Run("set Console/Crossfade/Slider 0");
			Assert.Empty(console.Orders());
		}
	}

	[Fact]
	public void TweenMakesTheNextCueCurrentAndBackAndTweenWorkAgain()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			ProgramOfThreeCues(console);
			console.Run("Console/Crossfade/Program/0 ShowButtonClicked");
			console.Orders();

			console.Run("Console/Crossfade TweenToNextCue");
			// Back stays disabled while a tween runs.
			Assert.Contains("(disabled)", console.Run("show Console/Crossfade/Back"));
			console.Run("wait 1");
			// After one second the tween has reached CUE 2 and its last order is channel 1 at 200.
			Assert.Equal("ch 1 200", console.Orders()[^1]);
			Assert.DoesNotContain("(disabled)", console.Run("show Console/Crossfade/Back"));
			Assert.Contains("TowardsStart", console.Run("show Console/Crossfade"));

			console.Run("Console/Crossfade TweenToPreviousCue");
			Assert.Contains("CurrentCue \"CUE 1\"", console.Run("show Console/Crossfade"));
			// FindLast picks the last channel 1 order, because other orders can follow it in the
			// queue.
			Assert.Equal("ch 1 0", console.Orders().FindLast(order => order.StartsWith("ch 1 ")));

			console.Run("Console/Crossfade TweenToNextCue", "wait 1");
			Assert.Equal("ch 1 200", console.Orders()[^1]);
			// The second tween ends with the slider at its 1 end, as the first did.
			Assert.Contains("Slider =1", console.Run("show Console/Crossfade/Slider"));
		}
	}

	[Fact]
	public void ProgramOfFewerThanThreeCuesDoesNotStart()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			ProgramOfThreeCues(console);
			// Removing one row leaves two cues, fewer than the three a program needs.
			console.Run("Console/Crossfade/Program/2 RemoveButtonClicked");
			Assert.Equal(2, console.Find("Console/Crossfade/Program").transform.childCount);
			console.Run("Console/Crossfade/Program/0 ShowButtonClicked", "set Console/Crossfade/Slider 1");
			// With two cues, neither the show button nor the slider sends any order.
			Assert.Empty(console.Orders());
			Assert.Contains("CurrentCue \"\"", console.Run("show Console/Crossfade"));
		}
	}

	[Fact]
	public void ProgramsAreSavedRenamedLoadedWithoutARemovedCueAndDeleted()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			ProgramOfThreeCues(console);
			console.Run("Console/Crossfade/Program/1 RemoveButtonClicked", "Console/Crossfade SaveConfiguration");
			// The new name is typed through the on-screen keyboard the rename button opens.
			console.Run("Console/Crossfade/Programs/0 RenameButtonClicked", "keyboard Opening");
			Struct_CrossfadeData saved = console.ShowFile("alpha").savedConfigurationCrossfade[0];
			Assert.Equal("Opening", saved.crossfadeDataName);
			// The saved program keeps only the cues still in its rows, so the removed CUE 2 is not
			// written.
			Assert.Equal(new[] { "CUE 1", "CUE 3" }, saved.cuesData.ConvertAll(cue => cue.configurationName));

			// Loading all cues refills the program, and showing the saved program then replaces it
			// with the two saved cues.
			console.Run("Console/Cues ConfigLoadAllCuesInCrosfaderButtonClicked", "Console/Crossfade/Programs/0 ShowButtonClicked");
			Assert.Equal(2, console.Find("Console/Crossfade/Program").transform.childCount);
			Assert.Contains("Name \"Opening\"", console.Run("show Console/Crossfade/Programs"));

			console.Run("Console/Crossfade/Programs/0 RemoveButtonClicked");
			Assert.Equal(0, console.Find("Console/Crossfade/Programs").transform.childCount);
			// Deleting the saved program removes its row and its entry in the show file.
			Assert.Empty(console.ShowFile("alpha").savedConfigurationCrossfade);
		}
	}
}
