/*
 * Drives a built console through ConsoleSession's text commands. set moves a control, a path
 * followed by a method name calls that method, wait advances time and show prints an object.
 * Orders returns the channel orders sent since it was last called. One test checks that fast
 * on/off rows mirror fader levels as colours and send only full or zero. The other steps the
 * channel test along the channels and checks that earlier levels come back on exit.
 */
using Xunit;

public class ChannelTests
{
	[Fact]
	public void FastOnOffRowsFollowTheLevelsAndSendFullOrZero()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// Channel 1 full, channel 2 at 100, and the rest at zero give the three colours
			// checked below.
			console.Run("set Console/Faders/List/0/Slider 255", "set Console/Faders/List/1/Slider 100");
			console.Run("Console/FastOnOff SetActive true", "Console/FastOnOff LoadAllData");
			Assert.Equal(512, console.Find("Console/FastOnOff/List").transform.childCount);
			// Rows show channels counted from 1, so row 0 is Index "1".
			Assert.Contains("#FFFF00\n  Index \"1\"\n  Toggle on", console.Run("show Console/FastOnOff/List/0"));
			Assert.Contains("#FF8000", console.Run("show Console/FastOnOff/List/1"));
			Assert.Contains("#333333", console.Run("show Console/FastOnOff/List/2"));
			// Called only to discard the orders sent so far.
			console.Orders();

			console.Run("set Console/FastOnOff/List/2/Toggle true");
			// Row 2 is channel 3, and a toggle sends either 255 or 0, nothing in between.
			Assert.Equal(new[] { "ch 3 255" }, console.Orders());
			Assert.Contains("#FFFF00", console.Run("show Console/FastOnOff/List/2"));
			console.Run("set Console/FastOnOff/List/0/Toggle false");
			Assert.Equal(new[] { "ch 1 0" }, console.Orders());
			// Turning a row off also pulls its fader to zero.
			Assert.Contains("Slider =0", console.Run("show Console/Faders/List/0"));

			console.Run("Managers panico", "Console/FastOnOff AllTogglesOff");
			Assert.Contains("#333333\n  Index \"3\"\n  Toggle off", console.Run("show Console/FastOnOff/List/2"));
			console.Run("wait 0.2", "Managers LoadFull", "Console/FastOnOff AllTogglesOn");
			// Row 1, which was at 100 before, now shows full and on.
			Assert.Contains("#FFFF00\n  Index \"2\"\n  Toggle on", console.Run("show Console/FastOnOff/List/1"));
		}
	}

	[Fact]
	public void ChannelTestLightsOneChannelStepsAndRestores()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// These two levels are set only to be checked again after exit.
			console.Run("set Console/Faders/List/0/Slider 90", "set Console/Faders/List/5/Slider 40");
			console.Run("Console/Faders/List/2 ToPreviousNextControlPopup");
			// Fader 2 opens the test on channel 3, and Previous is disabled while the first fade
			// runs.
			Assert.Contains("Channel \"3\"\n    Previous (disabled)", console.Run("show Console/ChannelTest"));
			console.Run("wait 1");
			Assert.Contains("Slider =0", console.Run("show Console/Faders/List/0"));
			Assert.Contains("Slider =255", console.Run("show Console/Faders/List/2"));
			Assert.DoesNotContain("(disabled)", console.Run("show Console/ChannelTest"));

			console.Orders();
			console.Run("Console/ChannelTest Next", "wait 0.5");
			System.Collections.Generic.List<string> orders = console.Orders();
			// Half a step in, the old and new channels are both at levels other than 0 and 255.
			Assert.Contains(orders, order => order.StartsWith("ch 3 ") && order != "ch 3 255" && order != "ch 3 0");
			Assert.Contains(orders, order => order.StartsWith("ch 4 ") && order != "ch 4 255" && order != "ch 4 0");
			// 0.5 plus 0.6 seconds passes the one-second step, so the move to channel 4 has
			// settled.
			console.Run("wait 0.6");
			Assert.Contains("Slider =0", console.Run("show Console/Faders/List/2"));
			Assert.Contains("Slider =255", console.Run("show Console/Faders/List/3"));
			Assert.Contains("Channel \"4\"", console.Run("show Console/ChannelTest"));

			console.Run("Console/ChannelTest Back", "wait 1.1");
			Assert.Contains("Channel \"3\"", console.Run("show Console/ChannelTest"));

			console.Run("Console/ChannelTest RestoreFocusAndExit", "wait 1.1");
			// The bare name with nothing under it means the test panel no longer shows.
			Assert.Equal("ChannelTest\n", console.Run("show Console/ChannelTest"));
			Assert.Contains("Slider =90", console.Run("show Console/Faders/List/0"));
			Assert.Contains("Slider =40", console.Run("show Console/Faders/List/5"));
			// Channel 3 returns to its level from before the test, not the 255 it held.
			Assert.Contains("Slider =0", console.Run("show Console/Faders/List/2"));
		}
	}
}
