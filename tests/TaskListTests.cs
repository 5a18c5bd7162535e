/*
 * Exercises the main window end to end: tasks, temps and events loaded from a config, saving and
 * reloading, closing versus ending, first-run setup, script colouring, event lines, search, timed
 * backups, title info, word wrap and pasting. Each test builds a Prog over a task text, an
 * optional script and a config, then calls Start. It drives menus, keys or handlers and checks the
 * controls, the files under p.Path and the static App state. Calling Start again within one Prog
 * is how these tests stand for a restart.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IxdaVan;
using Xunit;

[Collection("ui")]
public class TaskListTests
{
	/// <summary>
	/// One temp with id 7, one hourly event due in an hour, and an 800x500 window size that Show is
	/// expected to apply.
	/// </summary>
	static CfgItem Cfg()
	{
		CfgItem cfg = new CfgItem();
		TempItem ti = new TempItem();
		ti.tempId = 7; ti.tempName = "#7"; ti.Content = "poznamka";
		cfg.temps.Add(ti);
		EventItem ei = new EventItem();
		ei.ID = 1; ei.Nazev = "Porada"; ei.TestEvent = DateTime.Now.AddHours(1); ei.Event_period = TimeSpan.FromHours(1);
		cfg.events.Add(ei);
		cfg.app_width = 800; cfg.app_height = 500;
		return cfg;
	}

	[Fact]
	public void StartShowsTasksTempsAndEvents()
	{
		using (Prog p = new Prog("ukol 1", cfg: Cfg()))
		{
			p.Start();
			Assert.Equal("ukol 1", p.Tasks.Text);
			// Two fixed tabs plus the one temp, whose tab shows its name with a "~" prefix.
			Assert.Equal(3, p.Tabs.TabCount);
			Assert.Equal("~#7", p.Tabs.TabPages[2].Text);
			Assert.Equal("poznamka", p.Editor(2).Text);
			ListView lv = p.Get<ListView>("lvEvents");
			Assert.Single(lv.Items);
			Assert.StartsWith("Porada (60 min.)", lv.Items[0].Text);
			Assert.Equal(0, p.Boxes);
			p.Form.Show();
			Assert.Equal(800, p.Form.Width);
		}
	}

	[Fact]
	public void SaveWritesTheFilesAndTheNextStartReadsThem()
	{
		using (Prog p = new Prog(cfg: Cfg()))
		{
			p.Start();
			p.Tasks.Text = "novy ukol 2"; // the first change to an empty list
			p.Menu("miSaveAll");
			// miSaveAll writes the task text to TASK_2007.txt and the script to viontaskman.txt,
			// which begins with an if_text rule.
			Assert.Equal("novy ukol 2", File.ReadAllText(p.Path("TASK_2007.txt")));
			Assert.StartsWith("if_text", File.ReadAllText(p.Path("viontaskman.txt")));

			p.Start();
			Assert.Equal("novy ukol 2", p.Tasks.Text);
			Assert.Equal("poznamka", p.Editor(2).Text);
			Assert.Single(App.MyCfg.events);
		}
	}

	[Fact]
	public void CloseAndEscapeOnlyMinimizeAndSaveTheTasksKonecSavesAll()
	{
		using (Prog p = new Prog("a"))
		{
			p.Start();
			p.Form.Show();
			p.Tasks.Text = "b";
			p.Tasks.Text = "zavreno";
			// Close only minimizes and saves the task file; viontaskman.dat is not written until
			// miEnd disposes the form.
			p.Form.Close();
			Assert.True(p.Reaches(FormWindowState.Minimized));
			Assert.Equal("zavreno", File.ReadAllText(p.Path("TASK_2007.txt")));
			Assert.False(File.Exists(p.Path("viontaskman.dat")));

			p.Form.WindowState = FormWindowState.Normal;
			Assert.True(p.Reaches(FormWindowState.Normal));
			// The KeyDown handler is called by name with Escape, which must minimize the same way
			// Close does.
			Prog.Call(p.Form, "rtbTasks_KeyDown", p.Tasks, new KeyEventArgs(Keys.Escape));
			Assert.True(p.Reaches(FormWindowState.Minimized));

			p.Menu("miEnd");
			Assert.True(p.Form.IsDisposed);
			Assert.True(File.Exists(p.Path("viontaskman.dat")));
		}
	}

	[Fact]
	public void FirstStartWritesScriptAndTasksOnKonecAndTheSecondStartRuns()
	{
		using (Prog p = new Prog())
		{
			// Deleting the registry key and the three files beside the executable makes Start
			// behave as a first run; the finally block removes the files again so later tests
			// start from the same state.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(RegistryGuard.RegPath);
			string dir = Application.StartupPath;
			string[] files = { "TASK_2007.txt", "viontaskman.txt", "viontaskman.dat" };
			foreach (string f in files) File.Delete(Path.Combine(dir, f));
			try
			{
				p.Start();
				Assert.Equal(4, p.Boxes); // first start, backup offered (no), backup off, files missing
				p.Menu("miEnd");
				Assert.Contains("if_toend", File.ReadAllText(Path.Combine(dir, "viontaskman.txt")));
				Assert.True(File.Exists(Path.Combine(dir, "TASK_2007.txt")));

				p.Start();
				// Backslashes in FileScript are turned into '/' before comparing with the
				// Path.Combine result.
				Assert.Equal(Path.Combine(dir, "viontaskman.txt"), App.FileScript.Replace('\\', '/'));
				Assert.NotEmpty(LibCompile.rules);
			}
			finally
			{
				foreach (string f in files) File.Delete(Path.Combine(dir, f));
			}
		}
	}

	/// <summary>
	/// Reads one character's colour by selecting it, which moves the box's caret and selection.
	/// </summary>
	static Color ColorAt(RichTextBox rtb, int poz)
	{
		rtb.SelectionStart = poz;
		rtb.SelectionLength = 1;
		return rtb.SelectionColor;
	}

	[Fact]
	public void ScriptColoursTheTaskListOnStartAndOnAktualizace()
	{
		using (Prog p = new Prog("abc @@hot@@ def", "if_text( \"@@\", \"@@\", #AA0000, BOLD );\r\nif_toend( \"!!!_\", \"\", #DD0000, BOLD );\r\nif_short( \"#\", x, #00AA00, BOLD );\r\n"))
		{
			p.Start();
			p.Form.Show();
			p.Reaches(FormWindowState.Normal);
			// In "abc @@hot@@ def" index 6 is 'h', inside the markers, while index 1 ('b') is
			// uncoloured, so the mask gives 0.
			Assert.Equal(0xAA0000, ColorAt(p.Tasks, 6).ToArgb() & 0xFFFFFF);
			Assert.Equal(0, ColorAt(p.Tasks, 1).ToArgb() & 0xFFFFFF);

			p.Tasks.Text = "@@x@@ new";
			p.Key(Keys.F5);
			// F5 recolours the changed text; index 2 of "@@x@@ new" is the 'x'.
			Assert.Equal(0xAA0000, ColorAt(p.Tasks, 2).ToArgb() & 0xFFFFFF);

			// a coloured line that ends where the last line starts (Mono collapsed its selection)
			p.Tasks.Text = "ukoly\n!!! hori\ndalsi";
			p.Key(Keys.F5);
			// Index 7 is the second '!' on the middle line, which the if_toend rule colours.
			Assert.Equal(0xDD0000, ColorAt(p.Tasks, 7).ToArgb() & 0xFFFFFF);

			// a short rule whose length is no number ends (it found the same match forever)
			RichTextBox rtb = new RichTextBox();
			rtb.Text = "a#b";
			// Colouring runs on a thread joined for at most 10 seconds, so a loop that never ends
			// fails the test instead of hanging the run; IsBackground lets the process exit with
			// that thread still running.
			Thread t = new Thread(() => LibCompile.ColorizedRtb(ref rtb));
			t.IsBackground = true;
			t.Start();
			Assert.True(t.Join(10000));
		}
	}

	[Fact]
	public void EndColorStopsTheColouring()
	{
		// Nothing after the ~SYSTEM:END_COLOR line is coloured, and the event line below it does
		// not become an event either.
		using (Prog p = new Prog("a\n~SYSTEM:END_COLOR\n@@late@@\n+= \"Pozde\" 0:10"))
		{
			p.Start();
			Assert.Equal(0, ColorAt(p.Tasks, p.Tasks.Text.IndexOf("late")).ToArgb() & 0xFFFFFF);
			Assert.Empty(App.MyCfg.events);
		}
	}

	[Fact]
	public void EventLinesBecomeEventsOnce()
	{
		using (Prog p = new Prog("ukoly\n+= \"Call Bob\" 0:30\n+= \"Meeting\" at 2026-12-24 10:00\nx += \"Not\" 0:10"))
		{
			p.Start();
			p.Menu("miAkt");
			// Only lines starting with += become events, so the "x +=" line is skipped; after
			// Start and the miAkt refresh there are still just two.
			Assert.Equal(2, App.MyCfg.events.Count);
			EventItem bob = (EventItem)App.MyCfg.events[0];
			Assert.Equal("Call Bob", bob.Nazev);
			Assert.Equal(TimeSpan.FromMinutes(30), bob.Event_period);
			// The relative event is due 30 minutes after it was read; the range allows for the
			// time passed since then.
			Assert.InRange((bob.TestEvent - DateTime.Now).TotalMinutes, 29, 30);
			EventItem meeting = (EventItem)App.MyCfg.events[1];
			Assert.Equal(new DateTime(2026, 12, 24, 10, 0, 0), meeting.TestEvent);
			// An event given with "at" and a date has no repeat period, marked by
			// TimeSpan.MinValue.
			Assert.Equal(TimeSpan.MinValue, meeting.Event_period);
		}
	}

	[Fact]
	public void SearchSelectsTheNextMatchAndAMissStartsAgain()
	{
		using (Prog p = new Prog("jedna dva\njedna tri"))
		{
			p.Start();
			p.Menu("miSearch");
			FrmSearch s = p.Get<FrmSearch>("frmSearch");
			Prog.Get<TextBox>(s, "tbSearch").Text = "Jedna";
			Button b = Prog.Get<Button>(s, "bSearch");
			b.PerformClick();
			// The search ignores case: "Jedna" finds "jedna" at 0, then at 10, since "jedna dva\n"
			// is ten characters.
			Assert.Equal(0, p.Tasks.SelectionStart);
			Assert.Equal(5, p.Tasks.SelectionLength);
			b.PerformClick();
			Assert.Equal(10, p.Tasks.SelectionStart);
			b.PerformClick();
			// The third search finds nothing and turns the button red; the next one starts again
			// from the top and clears the colour.
			Assert.Equal(Color.Red, b.BackColor);
			b.PerformClick();
			Assert.Equal(0, p.Tasks.SelectionStart);
			Assert.NotEqual(Color.Red, b.BackColor);

			p.Click(s, "bReset");
			Assert.Equal(0, p.Tasks.SelectionStart);
			p.Menu("miTab2");
			b.PerformClick();
			Assert.Equal(0, p.Boxes);
		}
	}

	[Fact]
	public void TimedSaveBacksUpTheThreeFilesAndAsksWhenTheyShrink()
	{
		// 30000 characters make the first backup large, so the later drop to "malo" counts as
		// shrinking.
		string zaloha = new string('z', 30000);
		using (Prog p = new Prog(zaloha))
		{
			p.Start();
			Prog.Call(p.Form, "timerSave_Tick", null, EventArgs.Empty);
			string[] zalohy = Directory.GetFiles(p.Path("vtm_backups"));
			// The timed save puts a copy of each of the three files into vtm_backups; the task
			// copy ends in __TASK_2007.txt.
			Assert.Equal(3, zalohy.Length);
			Assert.Contains(zalohy, z => z.EndsWith("__TASK_2007.txt") && File.ReadAllText(z) == zaloha);
			Assert.Equal(0, p.Boxes);

			p.Tasks.Text = "malo";
			Prog.Call(p.Form, "timerSave_Tick", null, EventArgs.Empty);
			Assert.Equal(2, p.Boxes); // the warning, then "stop this backup?" left unanswered
			Assert.Contains(Directory.GetFiles(p.Path("vtm_backups")), z => z.EndsWith("__TASK_2007.txt") && File.ReadAllText(z) == "malo");

			File.Delete(p.Path("viontaskman.txt"));
			// With the script file deleted, Backuping(false) reports failure.
			Assert.False(App.Backuping(false));
			Assert.Equal(3, p.Boxes); // the missing file is reported
		}
	}

	[Fact]
	public void TitleAndInfoShowSizesEventsAndStop()
	{
		using (Prog p = new Prog(new string('x', 2500)))
		{
			p.Start();
			// 2500 one-byte characters show as 2kB in the TASK field; unchecking chbEventsON then
			// turns the EVS field into "stop".
			Assert.StartsWith("VTM 0.99 (0kB  TASK: 2kB  HDD: 0kB  EVS: 0)", p.Form.Text);
			p.Get<CheckBox>("chbEventsON").Checked = false;
			Assert.Contains("EVS: stop", p.Form.Text);
			Assert.StartsWith("Doba běhu: 0 dní", p.Get<Label>("lInfo2").Text);
			p.Form.Show();
			p.Menu("miTab2");
			p.Reaches(FormWindowState.Normal);
			TabPage tp = p.Get<TabPage>("tpSetup");
			CheckBox chb = p.Get<CheckBox>("chbEventsON");
			// The checkbox's right edge must fit inside the setup tab's client area once the
			// window is shown at normal size.
			Assert.InRange(tp.PointToClient(chb.PointToScreen(Point.Empty)).X + chb.Width, 0, tp.ClientSize.Width);
			p.Menu("miOApp");
			Assert.Equal(1, p.Boxes);
		}
	}

	[Fact]
	public void ZalamovaniSwitchesWordWrap()
	{
		using (Prog p = new Prog())
		{
			p.Start();
			Assert.True(p.Tasks.WordWrap);
			p.Menu("miSetWrap");
			Assert.False(p.Tasks.WordWrap);
			p.Menu("miSetWrap");
			Assert.True(p.Tasks.WordWrap);
		}
	}

	[Fact]
	public void VkladatJakoTextPastesPlainText()
	{
		using (Prog p = new Prog())
		{
			p.Start();
			DataObject d = new DataObject();
			// The clipboard holds both RTF and plain text; after Ctrl+V in the task box only the
			// plain text is left on it.
			d.SetData(DataFormats.Rtf, @"{\rtf1 {\b tucne}}");
			d.SetData(DataFormats.Text, "tucne");
			Clipboard.SetDataObject(d, true);
			Prog.Call(p.Form, "rtbTasks_KeyDown", p.Tasks, new KeyEventArgs(Keys.Control | Keys.V));
			Assert.False(Clipboard.GetDataObject().GetDataPresent(DataFormats.Rtf));
			Assert.Equal("tucne", Clipboard.GetText());
		}
	}
}
