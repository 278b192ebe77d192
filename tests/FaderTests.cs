/*
 * Checks the channel faders through a ConsoleSession: each fader sends its own channel's order,
 * the quick-set fields and the blackout and full commands, stored group levels return when a show
 * is reopened, single-channel orders are held back after a bulk order, and the range popup clamps
 * its bounds and rebuilds the fader list.
 */
using Xunit;

public class FaderTests
{
	[Fact]
	public void FadersSendTheirChannelQuickSetAndBulkOrders()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			// Rows are indexed from 0 but labelled from 1, so row 511 shows channel 512.
			Assert.Equal(512, console.Find("Console/Faders/List").transform.childCount);
			Assert.Contains("Channel \"512\"", console.Run("show Console/Faders/List/511"));
			console.Orders();

			string fader = console.Run("set Console/Faders/List/4/Slider 128", "show Console/Faders/List/4");
			Assert.Contains("Channel \"5\"", fader);
			// A level of 128 out of 255 shows as 50 percent, since 128 / 255 × 100 is about 50.2.
			Assert.Contains("Percent \"50\"", fader);
			Assert.Equal(new[] { "ch 5 128" }, console.Orders());

			console.Run("set Console/QuickSet/Channel 12", "set Console/QuickSet/Level 255", "Managers SetFastSliderValue");
			// Quick-setting channel 12 moves the fader in row 11.
			Assert.Contains("Slider =255", console.Run("show Console/Faders/List/11"));
			Assert.Equal(new[] { "ch 12 255" }, console.Orders());

			console.Run("Managers panico");
			Assert.Equal(new[] { "blackout" }, console.Orders());
			Assert.Contains("Slider =0", console.Run("show Console/Faders/List/11"));
			// The pause lets the hold that follows the blackout pass before LoadFull is sent.
			console.Run("wait 0.2", "Managers LoadFull");
			Assert.Equal(new[] { "full" }, console.Orders());
			Assert.Contains("Slider =255", console.Run("show Console/Faders/List/0"));
		}
	}

	[Fact]
	public void FadersStartAtTheStoredLevels()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("set Console/Faders/List/1/Slider 60", "Console/Groups SaveConfiguration");
			// A restart followed by opening the show from the list must bring the saved level of
			// 60 back to row 1 and send it as channel 2.
			console.Restart();
			console.Orders();

			console.Run("Shows/List/0 OnClick");
			Assert.Contains("Slider =60", console.Run("show Console/Faders/List/1"));
			Assert.Contains("ch 2 60", console.Orders());
		}
	}

	[Fact]
	public void BulkOrderHoldsBackSingleChannelsForAMoment()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("Managers panico");
			console.Orders();
			console.Run("set Console/Faders/List/0/Slider 10");
			// Just after a blackout a single fader move sends nothing.
			Assert.Empty(console.Orders());
			console.Run("wait 0.2", "set Console/Faders/List/0/Slider 20");
			Assert.Equal(new[] { "ch 1 20" }, console.Orders());
		}
	}

	[Fact]
	public void RangeFieldsClampAndLeavingThePopupRebuildsTheFaders()
	{
		using (ConsoleSession console = new ConsoleSession())
		{
			console.NewShow("alpha");
			console.Run("Console/Range SetActive true", "Console/Range SnapValues");
			// Out-of-range bounds are clamped: 0 becomes 1 and 900 becomes 512.
			console.Run("set Console/Range/Bottom 0", "set Console/Range/Top 900");
			string range = console.Run("show Console/Range");
			Assert.Contains("Bottom [1]", range);
			Assert.Contains("Top [512]", range);

			console.Run("set Console/Range/Bottom 10", "set Console/Range/Top 12", "Console/Range CheckNeedsSave");
			Assert.Equal("Console/Range is hidden\n", console.Run("show Console/Range"));
			// Leaving the popup with the range 10 to 12 rebuilds three faders, the first showing
			// channel 10, and writes both bounds to the show file.
			Assert.Equal(3, console.Find("Console/Faders/List").transform.childCount);
			Assert.Contains("Channel \"10\"", console.Run("show Console/Faders/List/0"));
			Struct_DataToSave saved = console.ShowFile("alpha");
			Assert.Equal(10, saved.viewMaxChannelsBottom);
			Assert.Equal(12, saved.viewMaxChannelsTop);
		}
	}
}
