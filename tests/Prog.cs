using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using IxdaVan;
using Xunit;

// The program's key is put back as the tests found it, after all of them.
public class RegistryGuard : IDisposable
{
	public const string RegPath = "Software\\Britetix\\DalsanoTaskMan";
	Dictionary<string, object> saved;

	public RegistryGuard()
	{
		using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RegPath))
		{
			if (k == null) return;
			saved = new Dictionary<string, object>();
			foreach (string n in k.GetValueNames()) saved[n] = k.GetValue(n);
		}
	}

	public void Dispose()
	{
		Registry.CurrentUser.DeleteSubKeyTree(RegPath, false);
		if (saved == null) return;
		using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RegPath))
			foreach (var v in saved) k.SetValue(v.Key, v.Value);
	}
}

[CollectionDefinition("ui")]
public class UiCollection : ICollectionFixture<RegistryGuard> { }

// A work dir and registry prepared as after earlier runs, FormMain started on them, and its
// menus, handlers and dialogs reached as the user reaches them. Message boxes are closed
// (counted in Boxes); Dialog() acts in the next modal form of a type.
public class Prog : IDisposable
{
	public readonly string Dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vtm_" + Guid.NewGuid().ToString("N"));
	public FormMain Form;
	public int Boxes;
	Timer closer = new Timer(), driver = new Timer();
	List<Form> closed = new List<Form>();
	Action<Form> onDialog;
	Form seen;
	Type dialogType;

	public Prog(string tasks = "", string script = "if_text( \"@@\", \"@@\", #AA0000, BOLD );\r\nset_event( \"+=\", #ff0000 );\r\n", CfgItem cfg = null)
	{
		Directory.CreateDirectory(Path("vtm_backups"));
		Registry.CurrentUser.DeleteSubKeyTree(RegistryGuard.RegPath, false);
		using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RegistryGuard.RegPath))
		{
			k.SetValue("DirWork", Dir + "\\");
			k.SetValue("BackupSys", "True");
		}
		File.WriteAllText(Path("TASK_2007.txt"), tasks);
		File.WriteAllText(Path("viontaskman.txt"), script);
		if (cfg != null) NugLib.NLFiles.SaveBinaryFile(Path("viontaskman.dat"), cfg);

		closer.Interval = driver.Interval = 50;
		closer.Tick += delegate
		{
			foreach (Form f in Open<Form>())
				if (f.GetType().Name == "MessageBoxForm" && f.Visible)
				{
					// a close that comes while the box is still starting is lost: close until it goes
					if (!closed.Contains(f)) { closed.Add(f); Boxes++; }
					f.Close();
				}
		};
		driver.Tick += delegate
		{
			foreach (Form f in Open<Form>())
				if (f.GetType() == dialogType && f.Visible)
				{
					// acts on the second tick that finds it, when its own loop runs
					if (seen != f) { seen = f; return; }
					driver.Stop();
					onDialog(f);
					return;
				}
		};
		closer.Start();
	}

	public string Path(string file) { return System.IO.Path.Combine(Dir, file); }

	public FormMain Start()
	{
		if (Form != null) Stop();
		// a new run has no changed data yet
		typeof(App).GetField("_dataChanged", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Form = new FormMain();
		return Form;
	}

	// The form goes as it does at the end of a session, its timers with it.
	public void Stop()
	{
		foreach (string t in new[] { "timerMain", "timerSave", "timerEvents" }) Get<Timer>(t).Stop();
		Form.Dispose();
		Form = null;
	}

	public void Dispose()
	{
		if (Form != null) Stop();
		foreach (Form f in Open<Form>()) f.Dispose();
		closer.Dispose();
		driver.Dispose();
		try { Directory.Delete(Dir, true); } catch { }
	}

	public static List<T> Open<T>() where T : Form
	{
		List<T> res = new List<T>();
		foreach (Form f in Application.OpenForms) if (f is T) res.Add((T)f);
		return res;
	}

	public T Get<T>(string field) { return Get<T>(Form, field); }

	public static T Get<T>(object o, string field)
	{
		return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
	}

	public static object Call(object o, string method, params object[] args)
	{
		return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
	}

	public void Menu(string item) { Get<MenuItem>(item).PerformClick(); }

	// A key pressed in the main window, as its menus' shortcuts take it.
	public void Key(Keys key)
	{
		Message m = Message.Create(Form.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
		Call(Form, "ProcessCmdKey", m, key);
	}

	public void Click(object form, string button) { Get<Button>(form, button).PerformClick(); }

	// Runs call, which opens a modal T; act then works in it as the user would.
	public void Dialog<T>(Action<T> act, Action call) where T : Form
	{
		bool done = false;
		dialogType = typeof(T);
		onDialog = f => { act((T)f); done = true; };
		driver.Start();
		call();
		driver.Stop();
		Assert.True(done, typeof(T).Name + " did not open");
	}

	// The window manager answers a minimize or a restore later: wait for it.
	public bool Reaches(FormWindowState state)
	{
		for (int i = 0; i < 40 && Form.WindowState != state; i++)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(50);
		}
		return Form.WindowState == state;
	}

	public RichTextBox Tasks { get { return Get<RichTextBox>("rtbTasks"); } }
	public TabControl Tabs { get { return Get<TabControl>("tcMain"); } }
	public RichTextBox Editor(int tab) { return (RichTextBox)Tabs.TabPages[tab].Controls[0]; }
}
