// The shipped texts as TextLoader reads them, KPILogger's stored events and the saved continue data.
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void TextLoaderReadsEveryEntryOfTheShippedFile() {
		// The six keys are checked against the exact Japanese text that ships; TITLE_TAP is the
		// same text the title's TapLabel shows in GameTests.
		Assert.Equal("タップしてスタート", TextLoader.GetText("TITLE_TAP"));
		Assert.Equal("ポーズ", TextLoader.GetText("PAUSE"));
		Assert.Equal("つづける", TextLoader.GetText("RESUME"));
		Assert.Equal("リトライ", TextLoader.GetText("RETRY"));
		Assert.Equal("ステージセレクト", TextLoader.GetText("STAGE_SELECT"));
		Assert.Equal("コンティニュー", TextLoader.GetText("CONTINUE"));
	}

	[Fact]
	public void KpiLoggerSendsWhatItStoredUntilCleared() {
		// KPILogger's stored events outlive a single test, so the store is emptied first; anything
		// left over would show up in the printed analytics lines.
		KPILogger.ClearEvents();
		string printed = Play.Printed(delegate {
			KPILogger.StoreEvent("stage", "cleared", "3_cleared");
			KPILogger.StoreEvent("stage", "feathers", 7);
			KPILogger.StoreEvent("menu", "retry", 1);
			KPILogger.SendEvents("stage");
		});
		// A sent category prints one line: its name, then key=value pairs in the order they were
		// stored. The menu event is not sent by SendEvents for stage.
		Assert.Contains("[analytics] stage cleared=3_cleared feathers=7\n", printed);
		Assert.DoesNotContain("[analytics] menu", printed);

		printed = Play.Printed(delegate {
			// Clearing stage drops cleared=3_cleared and feathers=7, so the exact line holds only
			// the new event. The menu event, never sent, still goes out with SendAllEvents.
			KPILogger.ClearEvents("stage");
			KPILogger.StoreEvent("stage", "cleared", "4_cleared");
			KPILogger.SendAllEvents();
		});
		Assert.Contains("[analytics] stage cleared=4_cleared\n", printed);
		Assert.Contains("[analytics] menu retry=1\n", printed);
		KPILogger.ClearEvents();
		// After a full clear nothing is left to send, so nothing is printed.
		Assert.DoesNotContain("[analytics]", Play.Printed(KPILogger.SendAllEvents));
	}

	[Fact]
	public void ContinueDataCountsUpAndResets() {
		Play.Load("Stage1Scene");
		LightsPersistence saved = LightsPersistence.Instance;
		// Play.Load wipes PlayerPrefs first, so a fresh stage has no continue.
		Assert.False(saved.IsContinue());
		saved.ClearedStages = 4;
		saved.LastAchievedWaveId = 2;
		saved.AddLastGainItemCnt(3);
		// Item counts accumulate: 3 + 2 gives 5.
		saved.AddLastGainItemCnt(2);
		Assert.True(saved.IsContinue());
		Assert.Equal(5, saved.LastGainItemCnt);
		// ResetContinueData zeroes the item count and ends the continue, but the cleared-stage
		// count of 4 survives it.
		saved.ResetContinueData();
		Assert.False(saved.IsContinue());
		Assert.Equal(0, saved.LastGainItemCnt);
		Assert.Equal(4, saved.ClearedStages);
	}
}
