/*
 * Creates a timed event, or edits or marks for deletion the one passed in. StartUp fills the
 * controls from that event. OK checks the name and the period, computes the due time and writes
 * everything onto MyEvent. After the form closes, the caller reads NewEvent, KillEvent and
 * MyEvent.
 */
namespace IxdaVan
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Nova udalost, nebo editace (a smazani) existujici
	/// </summary>
	public class Form_NewEvent : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbNazev;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbText;
		private System.Windows.Forms.RadioButton rbPerioda;
		private System.Windows.Forms.ComboBox cbPerioda;
		private System.Windows.Forms.RadioButton rbJednou;
		private System.Windows.Forms.DateTimePicker dtpKdy;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bStorno;
		private System.Windows.Forms.Button bSmazat;

		#region fields
		private System.ComponentModel.Container components = null;

		public bool NewEvent=false;
		public bool KillEvent=false;
		public EventItem MyEvent;
		#endregion

		/// <summary>
		/// ei je null pro novou udalost, jinak se edituje predana udalost
		/// </summary>
		public Form_NewEvent(EventItem ei)
		{
			this.MyEvent=ei;
			InitializeComponent();

			StartUp();
		}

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
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbNazev = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbText = new System.Windows.Forms.TextBox();
			this.rbPerioda = new System.Windows.Forms.RadioButton();
			this.cbPerioda = new System.Windows.Forms.ComboBox();
			this.rbJednou = new System.Windows.Forms.RadioButton();
			this.dtpKdy = new System.Windows.Forms.DateTimePicker();
			this.bOK = new System.Windows.Forms.Button();
			this.bStorno = new System.Windows.Forms.Button();
			this.bSmazat = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Název:";
			// 
			// tbNazev
			// 
			this.tbNazev.Location = new System.Drawing.Point(80, 8);
			this.tbNazev.Name = "tbNazev";
			this.tbNazev.Size = new System.Drawing.Size(344, 20);
			this.tbNazev.TabIndex = 1;
			this.tbNazev.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Text:";
			// 
			// tbText
			// 
			this.tbText.Location = new System.Drawing.Point(80, 40);
			this.tbText.Multiline = true;
			this.tbText.Name = "tbText";
			this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbText.Size = new System.Drawing.Size(344, 64);
			this.tbText.TabIndex = 3;
			this.tbText.Text = "";
			// 
			// rbPerioda
			// 
			this.rbPerioda.Checked = true;
			this.rbPerioda.Location = new System.Drawing.Point(8, 114);
			this.rbPerioda.Name = "rbPerioda";
			this.rbPerioda.Size = new System.Drawing.Size(144, 24);
			this.rbPerioda.TabIndex = 4;
			this.rbPerioda.TabStop = true;
			this.rbPerioda.Text = "Za (hodiny:minuty)";
			// 
			// cbPerioda
			// 
			this.cbPerioda.Items.AddRange(new object[] {"0:10", "0:30", "1:00", "2:00", "4:00", "8:00", "24:00", "48:00", "168:00"});
			this.cbPerioda.Location = new System.Drawing.Point(160, 116);
			this.cbPerioda.Name = "cbPerioda";
			this.cbPerioda.Size = new System.Drawing.Size(88, 21);
			this.cbPerioda.TabIndex = 5;
			this.cbPerioda.Text = "0:10";
			// 
			// rbJednou
			// 
			this.rbJednou.Location = new System.Drawing.Point(8, 144);
			this.rbJednou.Name = "rbJednou";
			this.rbJednou.Size = new System.Drawing.Size(144, 24);
			this.rbJednou.TabIndex = 6;
			this.rbJednou.Text = "Jednou, v čase";
			// 
			// dtpKdy
			// 
			this.dtpKdy.CustomFormat = "yyyy-MM-dd HH:mm";
			this.dtpKdy.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpKdy.Location = new System.Drawing.Point(160, 146);
			this.dtpKdy.Name = "dtpKdy";
			this.dtpKdy.Size = new System.Drawing.Size(160, 20);
			this.dtpKdy.TabIndex = 7;
			// 
			// bOK
			// 
			this.bOK.BackColor = System.Drawing.Color.PaleTurquoise;
			this.bOK.Location = new System.Drawing.Point(264, 180);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(80, 32);
			this.bOK.TabIndex = 8;
			this.bOK.Text = "OK";
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bStorno
			// 
			this.bStorno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bStorno.Location = new System.Drawing.Point(344, 180);
			this.bStorno.Name = "bStorno";
			this.bStorno.Size = new System.Drawing.Size(80, 32);
			this.bStorno.TabIndex = 9;
			this.bStorno.Text = "Storno";
			// 
			// bSmazat
			// 
			this.bSmazat.BackColor = System.Drawing.Color.Gold;
			this.bSmazat.Location = new System.Drawing.Point(8, 180);
			this.bSmazat.Name = "bSmazat";
			this.bSmazat.Size = new System.Drawing.Size(128, 32);
			this.bSmazat.TabIndex = 10;
			this.bSmazat.Text = "Smazat událost";
			this.bSmazat.Click += new System.EventHandler(this.bSmazat_Click);
			// 
			// Form_NewEvent
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bStorno;
			this.ClientSize = new System.Drawing.Size(432, 220);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.bSmazat,
																		  this.bStorno,
																		  this.bOK,
																		  this.dtpKdy,
																		  this.rbJednou,
																		  this.cbPerioda,
																		  this.rbPerioda,
																		  this.tbText,
																		  this.label2,
																		  this.tbNazev,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_NewEvent";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Nová událost";
			this.ResumeLayout(false);

		}
		#endregion



		#region StartUp

		/// <summary>
		/// Pri editaci predvyplni hodnoty udalosti, nova udalost nema co mazat.
		/// </summary>
		private void StartUp()
		{
			// A new event has nothing to delete, so the delete button is hidden and the defaults
			// from InitializeComponent stay.
			if (this.MyEvent==null)
			{
				this.bSmazat.Visible=false;
				return;
			}

			// A periodic event is shown as whole hours and two-digit minutes: 90 minutes gives
			// "1:30" and two days give "48:00". The picker then keeps its default value.
			this.Text="Úprava události";
			this.tbNazev.Text=this.MyEvent.Nazev;
			this.tbText.Text=this.MyEvent.Text;
			// TimeSpan.MinValue znaci jednorazovou udalost (viz EventsRefresh, TickEvent)
			if (this.MyEvent.Event_period==TimeSpan.MinValue)
			{
				this.rbJednou.Checked=true;
				this.dtpKdy.Value=this.MyEvent.TestEvent;
			}
			else
				this.cbPerioda.Text=string.Format("{0}:{1:00}",(int)this.MyEvent.Event_period.TotalHours,this.MyEvent.Event_period.Minutes);
		}

		#endregion



		#region handlers

		private void bOK_Click(object sender, System.EventArgs e)
		{
			if (this.tbNazev.Text.Trim()==string.Empty)
			{
				MessageBox.Show(this,"Zadejte název události.","Nová událost");
				return;
			}

			// The period stays MinValue only for the one-time choice, and that is how StartUp
			// recognises such an event on the next edit.
			TimeSpan ts=TimeSpan.MinValue;
			DateTime kdy=this.dtpKdy.Value;
			if (this.rbPerioda.Checked)
			{
				// GetTimeSpan chce h:mm, bez ":" vyhodi vyjimku
				try { ts=App.GetTimeSpan(this.cbPerioda.Text); }
				catch
				{
					MessageBox.Show(this,"Zadejte čas ve tvaru hodiny:minuty, např. 0:30.","Nová událost");
					return;
				}
				// A periodic event is first due one period from now, so "0:30" gives now plus 30
				// minutes, and the picker value is ignored.
				kdy=DateTime.Now.AddMinutes(ts.TotalMinutes);
			}

			if (this.MyEvent==null)
			{
				this.MyEvent=new EventItem();
				// ID jako v LibCompile, ale jine nez maji ostatni udalosti
				this.MyEvent.ID=Environment.TickCount;
				// Each existing ID that is at least as large pushes the new ID one past it.
				// Because the ID only grows, it ends above every existing ID.
				foreach (EventItem old in App.MyCfg.events)
					if (old.ID>=this.MyEvent.ID) this.MyEvent.ID=old.ID+1;
				this.NewEvent=true;
			}

			this.MyEvent.Nazev=this.tbNazev.Text;
			this.MyEvent.Text=this.tbText.Text;
			this.MyEvent.Event_period=ts;
			this.MyEvent.TestEvent=kdy;
			this.Close();
		}

		/// <summary>
		/// Leaves MyEvent untouched; the caller acts on KillEvent.
		/// </summary>
		private void bSmazat_Click(object sender, System.EventArgs e)
		{
			this.KillEvent=true;
			this.Close();
		}

		#endregion
	}
}
