/*
 * Drives the event dialogs and the event timer through a running main form, then checks the events
 * in App.MyCfg and the rows in lvEvents. Each test builds a fresh Prog, sometimes seeded with one
 * saved event. The steps then run in order, each relying on the state the previous step left.
 */
using System;
using System.Windows.Forms;
using IxdaVan;
using Xunit;

[Collection("ui")]
public class EventTests
{
	/// <summary>
	/// Builds one event with ID 5, due at the given time and repeating every given number of
	/// minutes.
	/// </summary>
	static CfgItem Cfg(DateTime due, int minutes = 10)
	{
		CfgItem cfg = new CfgItem();
		EventItem ei = new EventItem();
		ei.ID = 5; ei.Nazev = "Zavolat"; ei.Text = "Bobovi"; ei.TestEvent = due; ei.Event_period = TimeSpan.FromMinutes(minutes);
		cfg.events.Add(ei);
		return cfg;
	}

	static EventItem First { get { return (EventItem)App.MyCfg.events[0]; } }

	[Fact]
	public void NewEventsAreAddedListedAndSaved()
	{
		using (Prog p = new Prog())
		{
			p.Start();
			p.Dialog<Form_NewEvent>(f =>
			{
				// OK with an empty name shows one message box and leaves the dialog open.
				p.Click(f, "bOK");
				Assert.True(f.Visible);
				Assert.Equal(1, p.Boxes);
				Prog.Get<TextBox>(f, "tbNazev").Text = "Zavolat";
				Prog.Get<TextBox>(f, "tbText").Text = "Bobovi";
				Prog.Get<ComboBox>(f, "cbPerioda").Text = "0:01";
				p.Click(f, "bOK");
			}, () => p.Menu("miUdal_New"));
			Assert.Single(App.MyCfg.events);
			Assert.Equal(TimeSpan.FromMinutes(1), First.Event_period);
			// A "0:01" period puts the due time one minute after the click, and the lower bound
			// allows for the time the test itself takes.
			Assert.InRange((First.TestEvent - DateTime.Now).TotalSeconds, 50, 60);
			Assert.Single(p.Get<ListView>("lvEvents").Items);

			DateTime kdy = new DateTime(2026, 12, 24, 10, 0, 0);
			p.Dialog<Form_NewEvent>(f =>
			{
				Prog.Get<TextBox>(f, "tbNazev").Text = "Porada";
				Prog.Get<RadioButton>(f, "rbJednou").Checked = true;
				Prog.Get<DateTimePicker>(f, "dtpKdy").Value = kdy;
				p.Click(f, "bOK");
			}, () => p.Menu("cmiNewEvent"));
			EventItem porada = (EventItem)App.MyCfg.events[1];
			Assert.Equal(kdy, porada.TestEvent);
			Assert.Equal(TimeSpan.MinValue, porada.Event_period);
			Assert.NotEqual(First.ID, porada.ID);

			p.Menu("miSaveAll");
			// A new FormMain started after saving reloads both events from the work dir.
			p.Start();
			Assert.Equal(2, App.MyCfg.events.Count);
			Assert.Equal(2, p.Get<ListView>("lvEvents").Items.Count);
		}
	}

	[Fact]
	public void DoubleClickEditsOrDeletesTheEventOrMakesANewOne()
	{
		using (Prog p = new Prog(cfg: Cfg(DateTime.Now.AddHours(1))))
		{
			p.Start();
			ListView lv = p.Get<ListView>("lvEvents");
			p.Form.Show();
			p.Menu("miTab2");
			lv.Items[0].Selected = true;
			p.Dialog<Form_NewEvent>(f =>
			{
				// A ten-minute period appears in the edit dialog as "0:10".
				Assert.Equal("0:10", Prog.Get<ComboBox>(f, "cbPerioda").Text);
				Prog.Get<TextBox>(f, "tbNazev").Text = "Zavolat znovu";
				p.Click(f, "bOK");
			}, () => Prog.Call(p.Form, "lvEvents_DoubleClick", lv, EventArgs.Empty));
			Assert.Equal("Zavolat znovu", First.Nazev);
			Assert.Single(App.MyCfg.events);

			lv.Items[0].Selected = true;
			p.Dialog<Form_NewEvent>(f => p.Click(f, "bSmazat"), () => Prog.Call(p.Form, "lvEvents_DoubleClick", lv, EventArgs.Empty));
			Assert.Empty(App.MyCfg.events);
			Assert.Empty(lv.Items);

			// A double-click reported through MouseUp opens a new-event dialog, and cancelling it
			// adds nothing.
			p.Dialog<Form_NewEvent>(f => p.Click(f, "bStorno"), () => Prog.Call(p.Form, "lvEvents_MouseUp", lv, new MouseEventArgs(MouseButtons.Left, 2, 300, 300, 0)));
			Assert.Empty(App.MyCfg.events);
		}
	}

	static Form_Event Tick(Prog p)
	{
		Prog.Call(p.Form, "timerEvents_Tick", null, EventArgs.Empty);
		// Find returns null when no visible pop-up exists, and the later assertions rely on this
		// to show that a tick opened nothing.
		return Prog.Open<Form_Event>().Find(f => f.Visible);
	}

	[Fact]
	public void DueEventPopsUpAndIsSnoozedOrDone()
	{
		using (Prog p = new Prog(cfg: Cfg(DateTime.Now.AddMinutes(-1), 1)))
		{
			p.Start();
			Form_Event f = Tick(p);
			Assert.Equal("1x - Zavolat", f.Text);
			// A second tick while the pop-up is still visible opens no other one.
			Tick(p);
			Assert.Single(Prog.Open<Form_Event>().FindAll(x => x.Visible));
			f.Close();
			Assert.False(f.Visible);
			// Closing the pop-up moves the due time about ten minutes ahead, so the next tick
			// finds nothing due.
			Assert.InRange((First.TestEvent - DateTime.Now).TotalMinutes, 9, 10);
			Assert.Null(Tick(p));

			// Moving the due time back makes the event due again, and the title counter rises to
			// 2x.
			First.TestEvent = DateTime.Now.AddMinutes(-1);
			f = Tick(p);
			Assert.Equal("2x - Zavolat", f.Text);
			Prog.Get<ComboBox>(f, "cbPripom").SelectedItem = "0:20";
			p.Click(f, "button1");
			Assert.InRange((First.TestEvent - DateTime.Now).TotalMinutes, 19, 20);
			Assert.Single(App.MyCfg.events);

			First.TestEvent = DateTime.Now.AddMinutes(-1);
			// With chbEventsON cleared, a tick shows nothing, even for an event that is due.
			p.Get<CheckBox>("chbEventsON").Checked = false;
			Assert.Null(Tick(p));
			p.Get<CheckBox>("chbEventsON").Checked = true;
			f = Tick(p);
			p.Click(f, "bKonec");
			Assert.Empty(App.MyCfg.events);
			Assert.Empty(p.Get<ListView>("lvEvents").Items);
		}
	}
}
