/*
 * Drives the settings dialog against a started program and checks that accepted values reach the
 * timers, fonts and script colours, survive a restart, and that an unparsable number or the cancel
 * button keeps the earlier values. The tests share the static App settings, so they sit in the
 * "ui" collection, whose tests xUnit runs one at a time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IxdaVan;
using Microsoft.Win32;
using Xunit;

[Collection("ui")]
public class SettingsTests
{
	static void Set(Form f, string box, string text) { Prog.Get<TextBox>(f, box).Text = text; }

	[Fact]
	public void OkAppliesTimersScriptAndFontAndTheyAreKept()
	{
		CfgItem cfg = new CfgItem();
		TempItem ti = new TempItem();
		ti.tempId = 1; ti.tempName = "#1";
		cfg.temps.Add(ti);
		using (Prog p = new Prog("a @@b@@", cfg: cfg))
		{
			p.Start();
			p.Dialog<FormSettings>(f =>
			{
				Set(f, "tbTimerMain", "7");
				Set(f, "tbTimerSave", "0");
				Set(f, "tbFontSize", "14");
				Set(f, "tbScript", Prog.Get<TextBox>(f, "tbScript").Text.Replace("#AA0000", "#00AA00"));
				p.Click(f, "bOK");
			}, () => p.Menu("miSettings"));
			// The dialog takes minutes, so 7 becomes 7 * 60 * 1000 = 420000 ms.
			Assert.Equal(7 * 60 * 1000, p.Get<Timer>("timerMain").Interval);
			Assert.True(p.Get<Timer>("timerMain").Enabled);
			Assert.False(p.Get<Timer>("timerSave").Enabled);
			Assert.Equal(14, p.Tasks.Font.Size);
			Assert.Equal(14, p.Editor(2).Font.Size);
			p.Tasks.SelectionStart = 3;
			p.Tasks.SelectionLength = 1;
			// Index 3 of "a @@b@@" lies in the marked span; masking with 0xFFFFFF drops alpha, so
			// only the RGB from the edited script is compared.
			Assert.Equal(0x00AA00, p.Tasks.SelectionColor.ToArgb() & 0xFFFFFF);

			p.Menu("miSaveAll");
			Assert.Contains("#00AA00", File.ReadAllText(p.Path("viontaskman.txt")));
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RegistryGuard.RegPath))
				Assert.Equal("7", k.GetValue("TimerMain"));

			// The statics are overwritten before restarting, so the asserts show that Start reads
			// the values back from the saved settings.
			App.setTimerMain = 5;
			App.AppFontSize = 10;
			p.Start();
			Assert.Equal(7, App.setTimerMain);
			Assert.Equal(0, App.setTimerSave);
			Assert.False(p.Get<Timer>("timerSave").Enabled);
			Assert.Equal(14, p.Tasks.Font.Size);
		}
	}

	[Fact]
	public void NumberThatDoesNotParseKeepsTheOldValueAndStornoChangesNothing()
	{
		using (Prog p = new Prog())
		{
			p.Start();
			p.Dialog<FormSettings>(f =>
			{
				Set(f, "tbTimerMain", "pet");
				Set(f, "tbTimerSave", "20");
				p.Click(f, "bOK");
			}, () => p.Menu("miSetForm"));
			// "pet" does not parse, so the main timer keeps its earlier 5 minutes, while the valid
			// 20 is still applied.
			Assert.Equal(5, App.setTimerMain);
			Assert.Equal(5 * 60 * 1000, p.Get<Timer>("timerMain").Interval);
			Assert.Equal(20 * 60 * 1000, p.Get<Timer>("timerSave").Interval);

			p.Dialog<FormSettings>(f =>
			{
				Set(f, "tbTimerSave", "30");
				p.Click(f, "bStorno");
			}, () => Prog.Call(p.Form, "bSettings_Click", null, EventArgs.Empty));
			Assert.Equal(20, App.setTimerSave);
		}
	}
}
