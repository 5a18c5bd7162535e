/*
 * Search dialog that collects a query, lowercases it and raises one of two events, passing the
 * query string as the sender and null as the event args. Enter raises OnSearch, while Ctrl+Enter
 * or Shift+Enter raises OnSearchNew. Escape or a close request only hides the form, so the same
 * instance and its text survive for the next use. NotFound turns the search button red until the
 * next non-empty search resets it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxdaVan
{
	/// <summary>
	/// Summary description for FrmSearch.
	/// </summary>
	public class FrmSearch : System.Windows.Forms.Form
	{
		#region athom variables

		private System.Windows.Forms.RadioButton rbJenomTu;
		private System.Windows.Forms.TextBox tbSearch;
		private System.Windows.Forms.Button bReset;
		private System.Windows.Forms.Button bSearch;
		private System.Windows.Forms.RadioButton rbVsude;
		/// <summary>
		/// The button handlers store this lowercased, but the constructor stores the passed string
		/// unchanged.
		/// </summary>
		public string Hledat;
		/// <summary>
		/// Read only once in the constructor; rbVsude starts disabled and unchecked.
		/// </summary>
		public bool EveryWhere;

		#region Events
		/// <summary>
		/// Handlers receive the lowercased query as sender and null args.
		/// </summary>
		public event System.EventHandler OnSearchNew;
		public event System.EventHandler OnSearch;
		#endregion

		#endregion

		/// <summary>
		/// Zavolam a nechavam to provest nezbytne procedury
		/// </summary>
		/// <param name="disposing"></param>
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

		/// <summary>
		/// nastavuji bez hlavicek
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmSearch));
			this.rbJenomTu = new System.Windows.Forms.RadioButton();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.rbVsude = new System.Windows.Forms.RadioButton();
			this.bReset = new System.Windows.Forms.Button();
			this.bSearch = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rbJenomTu
			// 
			this.rbJenomTu.Checked = true;
			this.rbJenomTu.Location = new System.Drawing.Point(8, 40);
			this.rbJenomTu.Name = "rbJenomTu";
			this.rbJenomTu.Size = new System.Drawing.Size(96, 24);
			this.rbJenomTu.TabIndex = 10;
			this.rbJenomTu.TabStop = true;
			this.rbJenomTu.Text = "V tomto okně";
			// 
			// tbSearch
			// 
			this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbSearch.Location = new System.Drawing.Point(8, 8);
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size(344, 20);
			this.tbSearch.TabIndex = 0;
			this.tbSearch.Text = "";
			this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
			// 
			// rbVsude
			// 
			this.rbVsude.Enabled = false;
			this.rbVsude.Location = new System.Drawing.Point(112, 40);
			this.rbVsude.Name = "rbVsude";
			this.rbVsude.Size = new System.Drawing.Size(128, 24);
			this.rbVsude.TabIndex = 20;
			this.rbVsude.Text = "ve všech oknech";
			// 
			// bReset
			// 
			this.bReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.bReset.Location = new System.Drawing.Point(248, 40);
			this.bReset.Name = "bReset";
			this.bReset.Size = new System.Drawing.Size(104, 23);
			this.bReset.TabIndex = 30;
			this.bReset.Text = "< Znovu >";
			this.bReset.Click += new System.EventHandler(this.bReset_Click);
			// 
			// bSearch
			// 
			this.bSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.bSearch.Location = new System.Drawing.Point(8, 72);
			this.bSearch.Name = "bSearch";
			this.bSearch.Size = new System.Drawing.Size(344, 32);
			this.bSearch.TabIndex = 40;
			this.bSearch.Text = "Hledat >>>";
			this.bSearch.Click += new System.EventHandler(this.bSearch_Click);
			// 
			// FrmSearch
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 109);
			this.Controls.Add(this.bSearch);
			this.Controls.Add(this.bReset);
			this.Controls.Add(this.rbVsude);
			this.Controls.Add(this.tbSearch);
			this.Controls.Add(this.rbJenomTu);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmSearch";
			this.Text = "Hledání";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmSearch_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSearch_Closing);
			this.ResumeLayout(false);

		}
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Kontruktor
		/// </summary>
		/// <param name="search"></param>
		public FrmSearch(string search)
		{
			InitializeComponent();

			Hledat = search;
			tbSearch.Text = search;
			EveryWhere = rbVsude.Checked;
			tbSearch.Focus();
		}

		/// <summary>
		/// Nenasel se nic takoveho
		/// </summary>
		public void NotFound()
		{
			bSearch.BackColor = Color.Red;
			// Repaints at once, so the red shows even while the caller is still busy.
			bSearch.Refresh();
		}

		#region button events

		/// <summary>
		/// Budu znovu zadavat hledany vyraz
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bReset_Click(object sender, System.EventArgs e)
		{

			// Returns before reading the text when nobody subscribed, so Hledat keeps its old
			// value.
			if (OnSearchNew == null) return;

			Hledat = tbSearch.Text.ToLower();
			// Empty text raises no event and leaves any red colour in place.
			if (Hledat==string.Empty) return;
			// Cleared before raising the event, so a handler that calls NotFound again leaves it
			// red.
			bSearch.BackColor = System.Drawing.SystemColors.Control;
			// Invoke of delegate - event
			OnSearchNew(Hledat, null);
		}

		/// <summary>
		/// Normalni hledani
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bSearch_Click(object sender, System.EventArgs e)
		{
			if (OnSearch == null) return;

			Hledat = tbSearch.Text.ToLower();
			if (Hledat==string.Empty) return;
			bSearch.BackColor = System.Drawing.SystemColors.Control;
			// Invoke of delegate - event
			OnSearch(Hledat, null);
		}

		/// <summary>
		/// Klavesnice v textboxu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
				this.Hide();

			// Plain Enter only; the check below takes Enter with Ctrl or Shift, so one key press
			// triggers exactly one handler.
			if((!e.Control)&&(!e.Shift)&&(e.KeyCode == Keys.Enter))
			{
				bSearch_Click(null,null);
			}

			
			if (e.Control || e.Shift)
				if (e.KeyCode == Keys.Enter)
					bReset_Click(null,null);
			
		}

		/// <summary>
		/// Klavesnice (nema prave asi zadny smysl)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FrmSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
				this.Hide();		
		}

		#endregion
		/// <summary>
		/// Pokus o zavreni
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FrmSearch_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form alive, so it can be shown again.
			e.Cancel = true;
			Hide();
		}

	}
}
