/*
 * Runs the main window of a notes and task tool. It has a fixed task-list tab (index 0), a fixed
 * events tab (index 1) and user-created temp tabs from index 2 on, each bound to a TempItem in
 * App.MyCfg.temps. The constructor calls InitializeComponent before StartUp, which reads registry
 * settings through NLRegs, loads the task list, colouring script and binary config, turns saved
 * temps into tabs and starts three timers. Edits set change flags (App.DataChanged or
 * TempItem.changed), and SaveAll writes only the changed parts. Events in App.MyCfg.events are
 * checked by a timer and shown in Form_Event windows, with App.nowEvents holding the IDs already
 * fired.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using NugLib;

namespace IxdaVan
{
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fixed pages sit at indexes 0 and 1 and temp pages follow; MoveTab depends on this when
		/// it refuses to move a temp below index 2.
		/// </summary>
		private System.Windows.Forms.TabControl tcMain;
		private System.Windows.Forms.TabPage tpTask;
		private System.Windows.Forms.TabPage tpSetup;
		private System.Windows.Forms.RichTextBox rtbTasks;
		private System.Windows.Forms.Panel pInfo;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label lInfo;

		/// <summary>
		/// Gate for a real close: only miEnd_Click sets it, and while it is false FormMain_Closing
		/// cancels the close and minimizes instead.
		/// </summary>
		private bool __canEnd			= false;
		/// <summary>
		/// Created on the first non-empty ShowHideLoad call and reused after that.
		/// </summary>
		private FrmStatus frmStatus;
		private System.Windows.Forms.MenuItem miAkt;
		private System.Windows.Forms.MenuItem miEnd;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miFceTempNew;
		private System.Windows.Forms.MenuItem miFceTempEnd;
		/// <summary>
		/// Set at the start of StartUp; RefreshSysInfo shows the running time measured from it.
		/// </summary>
		private DateTime startAt;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem miSetWrap;
		private System.Windows.Forms.MenuItem miSetText;
		private System.Windows.Forms.MenuItem miSaveAll;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem miFceRename;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lInfo1;
		private System.Windows.Forms.Label lInfo2;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.ContextMenu conMenu;
		private System.Windows.Forms.MenuItem cmiNewEvent;
		private System.Windows.Forms.ListView lvEvents;
		private System.Windows.Forms.Label lInfoEv;
		/// <summary>
		/// These three timers are built in StartUp rather than by the designer; Settings stops
		/// them, sets their intervals again and restarts them.
		/// </summary>
		private System.Windows.Forms.Timer timerMain;
		private System.Windows.Forms.Timer timerSave;
		private System.Windows.Forms.Timer timerEvents;
		private System.Windows.Forms.ImageList imgListBig;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem cmiView1;
		private System.Windows.Forms.MenuItem cmiView2;
		private System.Windows.Forms.MenuItem cmiView3;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem miSearch;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem miOApp;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem miTab1;
		private System.Windows.Forms.MenuItem miTab2;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem miTabLeft;
		private System.Windows.Forms.MenuItem miTabRight;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem miUdal_New;
		/// <summary>
		/// Built once by the first miSearch_Click and reused; Escape only hides it.
		/// </summary>
		private FrmSearch frmSearch;
		private System.Windows.Forms.CheckBox chbEventsON;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem cmiRefEvents;
		/// <summary>
		/// Seeded from the tick count in StartUp; GetTempName draws from it.
		/// </summary>
		private System.Random rnd;
		private System.Windows.Forms.MenuItem miTabLast;
		private System.Windows.Forms.Button bSettings;
		/// <summary>
		/// Seconds between event checks: 60 gives timerEvents an interval of 60000 ms.
		/// </summary>
		private int event_sec			= 60;
		private System.Windows.Forms.MenuItem miSettings;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem miSetForm;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Raised by each AddTemp call and added to the tick count in GetTempName, so two tabs made
		/// within the same tick get different hash parts.
		/// </summary>
		private int _addTemp	= 0;
		/// <summary>
		/// Passed as the starting text when the search window is first built.
		/// </summary>
		private string _search	= "";
		/// <summary>
		/// Position where the next search begins; it is set to one past the last match and reset to
		/// 0 by a new search, by opening the window, or when nothing is found.
		/// </summary>
		private int lastFound	= 0;

		/// <summary>
		/// The status window appears before the controls are built and is hidden only after StartUp
		/// has finished loading everything.
		/// </summary>
		public FormMain()
		{
			// inicializace formulare
			ShowHideLoad("Inicializace...");
			InitializeComponent();
			StartUp();
			ShowHideLoad("");
		}

		#region === POMOCNE FUNKCE GUI ===

		/// <summary>
		/// A non-empty status shows the window with that text, and an empty one hides it. The empty
		/// call depends on an earlier non-empty call having created frmStatus.
		/// </summary>
		private void ShowHideLoad( string status )
		{
			if (status != "")
			{
				if (frmStatus == null)
				{
					frmStatus				= new FrmStatus();
				}
				frmStatus.Show();
				frmStatus.SetStatus(status);
			}
			else
			{
				frmStatus.Hide();
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tpTask = new System.Windows.Forms.TabPage();
			this.rtbTasks = new System.Windows.Forms.RichTextBox();
			this.tpSetup = new System.Windows.Forms.TabPage();
			this.lvEvents = new System.Windows.Forms.ListView();
			this.conMenu = new System.Windows.Forms.ContextMenu();
			this.cmiRefEvents = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.cmiNewEvent = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.cmiView1 = new System.Windows.Forms.MenuItem();
			this.cmiView2 = new System.Windows.Forms.MenuItem();
			this.cmiView3 = new System.Windows.Forms.MenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.bSettings = new System.Windows.Forms.Button();
			this.lInfo2 = new System.Windows.Forms.Label();
			this.lInfo1 = new System.Windows.Forms.Label();
			this.lInfoEv = new System.Windows.Forms.Label();
			this.chbEventsON = new System.Windows.Forms.CheckBox();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.pInfo = new System.Windows.Forms.Panel();
			this.lInfo = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miSettings = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.miAkt = new System.Windows.Forms.MenuItem();
			this.miSaveAll = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.miEnd = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miFceTempNew = new System.Windows.Forms.MenuItem();
			this.miFceTempEnd = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.miFceRename = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.miSearch = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.miTab1 = new System.Windows.Forms.MenuItem();
			this.miTab2 = new System.Windows.Forms.MenuItem();
			this.miTabLast = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.miTabLeft = new System.Windows.Forms.MenuItem();
			this.miTabRight = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.miUdal_New = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miSetWrap = new System.Windows.Forms.MenuItem();
			this.miSetText = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.miOApp = new System.Windows.Forms.MenuItem();
			this.imgListBig = new System.Windows.Forms.ImageList(this.components);
			this.miSetForm = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.tcMain.SuspendLayout();
			this.tpTask.SuspendLayout();
			this.tpSetup.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcMain
			// 
			this.tcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcMain.Controls.Add(this.tpTask);
			this.tcMain.Controls.Add(this.tpSetup);
			this.tcMain.ImageList = this.imgList;
			this.tcMain.Location = new System.Drawing.Point(0, 8);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(688, 476);
			this.tcMain.TabIndex = 0;
			this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
			// 
			// tpTask
			// 
			this.tpTask.BackColor = System.Drawing.SystemColors.Control;
			this.tpTask.Controls.Add(this.rtbTasks);
			this.tpTask.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpTask.Location = new System.Drawing.Point(4, 23);
			this.tpTask.Name = "tpTask";
			this.tpTask.Size = new System.Drawing.Size(680, 449);
			this.tpTask.TabIndex = 0;
			this.tpTask.Text = "=== Úkoly ===";
			this.tpTask.ToolTipText = "System";
			// 
			// rtbTasks
			// 
			this.rtbTasks.AcceptsTab = true;
			this.rtbTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbTasks.DetectUrls = false;
			this.rtbTasks.Font = new System.Drawing.Font("Lucida Console", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.rtbTasks.HideSelection = false;
			this.rtbTasks.Location = new System.Drawing.Point(0, 0);
			this.rtbTasks.Name = "rtbTasks";
			this.rtbTasks.Size = new System.Drawing.Size(680, 446);
			this.rtbTasks.TabIndex = 0;
			this.rtbTasks.Text = "";
			this.rtbTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbTasks_KeyDown);
			this.rtbTasks.TextChanged += new System.EventHandler(this.rtbTasks_TextChanged);
			// 
			// tpSetup
			// 
			this.tpSetup.Controls.Add(this.lvEvents);
			this.tpSetup.Controls.Add(this.groupBox1);
			this.tpSetup.Location = new System.Drawing.Point(4, 23);
			this.tpSetup.Name = "tpSetup";
			this.tpSetup.Size = new System.Drawing.Size(680, 449);
			this.tpSetup.TabIndex = 1;
			this.tpSetup.Text = "=== Události ===";
			this.tpSetup.ToolTipText = "System";
			// 
			// lvEvents
			// 
			this.lvEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvEvents.AutoArrange = false;
			this.lvEvents.BackColor = System.Drawing.SystemColors.Window;
			this.lvEvents.ContextMenu = this.conMenu;
			this.lvEvents.Location = new System.Drawing.Point(8, 8);
			this.lvEvents.Name = "lvEvents";
			this.lvEvents.Size = new System.Drawing.Size(664, 336);
			this.lvEvents.TabIndex = 3;
			this.lvEvents.DoubleClick += new System.EventHandler(this.lvEvents_DoubleClick);
			this.lvEvents.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvEvents_MouseUp);
			// 
			// conMenu
			// 
			this.conMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.cmiRefEvents,
																					this.menuItem12,
																					this.cmiNewEvent,
																					this.menuItem2,
																					this.cmiView1,
																					this.cmiView2,
																					this.cmiView3});
			// 
			// cmiRefEvents
			// 
			this.cmiRefEvents.Index = 0;
			this.cmiRefEvents.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.cmiRefEvents.Text = "Refresh";
			this.cmiRefEvents.Click += new System.EventHandler(this.cmiRefEvents_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 1;
			this.menuItem12.Text = "-";
			// 
			// cmiNewEvent
			// 
			this.cmiNewEvent.Index = 2;
			this.cmiNewEvent.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.cmiNewEvent.Text = "Nová událost";
			this.cmiNewEvent.Click += new System.EventHandler(this.cmiNewEvent_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// cmiView1
			// 
			this.cmiView1.Index = 4;
			this.cmiView1.Text = "Detaily";
			this.cmiView1.Click += new System.EventHandler(this.cmiView1_Click);
			// 
			// cmiView2
			// 
			this.cmiView2.Index = 5;
			this.cmiView2.Text = "Standard";
			this.cmiView2.Click += new System.EventHandler(this.cmiView2_Click);
			// 
			// cmiView3
			// 
			this.cmiView3.Index = 6;
			this.cmiView3.Text = "Velké";
			this.cmiView3.Click += new System.EventHandler(this.cmiView3_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.bSettings);
			this.groupBox1.Controls.Add(this.lInfo2);
			this.groupBox1.Controls.Add(this.lInfo1);
			this.groupBox1.Controls.Add(this.lInfoEv);
			this.groupBox1.Controls.Add(this.chbEventsON);
			this.groupBox1.Location = new System.Drawing.Point(8, 352);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(664, 88);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Informace";
			// 
			// bSettings
			// 
			this.bSettings.Location = new System.Drawing.Point(8, 56);
			this.bSettings.Name = "bSettings";
			this.bSettings.Size = new System.Drawing.Size(184, 23);
			this.bSettings.TabIndex = 8;
			this.bSettings.Text = "Nastavení";
			this.bSettings.Click += new System.EventHandler(this.bSettings_Click);
			// 
			// lInfo2
			// 
			this.lInfo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lInfo2.Location = new System.Drawing.Point(208, 38);
			this.lInfo2.Name = "lInfo2";
			this.lInfo2.Size = new System.Drawing.Size(440, 16);
			this.lInfo2.TabIndex = 5;
			this.lInfo2.Text = "Doba běhu:";
			// 
			// lInfo1
			// 
			this.lInfo1.Location = new System.Drawing.Point(8, 38);
			this.lInfo1.Name = "lInfo1";
			this.lInfo1.Size = new System.Drawing.Size(184, 16);
			this.lInfo1.TabIndex = 0;
			this.lInfo1.Text = "Velikost temp souboru: ";
			// 
			// lInfoEv
			// 
			this.lInfoEv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lInfoEv.Location = new System.Drawing.Point(8, 20);
			this.lInfoEv.Name = "lInfoEv";
			this.lInfoEv.Size = new System.Drawing.Size(504, 16);
			this.lInfoEv.TabIndex = 6;
			this.lInfoEv.Text = "Události:";
			// 
			// chbEventsON
			// 
			this.chbEventsON.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chbEventsON.Checked = true;
			this.chbEventsON.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbEventsON.Location = new System.Drawing.Point(544, 20);
			this.chbEventsON.Name = "chbEventsON";
			this.chbEventsON.Size = new System.Drawing.Size(112, 16);
			this.chbEventsON.TabIndex = 7;
			this.chbEventsON.Text = "Události zapnuty";
			this.chbEventsON.CheckedChanged += new System.EventHandler(this.chbEventsON_CheckedChanged);
			// 
			// imgList
			// 
			this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imgList.ImageSize = new System.Drawing.Size(16, 16);
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pInfo
			// 
			this.pInfo.Controls.Add(this.lInfo);
			this.pInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pInfo.Location = new System.Drawing.Point(0, 0);
			this.pInfo.Name = "pInfo";
			this.pInfo.Size = new System.Drawing.Size(688, 8);
			this.pInfo.TabIndex = 1;
			// 
			// lInfo
			// 
			this.lInfo.Location = new System.Drawing.Point(8, 8);
			this.lInfo.Name = "lInfo";
			this.lInfo.Size = new System.Drawing.Size(272, 16);
			this.lInfo.TabIndex = 3;
			this.lInfo.Text = "Info";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.menuItem3,
																					 this.menuItem11,
																					 this.menuItem4,
																					 this.menuItem8});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miSettings,
																					  this.menuItem13,
																					  this.miAkt,
																					  this.miSaveAll,
																					  this.menuItem6,
																					  this.miEnd});
			this.menuItem1.Text = "Hlavní";
			// 
			// miSettings
			// 
			this.miSettings.Index = 0;
			this.miSettings.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.miSettings.Text = "Nastavení";
			this.miSettings.Click += new System.EventHandler(this.miSettings_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 1;
			this.menuItem13.Text = "-";
			// 
			// miAkt
			// 
			this.miAkt.Index = 2;
			this.miAkt.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miAkt.Text = "Aktualizace";
			this.miAkt.Click += new System.EventHandler(this.miAkt_Click);
			// 
			// miSaveAll
			// 
			this.miSaveAll.Index = 3;
			this.miSaveAll.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.miSaveAll.Text = "Uložení";
			this.miSaveAll.Click += new System.EventHandler(this.miSaveAll_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "-";
			// 
			// miEnd
			// 
			this.miEnd.Index = 5;
			this.miEnd.Text = "Konec";
			this.miEnd.Click += new System.EventHandler(this.miEnd_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miFceTempNew,
																					  this.miFceTempEnd,
																					  this.menuItem5,
																					  this.miFceRename,
																					  this.menuItem7,
																					  this.miSearch,
																					  this.menuItem9,
																					  this.miTab1,
																					  this.miTab2,
																					  this.miTabLast,
																					  this.menuItem10,
																					  this.miTabLeft,
																					  this.miTabRight});
			this.menuItem3.Text = "Funkce";
			// 
			// miFceTempNew
			// 
			this.miFceTempNew.Index = 0;
			this.miFceTempNew.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.miFceTempNew.Text = "Nový temp";
			this.miFceTempNew.Click += new System.EventHandler(this.miFceTempNew_Click);
			// 
			// miFceTempEnd
			// 
			this.miFceTempEnd.Index = 1;
			this.miFceTempEnd.Shortcut = System.Windows.Forms.Shortcut.F4;
			this.miFceTempEnd.Text = "Zavřít temp";
			this.miFceTempEnd.Click += new System.EventHandler(this.miFceTempEnd_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// miFceRename
			// 
			this.miFceRename.Index = 3;
			this.miFceRename.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.miFceRename.Text = "Nastavit temp";
			this.miFceRename.Click += new System.EventHandler(this.miFceRename_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 4;
			this.menuItem7.Text = "-";
			// 
			// miSearch
			// 
			this.miSearch.Index = 5;
			this.miSearch.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.miSearch.Text = "Hledat...";
			this.miSearch.Click += new System.EventHandler(this.miSearch_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 6;
			this.menuItem9.Text = "-";
			// 
			// miTab1
			// 
			this.miTab1.Index = 7;
			this.miTab1.Shortcut = System.Windows.Forms.Shortcut.Ctrl1;
			this.miTab1.Text = "Tab úkolů";
			this.miTab1.Click += new System.EventHandler(this.miTab1_Click);
			// 
			// miTab2
			// 
			this.miTab2.Index = 8;
			this.miTab2.Shortcut = System.Windows.Forms.Shortcut.Ctrl2;
			this.miTab2.Text = "Tab správy";
			this.miTab2.Click += new System.EventHandler(this.miTab2_Click);
			// 
			// miTabLast
			// 
			this.miTabLast.Index = 9;
			this.miTabLast.Shortcut = System.Windows.Forms.Shortcut.Ctrl3;
			this.miTabLast.Text = "Tab na konci řady";
			this.miTabLast.Click += new System.EventHandler(this.miTabLast_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 10;
			this.menuItem10.Text = "-";
			// 
			// miTabLeft
			// 
			this.miTabLeft.Index = 11;
			this.miTabLeft.Shortcut = System.Windows.Forms.Shortcut.AltF1;
			this.miTabLeft.Text = "Posun tabem doleva";
			this.miTabLeft.Click += new System.EventHandler(this.miTabLeft_Click);
			// 
			// miTabRight
			// 
			this.miTabRight.Index = 12;
			this.miTabRight.Shortcut = System.Windows.Forms.Shortcut.AltF2;
			this.miTabRight.Text = "Posun tabem doprava";
			this.miTabRight.Click += new System.EventHandler(this.miTabRight_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 2;
			this.menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miUdal_New});
			this.menuItem11.Text = "Události";
			// 
			// miUdal_New
			// 
			this.miUdal_New.Index = 0;
			this.miUdal_New.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.miUdal_New.Text = "Nová událost";
			this.miUdal_New.Click += new System.EventHandler(this.miUdal_New_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miSetForm,
																					  this.menuItem15,
																					  this.miSetWrap,
																					  this.miSetText});
			this.menuItem4.Text = "Nastavení";
			// 
			// miSetWrap
			// 
			this.miSetWrap.Checked = true;
			this.miSetWrap.Index = 2;
			this.miSetWrap.Text = "Zalamování";
			this.miSetWrap.Click += new System.EventHandler(this.miSetWrap_Click);
			// 
			// miSetText
			// 
			this.miSetText.Checked = true;
			this.miSetText.Index = 3;
			this.miSetText.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.miSetText.Text = "Vkládat jako TEXT";
			this.miSetText.Click += new System.EventHandler(this.miSetText_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 4;
			this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miOApp});
			this.menuItem8.Text = "Nápověda";
			// 
			// miOApp
			// 
			this.miOApp.Index = 0;
			this.miOApp.Text = "O Aplikaci";
			this.miOApp.Click += new System.EventHandler(this.miOApp_Click);
			// 
			// imgListBig
			// 
			this.imgListBig.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imgListBig.ImageSize = new System.Drawing.Size(68, 68);
			this.imgListBig.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListBig.ImageStream")));
			this.imgListBig.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// miSetForm
			// 
			this.miSetForm.Index = 0;
			this.miSetForm.Text = "Formulář nastavení";
			this.miSetForm.Click += new System.EventHandler(this.miSetForm_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 1;
			this.menuItem15.Text = "-";
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 481);
			this.Controls.Add(this.pInfo);
			this.Controls.Add(this.tcMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "FormMain";
			this.Text = "IxdaVan";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
			this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
			this.tcMain.ResumeLayout(false);
			this.tpTask.ResumeLayout(false);
			this.tpSetup.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.pInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region === SERVISNI FUNKCE ===

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Starts the message loop with the main window; the program ends when that window
			// really closes.
			Application.Run(new FormMain());
		}


		/// <summary>
		/// Inicializace aplikace pri startu
		/// </summary>
		private void StartUp()
		{
			// Captured first so the running time shown later covers the whole startup.
			startAt				= DateTime.Now;
			rnd					= new Random( Environment.TickCount );

			// Defaults come first. DirWork is replaced by the registry value right after, and that
			// value may be empty, which triggers the default branch below.
			App.FileTaskList	= "";
			App.DirWork			= Application.StartupPath;
			App.AppFontFamily	= App.CfgFontFamily;
			App.AppFontSize		= App.CfgFontSize;

			// Each numeric and boolean setting is parsed in its own try, so a missing or invalid
			// registry value leaves the default already held in App.
			NLRegs regs			= new NLRegs(App.AppRegPath);
			App.DirWork			= regs.LoadReg(App.Reg_DirWork);

			string getRes		= regs.LoadReg(App.Reg_AppFont);
			if (getRes != String.Empty)
			{
				App.AppFontFamily	= getRes;
			}

			getRes				= regs.LoadReg(App.Reg_AppFontSize);
			try
			{
				if (getRes != String.Empty) 
					App.AppFontSize = int.Parse(getRes);
			}
			catch{}

			try
			{
				App.setTimerMain	= int.Parse(regs.LoadReg(App.Reg_TimerMain));
			}
			catch{}

			try
			{
				App.setTimerSave	= int.Parse(regs.LoadReg(App.Reg_TimerSave));
			}
			catch{}

			try
			{
				App.BackupSystem= bool.Parse(regs.LoadReg(App.Reg_Backup));
			}
			catch{}

			// DefaultNastaveni
			if (App.DirWork == string.Empty)
			{
				// With no work directory, the status window is hidden so the message box is not
				// covered. The work directory then falls back to the startup path, and a default
				// colouring script is built from if_text, if_short, if_toend and set_event rules.
				ShowHideLoad("");
				string msgInfo = "Nelze načíst pracovní adresář aplikace. Bude nastaven výchozí, to znamená: \r\n\r\n";
				msgInfo += "1. Bude resetován na adresář, odkud je spouštěna aplikace.\r\n";
				msgInfo += "2. Temp soubor bude vytvořen prázdný.\r\n\r\n";
				msgInfo += "Pro změnu je třeba: \r\n";
				msgInfo += "1. Vyplnit WORK-DIR adresářem kde je viontaskman.dat a defaultní task_2007.txt \r\n";
				msgInfo += "2. Vypnout a zase zapnout aplikaci. Změny by se měly projevit.";
				
				this.ShowMessage(msgInfo, "Informace po spuštění", true);

				App.DirWork			= Application.StartupPath;
				StringBuilder mySb	= new StringBuilder();
				
				mySb.Append( "// skript pro definici funkce TaskManageru :-)\r\n" );
				mySb.Append( "// \r\n" );
				mySb.Append( "// vybarvi text mezi temito dvema tagy \r\n" );
				mySb.Append( "if_text( \"@@@@@\", \"@@@@@\", #AA0000, BOLD ); \r\n" );
				mySb.Append( "if_text( \"### \", \" ###\", #0a4f3a, BOLD ); \r\n" );
				mySb.Append( "if_text( \"## \", \" ##\", #555555, BOLD ); \r\n" );
				mySb.Append( " \r\n" );

				mySb.Append( "// vybarvi od tohoto tagu po definovanou delku \r\n" );
				mySb.Append( "if_short( \"{\", 1, #AA0000, BOLD ); \r\n" );
				mySb.Append( "if_short( \"}\", 1, #AA0000, BOLD ); \r\n" );
				mySb.Append( " \r\n" );

				mySb.Append( "// vybarvi od tohoto tagu do jednoho z moznych znaku \r\n" );
				mySb.Append( "if_toend( \"::_\", \"\", #30a7fe, BOLD ); \r\n" );
				mySb.Append( "if_toend( \"-_\", \"\", #d2691e, BOLD ); \r\n" );
				mySb.Append( "if_toend( \"--_\", \"\", #4b0082, BOLD ); \r\n" );
				mySb.Append( "if_toend( \"---_\", \"\", #2e8b57, null ); \r\n" );
				mySb.Append( "if_toend( \"+-_\", \"\", #ffbb99, BOLD ); \r\n" );
				mySb.Append( "if_toend( \"!-_\", \"\", #ee0000, BOLD ); \r\n" );
				mySb.Append( "if_toend( \"!!!_\", \"\", #dd0000, BOLD ); \r\n" );
				mySb.Append( "if_toend( \":i_\", \"\", #00aaaa, BOLD ); \r\n" );
				mySb.Append( "if_toend( \"EVENT:_\", \"\", #0000AA, BOLD ); \r\n" );
				mySb.Append( " \r\n" );

				mySb.Append( "set_event( \"+=\", #ff0000 ); \r\n" );
				mySb.Append( "if_toend( \"+=_\", \"\", #909090, BOLD ); \r\n" );

				// Flag 0 marks the script and flag 1 marks the task list (the same numbers SaveAll
				// tests), so the next save writes both default files.
				App.SetScript	= mySb.ToString();
				App.DataChanged(0);
				App.DataChanged(1);
			}

			// Paths are set before InitCFG reads App.FileCfgTemp and are set again after it.
			App.InitPaths();
			InitCFG();
			App.InitPaths();

			// backup system
			App.CanBackupSystem		= true;
			// A missing backup directory makes backups both off and unavailable. If the user
			// agrees, the directory is created, backups become available and on, and
			// Backuping(true) runs at once. If creation throws, they stay unavailable and the
			// error is shown.
			if (!Directory.Exists(App.DirBackup))
			{
				App.BackupSystem		= false;
				App.CanBackupSystem		= false;
				if ( NLWinForms.MessageAnoNe("Nebyl dosud spuštěn zálohovací systém - jeho použití je VELMI doporučeno.\r\n\r\nChcete tento systém nyní aktivovat ?", "Spuštění zálohovacího systému", false) )
				{
					try
					{
						Directory.CreateDirectory(App.DirBackup);
						App.BackupSystem		= true;
						App.CanBackupSystem		= true;
						App.Backuping(true);
					}
					catch(Exception ex)
					{
						NLWinForms.MessageError("Chyba při inicializaci zálohovacího systému\r\n\r\n Exception: "+ex.Message);
					}
				}
			}
			
			// Backups are still off here: if they are available the user is offered to switch them
			// on, and otherwise only a warning is shown.
			if (!App.BackupSystem)
			{
				if (App.CanBackupSystem)
				{
					if ( NLWinForms.MessageAnoNe("Zálohovací systém je nyní vypnutý - jeho použití je VELMI doporučeno.\r\n\r\nChcete tento systém nyní zapnout ?", "Spuštění zálohovacího systému", false) )
					{
						App.BackupSystem		= true;
						App.Backuping(true);
					}
				}
				else
				{
					NLWinForms.MessageWarning("UPOZORNĚNÍ: Zálohovací systém je nyní vypnutý a z důvodu nějaké chyby nemůže být spuštěn, zkuste restartovat tuto aplikaci.");
				}
			}
			

			// Font and wrap are applied before the text loads. tpTask.Tag holds the task box so
			// that GetSelectedRTB(null) can return it while the task tab is selected.
			rtbTasks.Font		= new Font(App.AppFontFamily, App.AppFontSize);
			rtbTasks.WordWrap	= miSetWrap.Checked;
			tpTask.Tag		= rtbTasks;
			try
			{
				// Both files load in one try block, so a failure in the task list also skips the
				// script load.
				rtbTasks.Text	= NLFiles.LoadTextFile(App.FileTaskList);
				App.SetScript	= NLFiles.LoadTextFile(App.FileScript);
			}
			catch(Exception ex)
			{
				NLWinForms.MessageError(String.Format("Chyba při čtení souborů: {0}, {1}\r\n\r\n Exception: {2}", App.FileTaskList, App.FileScript, ex.Message));
			}

			// Mono's RichTextBox drops the colours it was given before its handle was made
			IntPtr rtbHandle	= rtbTasks.Handle;
			// AktualizeColors compiles App.SetScript and colours the task list, so it must run
			// after both files have loaded.
			AktualizeColors();
			RefreshAppLabel();
			RefreshSysInfo();
			EventsRefresh();
			App.AddLog("VTM úspěšně nastartován. Stav systému zálohování: "+ App.BackupSystem.ToString());

			// Minutes become milliseconds: 5 gives 300000. A value of 0 still sets an interval of
			// 1, but the timer is not started, so the periodic refresh stays off.
			timerMain			= new Timer();
			timerMain.Tick		+= new EventHandler(timerMain_Tick);
			timerMain.Interval	= Math.Max(App.setTimerMain*60*1000, 1); // minuty (Interval 0 neni dovolen)
			if (App.setTimerMain != 0) timerMain.Start();

			timerEvents			= new Timer();
			timerEvents.Tick	+= new EventHandler(timerEvents_Tick);
			// The event timer always runs; the events checkbox is tested on each tick instead.
			timerEvents.Interval= event_sec*1000; // sekundy
			timerEvents.Start(); 

			timerSave			= new Timer();
			timerSave.Tick		+= new EventHandler(timerSave_Tick);
			timerSave.Interval	= Math.Max(App.setTimerSave*60*1000, 1); // minuty (Interval 0 neni dovolen)
			if (App.setTimerSave != 0) timerSave.Start();
		}

		/// <summary>
		/// Inicializace CFG souboru.
		/// </summary>
		private void InitCFG()
		{
			// pokud neexistuje, vytvorim default

			App.MyCfg			= (CfgItem) NLFiles.LoadBinaryFile(App.FileCfgTemp);
			// A missing or unreadable config file leaves null here, and a fresh CfgItem takes its
			// place.
			if (App.MyCfg == null)
			{
				App.MyCfg			= new CfgItem();
			}
			
			// Guarantees a list so later loops and counts over events never meet null.
			if (App.MyCfg.events == null)
				App.MyCfg.events	= new ArrayList();

			// inicializace existujicich tempu
			foreach (TempItem tmp in App.MyCfg.temps)
			{
				// External temps take their text from their own file. A read error puts an error
				// line into the content, so one bad file does not stop startup.
				if ( tmp.IsExternal() )
				{
					try
					{
						tmp.Content		= NLFiles.LoadTextFile(tmp.fileName);
					}
					catch(Exception ex)
					{
						tmp.Content		= String.Format("ERROR TempItem: {0}", ex.Message);
					}
				}
				
				// Freshly loaded content counts as unchanged. Passing the existing item to AddTemp
				// builds its tab without adding it to temps a second time.
				tmp.changed				= false;
				AddTemp(tmp);
			}

			// obnova velikosti okna
			SetAppWindowSize();
		}

		/// <summary>
		/// Nahrazeni konce radku v pripade, ze by pretekl z textboxu v aplikaci.
		/// </summary>
		/// <param name="obsah"></param>
		/// <returns></returns>
		private string GetTxtObsah(string obsah)
		{
			// Text that already has any carriage return is kept as it is; otherwise each newline
			// becomes a CRLF, so "a\nb" becomes "a\r\nb".
			if (obsah.IndexOf("\r") != -1)
				return obsah;

			return obsah.Replace("\n", "\r\n");
		}

		private void Ending()
		{
			// The work directory is stored with a trailing backslash ("C:\Data" becomes
			// "C:\Data\"). Then every setting StartUp reads from the registry is written back.
			string wkDr		= App.DirWork;
			if (!wkDr.EndsWith("\\")) wkDr = String.Format("{0}\\", wkDr);
			
			NLRegs regs		= new NLRegs(App.AppRegPath);
			regs.SaveReg(App.Reg_DirWork, wkDr);
			regs.SaveReg(App.Reg_AppFont, App.AppFontFamily);
			regs.SaveReg(App.Reg_AppFontSize, App.AppFontSize);
			regs.SaveReg(App.Reg_TimerMain, App.setTimerMain);
			regs.SaveReg(App.Reg_TimerSave, App.setTimerSave);
			regs.SaveReg(App.Reg_Backup, App.BackupSystem);
		}

		/// <summary>
		/// Obslouzeni GUI pri ukladani.
		/// </summary>
		/// <param name="complete"></param>
		/// <param name="show"></param>
		private void SaveAll(bool complete, bool show, bool hardSave)
		{
			// Registry settings are written on every save, even a partial one.
			RefreshAppLabel();
			Ending();

			// showhide
			if (show)
				ShowHideLoad("Ukládání aktuálních dat...");

			// ukladani progtype
			if (App.IsChanged(0))
			{
				// Written only when flag 0 (the script) is set; flag 1 below covers the task list.
				NLFiles.SaveFile(App.FileScript, App.SetScript);
			}

			// ukladani task list
			if (App.IsChanged(1))
			{
				NLFiles.SaveFile(App.FileTaskList, GetTxtObsah(rtbTasks.Text));
			}

			// An external temp is written back to its own file only when it is marked changed and
			// its text is non-empty; it is then marked clean.
			foreach (TempItem tmp in App.MyCfg.temps)
			{
				if (tmp.IsExternal() && tmp.changed && tmp.Content.Length > 0)
				{
					NLFiles.SaveFile(tmp.fileName, GetTxtObsah(tmp.Content));
					tmp.changed				= false;
				}
			}

			// cele ukladani
			if (complete == true)
			{
				// A complete save also records the window geometry and writes the whole config,
				// including internal temps and events, as one binary file.
				GetAppWindowSize();
				NLFiles.SaveBinaryFile(App.FileCfgTemp, App.MyCfg);
			}

			if (show)
				ShowHideLoad("");
		}

		private void CatchCtrlV(KeyEventArgs e)
		{
			// When "insert as TEXT" is checked, Ctrl+V first replaces the clipboard with its plain
			// string form, so the paste that follows carries no formatting. If the clipboard holds
			// no string, the exception is swallowed and the paste goes ahead unchanged.
			if (miSetText.Checked)
			{
				if (e.Control && e.KeyCode == Keys.V)
				{
					// jede
					try
					{
						string ret	= Clipboard.GetDataObject().GetData( typeof(string) ).ToString();
						Clipboard.SetDataObject( ret, true );
					}
					catch{}
				}
			}
			
			// Escape handling also runs for keys typed in the text boxes.
			CatchEscape(e);
		}

		private void CatchEscape(KeyEventArgs e)
		{
			// Escape hides the search window and minimizes the main window; minimizing then
			// triggers the quick save in FormMain_SizeChanged.
			if (e.KeyCode == Keys.Escape)
			{
				if (frmSearch != null)
					frmSearch.Hide();

				// hide window
				if (this.WindowState != FormWindowState.Minimized)
					this.WindowState	= FormWindowState.Minimized;

			}
		}

		/// <summary>
		/// ulozi dimenze aplikace do CFG
		/// </summary>
		private void GetAppWindowSize()
		{
			// Called by a complete SaveAll just before the config is written, so the size,
			// position and selected tab are restored on the next start.
			App.MyCfg.app_width			= this.Width;
			App.MyCfg.app_height		= this.Height;
			App.MyCfg.app_x				= this.Location.X;
			App.MyCfg.app_y				= this.Location.Y;
			App.MyCfg.app_stav2			= tcMain.SelectedIndex;
		}

		/// <summary>
		/// Nacte dimenze aplikace do okna
		/// </summary>
		private void SetAppWindowSize()
		{
			// The saved geometry is applied only when the width is over 50 and the height is at
			// least 50. A saved tab index that no longer exists throws, and the catch leaves the
			// defaults.
			try
			{
				// Mono's scaling on load grows a saved size at every start and pushes the
				// events tab's controls out of sight: keep the designed sizes
				AutoScale	= false;
				// sanity check
				if (App.MyCfg.app_width > 50 && App.MyCfg.app_height >= 50)
				{
					Size		= new Size(App.MyCfg.app_width, App.MyCfg.app_height);
					Location	= new Point(App.MyCfg.app_x, App.MyCfg.app_y);
					tcMain.SelectedIndex = App.MyCfg.app_stav2;
				}
			}
			catch{}
		}

		/// <summary>
		/// Inicializace barvicek
		/// </summary>
		private void AktualizeColors()
		{
			// The script is compiled first because the colouring uses the compiled rules. Only the
			// task list is coloured.
			LibCompile.CompileScript();
			LibCompile.ColorizedRtb( ref rtbTasks );
		}

		private void AktualizeFont()
		{
			rtbTasks.Font		= new Font(App.AppFontFamily, App.AppFontSize);
			// Each temp tab's text box is its first control and gets the same Font object as the
			// task list.
			foreach (TabPage tp in tcMain.TabPages)
			{
				if (tp.Tag is TempItem)
					tp.Controls[0].Font	= rtbTasks.Font;
			}
			// a new font drops the colours of the task list (Mono), so colour it again
			LibCompile.ColorizedRtb( ref rtbTasks );
		}

		#endregion

		#region === GUI ===

		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Without the __canEnd flag, closing the window only minimizes it, and no full save
			// happens.
			if (__canEnd == false)
			{
				e.Cancel		= true;
				this.WindowState= FormWindowState.Minimized;
				return;
			}

			// A real close does a complete save while showing the status window.
			SaveAll(true, true, false);
		}

		private void FormMain_SizeChanged(object sender, System.EventArgs e)
		{
			// Minimizing recolours the task list and saves the changed files without writing the
			// config and without showing the status window.
			if (this.WindowState == FormWindowState.Minimized)
			{
				LibCompile.ColorizedRtb( ref rtbTasks );
				SaveAll(false,false, false);
			}
		}

		private void FormMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			CatchEscape(e);
		}

		private void chbWrap_CheckedChanged(object sender, System.EventArgs e)
		{
			// Called by miSetWrap_Click after it toggles the check mark; only the task list box
			// follows it.
			rtbTasks.WordWrap	= miSetWrap.Checked;
		}

		private void chbEventsON_CheckedChanged(object sender, System.EventArgs e)
		{
			RefreshAppLabel();
		}

		private void bSettings_Click(object sender, System.EventArgs e)
		{
			Settings();
		}

		private void rtbMy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			CatchCtrlV(e);
		}

		private void rtbMy_TextChanged(object sender, System.EventArgs e)
		{
			// The box's Tag is its TabPage and the page's Tag is its TempItem, both set by
			// AddTemp. The size is counted in characters.
			RichTextBox rtbMy	= (RichTextBox)sender;
			TempItem myTemp		= (TempItem)((TabPage)rtbMy.Tag).Tag;

			myTemp.Content		= rtbMy.Text;
			myTemp.size			= rtbMy.Text.Length;
			myTemp.dchanged		= DateTime.Now;
			myTemp.changed		= true;
		}

		private void rtbTasks_TextChanged(object sender, System.EventArgs e)
		{
			// Marks the task list (flag 1) so the next SaveAll writes it.
			App.DataChanged(1);
		}

		private void rtbTasks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			CatchCtrlV(e);
		}

		private void miEnd_Click(object sender, System.EventArgs e)
		{
			__canEnd		= true;
			this.Close();
		}

		private void miSaveAll_Click(object sender, System.EventArgs e)
		{
			SaveAll(true, true, false);
		}

		private void miAkt_Click(object sender, System.EventArgs e)
		{
			AktualizeColors();
		}

		private void miSettings_Click(object sender, System.EventArgs e)
		{
			Settings();
		}

		private void miSetForm_Click(object sender, System.EventArgs e)
		{
			Settings();
		}

		private void miFceTempNew_Click(object sender, System.EventArgs e)
		{
			AddTemp(null);
		}

		private void miFceTempEnd_Click(object sender, System.EventArgs e)
		{
			TabPage selTabPage		= tcMain.SelectedTab;
			if (selTabPage == null)
				return;

			TempItem ti			= null;
			try
			{
				// The task tab's Tag is a RichTextBox, so this cast throws and the handler
				// returns. The events tab has no Tag, so ti stays null and RemoveTemp ignores it.
				ti = (TempItem) selTabPage.Tag;
			}
			catch { return; }

			// je to temp ten co je tag ?
			RemoveTemp(ti);
		}

		private void miFceRename_Click(object sender, System.EventArgs e)
		{
			TabPage selTabPage		= tcMain.SelectedTab;
			TempItem ti				= selTabPage.Tag as TempItem;
			if (ti == null)
				return;

			// The dialog starts with the current name, file and colouring state. An empty name on
			// return means nothing is changed.
			FrmRenameTab frmMy		= new FrmRenameTab(selTabPage.Text, ti.fileName, ti.status);
			frmMy.Location			= new Point(tcMain.Location.X+20, tcMain.Location.Y+10);
			frmMy.ShowDialog(this);

			if (frmMy.GetName != String.Empty)
			{
				ti.tempName			= frmMy.GetName;
				ti.fileName			= frmMy.GetExtFile;
				ti.status			= frmMy.GetKolorizace;
				selTabPage.Text		= frmMy.GetName;
			}
		}

		private void miTab1_Click(object sender, System.EventArgs e)
		{
			tcMain.SelectedIndex = 0;
		}

		private void miTab2_Click(object sender, System.EventArgs e)
		{
			tcMain.SelectedIndex = 1;
		}
		
		private void miTabLast_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The last page is always at Count - 1; the catch only guards the assignment.
				tcMain.SelectedIndex = tcMain.TabPages.Count-1;
			}
			catch{}
		}
		
		private void miTabLeft_Click(object sender, System.EventArgs e)
		{
			MoveTab(true);
		}

		private void miTabRight_Click(object sender, System.EventArgs e)
		{
			MoveTab(false);
		}

		private void miSetWrap_Click(object sender, System.EventArgs e)
		{
			// The menu check mark itself holds the wrap setting.
			miSetWrap.Checked	= !miSetWrap.Checked;
			chbWrap_CheckedChanged(sender, e);
		}

		private void miSetText_Click(object sender, System.EventArgs e)
		{
			miSetText.Checked	= !miSetText.Checked;
		}

		private void miOApp_Click(object sender, System.EventArgs e)
		{
			// Shows the version taken from App.MyVersion in an about box.
			string msg			= string.Format("IxdaVan v{0}\r\n\r\nCopyRight (C) Vionsoft, Jan Novak 2007.\r\n\r\nhttp://www.vionsoft.example", App.MyVersion);
			MessageBox.Show(this, msg, "O aplikaci", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void tcMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabPage sel			= tcMain.SelectedTab;
			// The fixed tabs carry no TempItem, so selecting them leaves App.SelectedTemp on the
			// last temp that was selected.
			TempItem ti			= sel.Tag as TempItem;
			if (ti == null)
				return;

			App.SelectedTemp	= ti;
			(sel.Controls[0]).Focus();
			RefreshAppLabel();
		}

		#endregion

		#region === MANAGER ===

        private string GetTempName()
		{
			// unikat : systemtick + random z _uniTempId
			long unitick= Environment.TickCount+_addTemp;
			// The name is "tp_" plus a random number from 0 to 9999 plus the hash string of the
			// tick count shifted by _addTemp. RemoveTemp later finds the page by this name through
			// tempRem.
			string unihh= unitick.ToString().GetHashCode().ToString();
			return String.Format("tp_{0}_{1}", rnd.Next(10000), unihh);
		}

		/// <summary>
		/// Prida novy temp.
		/// Pokud je fromTemp null, vytvori novy a zaradi do globalniho seznamu.
		/// </summary>
		/// <param name="fromTemp"></param>
		private void AddTemp(TempItem fromTemp)
		{
			// The id counter rises on every call, restored temps included, so new temps numbered
			// this session come after them.
			App.uniTempId++;
			_addTemp++;

			// dalsi tab
			if (fromTemp == null)
			{
				fromTemp				= new TempItem();
				fromTemp.tempId			= App.uniTempId;
				fromTemp.tempName		= String.Format("#{0}", App.uniTempId);
				fromTemp.dcreated		= DateTime.Now;
				fromTemp.dchanged		= DateTime.Now;
				fromTemp.Content		= "";
				// Only a new temp is added to the config list; restored ones are already in it.
				App.MyCfg.temps.Add(fromTemp);
			}

			TabPage me					= new TabPage(fromTemp.tempName);
			me.Name						= GetTempName();
			fromTemp.tempRem			= me.Name;

			me.Tag						= fromTemp;
			me.Size						= new Size(tcMain.Size.Width-6, tcMain.Size.Height-26);
			// Internal temps are shown with a "~" prefix ("#3" becomes "~#3"); external temps keep
			// their name as it is.
			if (!fromTemp.IsExternal() && !me.Text.StartsWith("~"))
				me.Text					= "~"+me.Text;

			RichTextBox rtb				= new RichTextBox();
			// The name is derived from tempId, and GetSelectedRTB finds the box by this name.
			rtb.Name					= GetNameRTB(fromTemp);
			rtb.Tag						= me;

			rtb.HideSelection			= false;
			rtb.DetectUrls				= false;
			rtb.AcceptsTab				= true;
			rtb.Location				= new Point(0,0);
			rtb.Size					= new Size(me.Width, me.Height);
			rtb.Anchor					= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			// All text boxes share the task list's Font object.
			rtb.Font					= rtbTasks.Font;
			// The text is set before the TextChanged handler is attached, so loading the content
			// does not mark the temp as changed.
			rtb.Text					= fromTemp.Content;
			fromTemp.dchanged			= DateTime.Now;
			rtb.TextChanged				+= new EventHandler(rtbMy_TextChanged);
			rtb.KeyDown					+= new KeyEventHandler(rtbMy_KeyDown);

			me.Controls.Clear();
			me.Controls.Add(rtb);

			tcMain.TabPages.Add(me);
			// Selecting the new tab raises tcMain_SelectedIndexChanged, which moves focus into it
			// and refreshes the title.
			tcMain.SelectedTab			= me;
			App.SelectedTemp			= fromTemp;
		}

		/// <summary>
		/// Vymaze tab s datama s cfg.
		/// </summary>
		/// <param name="ti"></param>
		private void RemoveTemp(TempItem ti)
		{
			int getIndex = -1;
			TabPage hledej = null;

			if (ti == null)
				return;

			// nemuzu smazat TODO tab a SYSTEM tab
			if (!ti.tempName.StartsWith("#") && ti.tempName.IndexOf("TEMP") == -1)
				return;

			// The page is found by the unique name GetTempName gave it, and getIndex ends at that
			// page's position.
			foreach (TabPage tp in tcMain.TabPages)
			{
				getIndex++;
				if (tp.Name == ti.tempRem)
				{
					hledej = tp;
					break;
				}
			}

			if (getIndex == -1 || hledej == null)
				return;

			// The selection is cleared so the title no longer reports the age of a deleted temp.
			if (App.SelectedTemp == hledej.Tag)
			{
				App.SelectedTemp		= null;
			}

			// The item leaves the saved config before its tab is removed.
			App.MyCfg.temps.Remove(hledej.Tag);
			// Mono fails when the selected last tab goes with the focus in it: select the one before
			tcMain.SelectedIndex	= getIndex-1;
			tcMain.TabPages.Remove(hledej);
			RefreshAppLabel();
		}

		/// <summary>
		/// Vrati jmeno RTB pro predany temp.
		/// </summary>
		/// <param name="temp"></param>
		private string GetNameRTB(TempItem temp)
		{
			// tempId 7 gives "rtbmy_7".
			return String.Format("rtbmy_{0}", temp.tempId);
		}

		/// <summary>
		/// Vrati RichTextBox na ktery se siroce pobiha uzivatel.
		/// Pokud predam null, tak se prohledava jen aktualni tab, jako dobre time saving technic.
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		private RichTextBox GetSelectedRTB(TempItem temp)
		{
			// With null, the selected tab decides: the task tab's Tag is its RichTextBox and is
			// returned directly, a temp tab's TempItem leads to the name search below, and the
			// events tab gives null.
			if (temp == null)
			{
				// dobre time saving

				if (tcMain.SelectedTab == null)
					return null;

				object o		= tcMain.SelectedTab.Tag;
				if (o is TempItem)
					temp		= (TempItem) o;
				
				if (o is RichTextBox)
					return (RichTextBox) o;

				if (temp == null)
					return null;
			}

			string rtbName		= GetNameRTB(temp);
			// Only each page's first control is checked. On the events page that is the ListView,
			// which the type test skips.
			foreach (TabPage tp in tcMain.TabPages)
			{
				Control ctt = tp.Controls[0];
				if (ctt != null && ctt.GetType() == typeof(RichTextBox))
				{
					RichTextBox rtb = (RichTextBox)ctt;
					if (rtb != null && rtb.Name == rtbName)
					{
						return rtb;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Vrati collection indexu na zaklade predaneho tabu
		/// </summary>
		/// <param name="page"></param>
		/// <returns></returns>
		private int TabFindIndex(TabPage page)
		{
			// Compares by reference and returns -1 when the page is not in the control.
			for (int i=0; i<tcMain.TabPages.Count ; i++)
			{
				if (tcMain.TabPages[i] == page)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Vrati collection indexu na zaklade predaneho TempItem
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		private int TempFindIndex(TempItem temp)
		{
			// Compares by reference and returns -1 when the item is not in the config list.
			for (int i=0; i<App.MyCfg.temps.Count ; i++)
			{
				if (App.MyCfg.temps[i] == temp)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Posune aktivni tabem doleva/doprava
		/// </summary>
		private void MoveTab(bool toLeft)
		{
			TabPage from		= tcMain.SelectedTab;
			if (from == null)
				return;
			// Pages whose tooltip is "System" (both fixed tabs) never move.
			if (from.ToolTipText.ToLower() == "system")
				return;

			int checkIdx		= TabFindIndex(from);
			int newIdx			= checkIdx;
			if (toLeft)
			{
				newIdx--;
				// A temp cannot move into the fixed positions: a tab at index 2 moving left would
				// reach 1 and is refused.
				if (newIdx < 2)
					return;
			}
			else
			{
				newIdx++;
				if (newIdx > tcMain.TabCount-1)
					return;
			}

			// Both pages are taken before the swap so that their Tags still match the original
			// positions.
			TabPage page1		= tcMain.TabPages[checkIdx];
			TabPage page2		= tcMain.TabPages[newIdx];
			
			// obracim
			// The tab pages are swapped first, and then the matching TempItems in App.MyCfg.temps
			// are swapped. This keeps the saved temp order the same as the visible tab order. Both
			// pages past index 1 are expected to carry a TempItem in Tag.
			tcMain.Controls.SetChildIndex(page1, newIdx);

			// refresh
			tcMain.Refresh();

			//
			// obracim uvnitr TempCfg
			//
			TempItem ti1		= (TempItem) page1.Tag;
			TempItem ti2		= (TempItem) page2.Tag;
			int cfgIdx1			= TempFindIndex(ti1);
			int cfgIdx2			= TempFindIndex(ti2);

			// Swapping the entries keeps the saved temp order the same as the visible tab order.
			App.MyCfg.temps[cfgIdx1]	= ti2;
			App.MyCfg.temps[cfgIdx2]	= ti1;

			// chci dal zustat ve select tabu
			tcMain.SelectedTab	= from;
		}
        
		/// <summary>
		/// Zobrazi zpravu uzivateli
		/// </summary>
		private void ShowMessage(string text, string nadpis, bool warn)
		{
			// The flag picks the warning icon; otherwise the information icon is shown.
			MessageBox.Show(this, text, nadpis, MessageBoxButtons.OK, warn ? MessageBoxIcon.Warning : MessageBoxIcon.Asterisk);
		}
        	
		#endregion

        #region === HELPERS ===

		/// <summary>
		/// aktualizuje text v label
		/// </summary>
		private void RefreshAppLabel()
		{
			// Sizes are shown in kB by whole division by 1000, so 1999 characters shows as 1. The
			// GetTempsSize(true) value is the one labelled HDD.
			int myTempSize		= App.MyCfg.GetTempsSize(false)/1000;
			int myTempFsize		= App.MyCfg.GetTempsSize(true)/1000;
			int myTaskList		= rtbTasks.Text.Length/1000;
			
			string sel			= "";
			if (App.SelectedTemp != null)
			{
				// The age of the selected temp's last change: under 2 h in minutes ("90 min"),
				// from 2 h in hours ("5 hod"), and from 72 h in days plus hours (80 h gives "3 d 8
				// hod").
				TimeSpan diff	= DateTime.Now - App.SelectedTemp.dchanged;
				string sVypis	= String.Format("{0} min", (int)diff.TotalMinutes);
				if ((int)diff.TotalHours >= 2)
					sVypis		= String.Format("{0} hod", (int)diff.TotalHours);
				if ((int)diff.TotalHours >= 72)
					sVypis		= String.Format("{0} d {1} hod", (int)diff.TotalDays, diff.Hours);

				sel				= String.Format("+ {0}", sVypis);
			}

			string chbEvents	= "";
			// The events part shows the event count, or "stop" while the events checkbox is off.
			int evNum			= App.MyCfg.events.Count;
			chbEvents			= evNum.ToString();
			if (!chbEventsON.Checked)
				chbEvents		= "stop";

			// The placeholders are out of order on purpose: {5} is the events part and {4} is the
			// selected temp's age.
			this.Text = String.Format("VTM {0} ({1}kB  TASK: {2}kB  HDD: {3}kB  EVS: {5})  {4}",
				App.MyVersion, myTempSize, myTaskList, myTempFsize, sel, chbEvents);
			this.Refresh();
        }

		/// <summary>
		/// Aktualizece status baru
		/// </summary>
		private void RefreshSysInfo()
		{
			// A missing config file shows as 0 KB.
			FileInfo fi		= new FileInfo(App.FileCfgTemp);
			int fsize		= 0;
			if (fi.Exists)
				fsize		= (int)fi.Length;

			lInfo1.Text		= String.Format("Velikost temp souboru: {0} KB", fsize/1000);

			DateTime dtNyni	= DateTime.Now;
			TimeSpan trn	= dtNyni - startAt;
			// 26 hours of running shows as "1 dní, 2 hodin (celkem hodin: 26)".
			lInfo2.Text		= String.Format("Doba běhu: {0} dní, {1} hodin (celkem hodin: {2})", (int)trn.TotalDays, trn.Hours, (int)trn.TotalHours);
		}

		#endregion

		#region === TIMERS ===

		private void timerMain_Tick(object sender, EventArgs e)
		{
			// The periodic refresh updates the title, the system info and the event list, which
			// shows minutes until each event.
			RefreshAppLabel();
			RefreshSysInfo();
			EventsRefresh();
		}

		private void timerEvents_Tick(object sender, EventArgs e)
		{
			// Turning the checkbox off pauses firing without stopping the timer.
			if (!chbEventsON.Checked)
				return;

			TickEvent();
		}

		private void timerSave_Tick(object sender, EventArgs e)
		{
			// Autosave is complete but silent. The backup runs after the save with false, whereas
			// activation at startup passes true.
			SaveAll(true, false, false);
			if (App.BackupSystem)
			{
				App.Backuping(false);
			}
		}

		#endregion

		#region === EVENTY ===

		/// <summary>
		/// Nova udalost
		/// </summary>
		private void cmiNewEvent_Click(object sender, EventArgs e)
		{
			NewEvent();
		}

		/// <summary>
		/// Nova udalost
		/// </summary>
		private void miUdal_New_Click(object sender, EventArgs e)
		{
			NewEvent();
		}

		private ListViewItem.ListViewSubItem Itm(string text)
		{
			// Builds a sub-item that holds only text.
			ListViewItem.ListViewSubItem it	= new ListViewItem.ListViewSubItem();
			it.Text				= text;
			return it;
		}

		private void EventsRefresh()
		{
			// create header on the first call
			if (lvEvents.Columns.Count == 0)
			{
				lvEvents.Columns.Add("Id", 0, HorizontalAlignment.Left);
				lvEvents.Columns.Add("", 20, HorizontalAlignment.Left);
				lvEvents.Columns.Add("Text", 100, HorizontalAlignment.Left);
				lvEvents.FullRowSelect	= true;
				lvEvents.LargeImageList	= this.imgListBig;
				lvEvents.SmallImageList	= this.imgList;
				lvEvents.View			= View.LargeIcon;
			}

			lvEvents.Items.Clear();
			
			foreach(EventItem ei in App.MyCfg.events)
			{
				string dispText		= ei.Nazev;
				// The absolute value shows both coming and past events as "+": 45 gives " +45
				// min." and 135 gives " +2:15 hod.".
				TimeSpan ts			= ei.TestEvent - DateTime.Now;
				int diff			= (int)Math.Abs(ts.TotalMinutes);
                string sVypis		= String.Format(" +{0} min.", diff);
				if (diff > 120)
					sVypis			= String.Format(" +{0}:{1:00} hod.", diff/60, diff%60);
				// TimeSpan.MinValue marks a one-time event; any other period is shown in minutes
				// after the name.
				if (ei.Event_period != TimeSpan.MinValue)
					dispText		= String.Format("{0} ({1} min.) {2}", dispText, (int)Math.Abs(ei.Event_period.TotalMinutes), sVypis );
				else
					dispText		= String.Format("{0} {1}", dispText, sVypis);
				
				// Line breaks are removed so each label stays on one line.
				dispText			= dispText.Replace("\r", "").Replace("\n", "");
				ListViewItem item	= new ListViewItem();
				item.Text			= dispText;
				item.Tag			= ei;
				// The icon index is stored per event and indexes both image lists.
				item.ImageIndex		= ei.eventImg;
				item.SubItems.Add( Itm(ei.Nazev) );

				lvEvents.Items.Add( item );
			}

			lInfoEv.Text			= String.Format("Události ({0}) : ", App.MyCfg.events.Count);
		}

		/// <summary>
		/// Change View 1
		/// </summary>
		private void cmiView1_Click(object sender, EventArgs e)
		{
			// The three context menu choices switch the events list between details, small icons
			// and large icons.
			lvEvents.View		= View.Details;
		}

		/// <summary>
		/// Change View 2
		/// </summary>
		private void cmiView2_Click(object sender, EventArgs e)
		{
			lvEvents.View		= View.SmallIcon;
		}

		/// <summary>
		/// Change View 3
		/// </summary>
		private void cmiView3_Click(object sender, EventArgs e)
		{
			lvEvents.View		= View.LargeIcon;
		}

		/// <summary>
		/// Nova udalost na dblclick nebo edit existujici
		/// </summary>
		private void lvEvents_DoubleClick(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection selt = lvEvents.SelectedItems;
			// Double-clicking with nothing selected creates a new event; otherwise the first
			// selected event opens for editing.
			if (selt.Count == 0)
			{
				NewEvent();
				return;
			}

			EventItem ei		= (EventItem) selt[0].Tag;
			EditEvent(ei);
		}

		/// <summary>
		/// Mono raises DoubleClick only on an item: a double click on empty space comes here
		/// </summary>
		private void lvEvents_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a double click on empty space counts, so a double click on an item still goes
			// to edit.
			if (e.Clicks == 2 && lvEvents.GetItemAt(e.X, e.Y) == null)
				NewEvent();
		}

		private void cmiRefEvents_Click(object sender, EventArgs e)
		{
			EventsRefresh();
        }

		/// <summary>
		/// Zavola formular a prida udalost
		/// </summary>
		private void NewEvent()
		{
			EventItem ei				= null;
			Form_NewEvent frm			= new Form_NewEvent(null);
			frm.ShowDialog(this);
			// The dialog reports through NewEvent; a cancelled dialog adds nothing.
			if (!frm.NewEvent)
				return;

			ei							= frm.MyEvent;
			// New events always start with icon 0.
			ei.eventImg					= 0;
			App.MyCfg.events.Add(ei);

			EventsRefresh();
			RefreshAppLabel();
		}

		/// <summary>
		/// Smazani udalosti
		/// </summary>
		private void RemoveEvent(EventItem ei)
		{
			// Both the events list and the title count are refreshed after removal.
			App.MyCfg.events.Remove(ei);
			EventsRefresh();
			RefreshAppLabel();
		}

		/// <summary>
		/// Spusteni editace udalosti
		/// </summary>
		private void EditEvent(EventItem ei)
		{
			Form_NewEvent frm			= new Form_NewEvent(ei);
			frm.ShowDialog(this);

			// The dialog edits the event in place; KillEvent asks for it to be removed.
			if (frm.KillEvent)
				RemoveEvent(ei);
			
			EventsRefresh();
		}

		/// <summary>
		/// Vypal udalost
		/// </summary>
		/// <param name="ei"></param>
		private void ThrowEvent(EventItem ei)
		{
			// Counts how many times this event has been shown. The window is not modal, so several
			// events can be open at once.
			ei.eventShow1++;

			// a vypal
			Form_Event frm2				= new Form_Event(ei);
			frm2.OnCloseOkno			+= new EventHandler(form_OnCloseOkno);
			frm2.Show();
		}

		/// <summary>
		/// Podiva se na aktualni cas. Pokud je vetsi nez cas, tento alert se vyhodi a v nem se provadi timer.
		/// </summary>
		private void TickEvent()
		{
			// The list of fired IDs is created on first use.
			if (App.nowEvents == null)
				App.nowEvents			= new ArrayList();

			foreach(EventItem ei in App.MyCfg.events)
			{
				// pokud je event aktivni, preskocit
				if (App.nowEvents.Contains(ei.ID))
					continue;

				// One-time and periodic events both fire as soon as the current time reaches
				// TestEvent. The ID is recorded first, so later ticks skip the event while it
				// stays in App.nowEvents.
				if (ei.Event_period == TimeSpan.MinValue)
				{
					if (DateTime.Now >= ei.TestEvent)
					{
						App.nowEvents.Add(ei.ID);
						ThrowEvent(ei);
					}
				}
				else if (DateTime.Now >= ei.TestEvent)
				{
					App.nowEvents.Add(ei.ID);
					ThrowEvent(ei);
				}
			}

			// Refreshed on every tick so the minute counts in the list stay current.
			EventsRefresh();
		}

		private void form_OnCloseOkno(object sender, EventArgs e)
		{
			// The sender is the EventItem, not the window. An eventX of "clear_event" deletes the
			// event; otherwise only the list is redrawn.
			EventItem ei = (EventItem)sender;
			if (ei.eventX == "clear_event")
			{
				RemoveEvent(ei);
				return;
			}
			EventsRefresh();
		}

		#endregion

		#region === SEARCH ===

		/// <summary>
		/// Otevre formular pro hledani
		/// </summary>
		private void miSearch_Click(object sender, EventArgs e)
		{
			// The window is built once and placed near the main window's top right: Left 100 and
			// Width 688 with a 300-wide search window give x = 448 and y = Top + 90.
			if (frmSearch == null)
			{
				frmSearch					= new FrmSearch(_search);
				frmSearch.StartPosition		= FormStartPosition.Manual;

				int x						= this.Left + this.Width;
				int y						= this.Top;
				frmSearch.Location			= new Point(x-40-frmSearch.Width, y+90);

				frmSearch.OnSearchNew		+= new EventHandler(frmSearch_OnSearchNew);
				frmSearch.OnSearch			+= new EventHandler(frmSearch_OnSearch);
			}

			frmSearch.TopMost			= true;
			frmSearch.Opacity			= 0.9;
			frmSearch.Show();
			// Opening the search always starts again from the beginning of the text.
			lastFound					= 0;
		}

		private void frmSearch_OnSearchNew(object sender, EventArgs e)
		{
			try
			{
				lastFound		= 0;
				// The sender's string form is the search text, and a new search starts from
				// position 0.
				Searching(sender.ToString(), frmSearch.EveryWhere);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void frmSearch_OnSearch(object sender, EventArgs e)
		{
			try
			{
				// Continues from the position after the previous match.
				Searching(sender.ToString(), frmSearch.EveryWhere);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void Searching(string search, bool everyWhere)
		{
			// search method
			RichTextBox rtb			= GetSelectedRTB(null);
			if (rtb == null)
				return;

			SearchInTab(rtb, search, lastFound);
		}

		private void SearchInTab(RichTextBox rtb, string search, int lastPoz)
		{
			string text				= rtb.Text;
			// The text is lowercased before the search starts from lastPoz.
			int poz					= text.ToLower().IndexOf(search, lastPoz);
			if (poz == -1)
			{
				// A miss resets the position, so the next search begins at the top again.
				lastFound			= 0;
				frmSearch.NotFound();
				return;
			}

			rtb.SelectionStart		= poz;
			rtb.SelectionLength		= search.Length;
			rtb.Refresh();
			// One past the match, so the next search finds the following occurrence: a match at 10
			// continues from 11.
			lastFound				= poz+1;
		}

		#endregion

		/// <summary>
		/// Aktualizace po zmene nastaveni
		/// </summary>
		private void Settings()
		{
			FormSettings mf				= new FormSettings();
			mf.StartPosition			= FormStartPosition.CenterParent;
			mf.ShowDialog(this);
			// Nothing is applied unless the dialog was closed with OK.
			if (!mf.OkExit)
				return;

			if (mf.ChangedMainTimer)
			{
				// The interval is converted from minutes as in StartUp.
				timerMain.Stop();
				timerMain.Interval	= Math.Max(App.setTimerMain*60*1000, 1); // minuty (Interval 0 neni dovolen)
				// Zero minutes leave the timer stopped, so setting 0 minutes turns the refresh
				// off.
				if (App.setTimerMain != 0)
                    timerMain.Start();
			}

			if (mf.ChangedSaveTimer)
			{
				// The interval is set again from App.setTimerSave in minutes.
				timerSave.Stop();
				timerSave.Interval	= Math.Max(App.setTimerSave*60*1000, 1); // minuty (Interval 0 neni dovolen)
				// The same rule applies here: 0 minutes disable autosave.
				if (App.setTimerSave != 0) 
					timerSave.Start();
			}

			try
			{
				// Colours and font are applied again from the new settings. If this throws, the
				// font falls back to the config defaults and both steps run once more.
				AktualizeColors();
				AktualizeFont();
			}
			catch
			{
				MessageBox.Show(this, "Chyba nastaveni. Bude resetovano.");
				App.AppFontFamily	= App.CfgFontFamily;
				App.AppFontSize		= App.CfgFontSize;
				
				AktualizeColors();
				AktualizeFont();
			}
		}

		
	}
}
