/*
 * Covers temps, the editable tabs after the two fixed ones: creating one, linking one to an
 * outside file through the rename dialog, moving tabs and closing them. After a restart the tests
 * check that the saved config keeps both the content and the tab order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IxdaVan;
using Xunit;

[Collection("ui")]
public class TempTests
{
	/// <summary>
	/// Builds one temp per name with ids from 100 and content "text " plus the name, so the temps
	/// can be told apart after reordering.
	/// </summary>
	static CfgItem Cfg(params string[] names)
	{
		CfgItem cfg = new CfgItem();
		for (int i = 0; i < names.Length; i++)
		{
			TempItem ti = new TempItem();
			ti.tempId = 100 + i; ti.tempName = names[i]; ti.Content = "text " + names[i];
			cfg.temps.Add(ti);
		}
		return cfg;
	}

	[Fact]
	public void NewTempWithTextSurvivesSaveAndRestart()
	{
		using (Prog p = new Prog())
		{
			p.Start();
			p.Menu("miFceTempNew");
			Assert.Equal(3, p.Tabs.TabCount);
			// A new temp gets the third tab and is selected.
			Assert.Equal(2, p.Tabs.SelectedIndex);
			p.Editor(2).Text = "moje poznamka";
			p.Menu("miSaveAll");

			p.Start();
			Assert.Equal(3, p.Tabs.TabCount);
			Assert.Equal("moje poznamka", p.Editor(2).Text);
		}
	}

	[Fact]
	public void TempLinkedToAFileIsSavedThereAndReadBackFromIt()
	{
		using (Prog p = new Prog(cfg: Cfg("#1")))
		{
			p.Start();
			p.Editor(2).Text = "do souboru";
			p.Dialog<FrmRenameTab>(f =>
			{
				Assert.Equal("#1", Prog.Get<TextBox>(f, "tbName").Text);
				Prog.Get<TextBox>(f, "tbName").Text = "Soubor";
				Prog.Get<TextBox>(f, "tbFile").Text = p.Path("ext.txt");
				Prog.Get<CheckBox>(f, "chbKolorizace").Checked = true;
				p.Click(f, "bOK");
			}, () => p.Menu("miFceRename"));
			// Once linked to a file, the tab shows the name without the "~" prefix that unlinked
			// temps get.
			Assert.Equal("Soubor", p.Tabs.TabPages[2].Text);
			p.Menu("miSaveAll");
			Assert.Equal("do souboru", File.ReadAllText(p.Path("ext.txt")));

			// The file is changed outside the program, so the restart must read the temp from it
			// rather than from the saved config; status is then true.
			File.WriteAllText(p.Path("ext.txt"), "zmeneno venku");
			p.Start();
			Assert.Equal("Soubor", p.Tabs.TabPages[2].Text);
			Assert.Equal("zmeneno venku", p.Editor(2).Text);
			Assert.True(((TempItem)App.MyCfg.temps[0]).status);

			p.Dialog<FrmRenameTab>(f =>
			{
				Prog.Get<TextBox>(f, "tbName").Text = "jine";
				p.Click(f, "bStorno");
			}, () => p.Menu("miFceRename"));
			Assert.Equal("Soubor", p.Tabs.TabPages[2].Text);
		}
	}

	[Fact]
	public void TabsMoveAndTheSavedOrderFollows()
	{
		using (Prog p = new Prog(cfg: Cfg("#a", "#b")))
		{
			p.Start();
			p.Form.Show();
			p.Menu("miTabLast");
			Assert.Equal(3, p.Tabs.SelectedIndex);
			p.Editor(3).Focus();
			p.Menu("miTabLeft");
			// miTabLeft swaps the focused temp with its left neighbour, and the temps list in the
			// config follows the new tab order.
			Assert.Equal(new[] { "~#b", "~#a" }, new[] { p.Tabs.TabPages[2].Text, p.Tabs.TabPages[3].Text });
			Assert.Equal(4, p.Tabs.TabCount);
			Assert.Equal(2, p.Tabs.SelectedIndex);
			Assert.Equal("#b", ((TempItem)App.MyCfg.temps[0]).tempName);
			p.Menu("miTabLeft");
			// Another move left from index 2, the first temp position, leaves the selection there.
			Assert.Equal(2, p.Tabs.SelectedIndex);
			p.Menu("miSaveAll");

			p.Start();
			Assert.Equal("text #b", p.Editor(2).Text);
			p.Menu("miTab1");
			Assert.Equal(0, p.Tabs.SelectedIndex);
			p.Menu("miTabRight");
			// miTabRight on a fixed tab leaves the temps where they are.
			Assert.Equal("~#b", p.Tabs.TabPages[2].Text);
			p.Menu("miTab2");
			Assert.Equal(1, p.Tabs.SelectedIndex);
			p.Tabs.SelectedIndex = 2;
			p.Menu("miTabRight");
			Assert.Equal("~#b", p.Tabs.TabPages[3].Text);
			Assert.Equal("#a", ((TempItem)App.MyCfg.temps[0]).tempName);
		}
	}

	[Fact]
	public void ZavritTempClosesOnlyNumberedOrTempNamedTemps()
	{
		using (Prog p = new Prog(cfg: Cfg("#1", "Nakup", "MY TEMP")))
		{
			p.Start();
			p.Form.Show();
			p.Tabs.SelectedIndex = 2;
			p.Menu("miFceTempEnd");
			// "#1" is closed, leaving two temps.
			Assert.Equal(4, p.Tabs.TabCount);
			Assert.Equal(2, App.MyCfg.temps.Count);
			p.Tabs.SelectedIndex = 2;
			p.Menu("miFceTempEnd");
			// "Nakup" is not closed, so it stays at index 2.
			Assert.Equal("~Nakup", p.Tabs.TabPages[2].Text);
			p.Tabs.SelectedIndex = 3;
			p.Editor(3).Focus();
			p.Menu("miFceTempEnd");
			// "MY TEMP" at index 3 is closed, leaving three tabs.
			Assert.Equal(3, p.Tabs.TabCount);
		}
	}
}
