/*
 * Shows one EventItem as a reminder dialog that starts on top, fades while ignored and offers two
 * outcomes. Both buttons remove the event's ID from App.nowEvents, raise OnCloseOkno with the
 * EventItem as sender and call Ending to close the form. The done button marks eventX as
 * "clear_event", and the repeat button schedules TestEvent again from the chosen interval. Closing
 * the window any other way is turned into the repeat path.
 */
namespace IxdaVan
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for Form_Event.
	/// </summary>
	public class Form_Event : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lNazev;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button bKonec;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbPripom;
		private System.Windows.Forms.TextBox tbPopis;
		private System.Windows.Forms.Button bempty;

		#region fields
		/// <summary>
		/// Raised with the EventItem as sender and null arguments, so handlers read the outcome
		/// from eventX, TestEvent and Event_period.
		/// </summary>
		public event System.EventHandler OnCloseOkno;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public bool EventCancel=false;
		/// <summary>
		/// Lets Form_Event_Closing tell a close started by Ending from one started by the user.
		/// </summary>
		private bool hard_close=false;
		public EventItem myEvent;
		private System.Windows.Forms.Timer timerShow;
		#endregion

		public Form_Event(EventItem ei)
		{
			this.myEvent=ei;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must follow InitializeComponent, because StartUp fills controls created there.
			StartUp();

		}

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_Event));
			this.lNazev = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.bKonec = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cbPripom = new System.Windows.Forms.ComboBox();
			this.tbPopis = new System.Windows.Forms.TextBox();
			this.bempty = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lNazev
			// 
			this.lNazev.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.lNazev.Location = new System.Drawing.Point(80, 8);
			this.lNazev.Name = "lNazev";
			this.lNazev.Size = new System.Drawing.Size(344, 64);
			this.lNazev.TabIndex = 0;
			this.lNazev.Text = "nazev";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(64, 72);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// bKonec
			// 
			this.bKonec.BackColor = System.Drawing.Color.Gold;
			this.bKonec.Location = new System.Drawing.Point(8, 152);
			this.bKonec.Name = "bKonec";
			this.bKonec.Size = new System.Drawing.Size(128, 32);
			this.bKonec.TabIndex = 10;
			this.bKonec.Text = "Splněno - ukončit !";
			this.bKonec.Click += new System.EventHandler(this.bKonec_Click);
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.PaleTurquoise;
			this.button1.Location = new System.Drawing.Point(264, 152);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(160, 32);
			this.button1.TabIndex = 3;
			this.button1.Text = "Znovu připomenout >>";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(200, 144);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "za N minut";
			// 
			// cbPripom
			// 
			this.cbPripom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPripom.Items.AddRange(new object[] {
														  "0:10",
														  "0:20",
														  "0:30",
														  "0:45",
														  "1:00",
														  "1:30",
														  "2:00",
														  "3:00",
														  "4:00",
														  "6:00",
														  "8:00",
														  "10:00",
														  "12:00",
														  "16:00",
														  "20:00",
														  "22:00",
														  "24:00",
														  "48:00",
														  "72:00",
														  "168:00"});
			this.cbPripom.Location = new System.Drawing.Point(168, 160);
			this.cbPripom.Name = "cbPripom";
			this.cbPripom.Size = new System.Drawing.Size(88, 21);
			this.cbPripom.TabIndex = 5;
			// 
			// tbPopis
			// 
			this.tbPopis.Location = new System.Drawing.Point(8, 80);
			this.tbPopis.Multiline = true;
			this.tbPopis.Name = "tbPopis";
			this.tbPopis.ReadOnly = true;
			this.tbPopis.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbPopis.Size = new System.Drawing.Size(416, 64);
			this.tbPopis.TabIndex = 7;
			this.tbPopis.Text = "";
			// 
			// bempty
			// 
			this.bempty.BackColor = System.Drawing.Color.Gold;
			this.bempty.Location = new System.Drawing.Point(136, 152);
			this.bempty.Name = "bempty";
			this.bempty.Size = new System.Drawing.Size(8, 32);
			this.bempty.TabIndex = 2;
			this.bempty.Click += new System.EventHandler(this.bempty_Click);
			// 
			// Form_Event
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 189);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.bempty,
																		  this.tbPopis,
																		  this.cbPripom,
																		  this.label1,
																		  this.button1,
																		  this.bKonec,
																		  this.pictureBox1,
																		  this.lNazev});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form_Event";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Událost";
			this.Click += new System.EventHandler(this.Form_Event_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Event_Closing);
			this.Move += new System.EventHandler(this.Form_Event_Move);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form_Event_Paint);
			this.ResumeLayout(false);

		}
		#endregion



		#region StartUp

		private void StartUp()
		{
			
			// StartUp puts focus on this narrow button; clicking it only minimizes the dialog.
			this.bempty.Focus();
			
			this.cbPripom.SelectedIndex=0;
	
	    string Nazev=this.myEvent.Nazev;

	    this.Text=Nazev;
	    // With eventShow1 at 3 and the name "Call", the title reads "3x - Call".
	    if (this.myEvent.eventShow1!=0) this.Text=string.Format("{1}x - {0}",Nazev,this.myEvent.eventShow1);

	    this.lNazev.Text=Nazev;

	    this.tbPopis.Text=this.myEvent.Text;

			// Formats the stored period like the list entries: 90 minutes gives "1:30" and 24
			// hours gives "24:00". A value that is not in the list, such as 25 hours, leaves the
			// first entry "0:10" selected.
			string S=string.Format("{0}:{1:00}",(int)this.myEvent.Event_period.TotalHours,this.myEvent.Event_period.Minutes);
			if (this.cbPripom.Items.Contains(S)) this.cbPripom.SelectedItem=S;

			this.TopMost=true;
			this.timerShow=new System.Windows.Forms.Timer();
			this.timerShow.Tick+=new EventHandler(this.timerShow_Tick);
			// The form fades by one tenth every 20 seconds.
			this.timerShow.Interval=20000;
			this.timerShow.Start();

		}
			
		#endregion



		#region handlees

		private void bKonec_Click(object sender, System.EventArgs e)
		{
	    EventCancel=true;
			App.nowEvents.Remove(this.myEvent.ID);
	    this.myEvent.eventX="clear_event";
	    if (OnCloseOkno!=null) this.OnCloseOkno(this.myEvent,null);
	    Ending();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
	    string S=this.cbPripom.SelectedItem.ToString();
			TimeSpan ts=App.GetTimeSpan(S);


			// The next reminder is now plus the chosen interval. That interval also becomes the
			// stored period, so the next dialog preselects it.
			this.myEvent.TestEvent=DateTime.Now.AddMinutes(ts.TotalMinutes);
	    this.myEvent.Event_period=ts;
			this.EventCancel=false;
			this.myEvent.eventX="";
			App.nowEvents.Remove(this.myEvent.ID);
	    if (OnCloseOkno!=null) this.OnCloseOkno(this.myEvent,null);
	    Ending();
		}

		private void timerShow_Tick(object sender, System.EventArgs e)
		{
			if (this.Opacity < 0.4)
			{
				this.timerShow.Stop();
				return;
			}

			// The TopMost toggle brings the form to the front and then drops top-most status, so
			// other windows can cover it after the first tick. Fading stops once opacity falls
			// below 0.4.
			this.TopMost=true;
			this.Opacity-=0.1;
			this.TopMost=false;
		}


		private void Form_Event_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.hard_close) return;
			// The first close attempt is cancelled and sent to the repeat handler, whose Ending
			// call closes the form again. hard_close is set first, so that second Closing passes
			// through instead of looping.
			e.Cancel=true;
			this.hard_close=true;
			this.button1_Click(null,null);
		}

		#endregion



		#region endings

		private void Ending()
		{
			try
			{
				this.timerShow.Stop();
				this.timerShow=null;
			}
			catch {}	
			// Set before Close so Form_Event_Closing lets this close through.
			this.hard_close=true;
			this.Close();
		}

		#endregion



		/// <summary>
		/// Any click, repaint or move restores full opacity. If the timer has already stopped, it
		/// is not restarted, so the form then stays opaque.
		/// </summary>
		private void SetMaxOpacity()
		{
			this.Opacity=1;
		}

		private void Form_Event_Click(object sender, System.EventArgs e)
		{
			this.SetMaxOpacity();
		}

		private void Form_Event_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.SetMaxOpacity();
		}

		private void Form_Event_Move(object sender, System.EventArgs e)
		{
			this.SetMaxOpacity();
		}

		private void bempty_Click(object sender, System.EventArgs e)
		{
			this.WindowState=FormWindowState.Minimized;
		}






	}
}
