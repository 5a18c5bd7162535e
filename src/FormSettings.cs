/*
 * Edits application-wide settings held in static App members: the constructor copies them into the
 * controls, and the OK handler writes them back and notes which timers changed. OK sets no
 * DialogResult, so the caller reads the public flags after the form closes. Storno or Esc leaves
 * those flags false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxdaVan
{
	/// <summary>
	/// Formular nastaveni: pracovni adresar, font, timery, zalohovani a skript barev
	/// </summary>
	public class FormSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbDirWork;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbFont;
		private System.Windows.Forms.TextBox tbFontSize;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbTimerMain;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbTimerSave;
		private System.Windows.Forms.CheckBox chbBackup;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbScript;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bStorno;
		private System.ComponentModel.Container components = null;

		public bool OkExit				= false;
		public bool ChangedMainTimer	= false;
		public bool ChangedSaveTimer	= false;

		/// <summary>
		/// Konstruktor, nacte aktualni nastaveni
		/// </summary>
		public FormSettings()
		{
			InitializeComponent();

			tbDirWork.Text		= App.DirWork;
			tbFont.Text			= App.AppFontFamily;
			tbFontSize.Text		= App.AppFontSize.ToString();
			tbTimerMain.Text	= App.setTimerMain.ToString();
			tbTimerSave.Text	= App.setTimerSave.ToString();
			chbBackup.Checked	= App.BackupSystem;
			// bez adresare zaloh (viz StartUp) nelze zalohovani zapnout
			chbBackup.Enabled	= App.CanBackupSystem;
			tbScript.Text		= App.SetScript;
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
			this.tbDirWork = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbFont = new System.Windows.Forms.TextBox();
			this.tbFontSize = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbTimerMain = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbTimerSave = new System.Windows.Forms.TextBox();
			this.chbBackup = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbScript = new System.Windows.Forms.TextBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bStorno = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Pracovní adresář:";
			// 
			// tbDirWork
			// 
			this.tbDirWork.Location = new System.Drawing.Point(152, 8);
			this.tbDirWork.Name = "tbDirWork";
			this.tbDirWork.Size = new System.Drawing.Size(424, 20);
			this.tbDirWork.TabIndex = 1;
			this.tbDirWork.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Písmo a velikost:";
			// 
			// tbFont
			// 
			this.tbFont.Location = new System.Drawing.Point(152, 36);
			this.tbFont.Name = "tbFont";
			this.tbFont.Size = new System.Drawing.Size(200, 20);
			this.tbFont.TabIndex = 3;
			this.tbFont.Text = "";
			// 
			// tbFontSize
			// 
			this.tbFontSize.Location = new System.Drawing.Point(360, 36);
			this.tbFontSize.Name = "tbFontSize";
			this.tbFontSize.Size = new System.Drawing.Size(48, 20);
			this.tbFontSize.TabIndex = 4;
			this.tbFontSize.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 67);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Obnovení (minuty):";
			// 
			// tbTimerMain
			// 
			this.tbTimerMain.Location = new System.Drawing.Point(152, 64);
			this.tbTimerMain.Name = "tbTimerMain";
			this.tbTimerMain.Size = new System.Drawing.Size(48, 20);
			this.tbTimerMain.TabIndex = 6;
			this.tbTimerMain.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(216, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "Ukládání (minuty):";
			// 
			// tbTimerSave
			// 
			this.tbTimerSave.Location = new System.Drawing.Point(360, 64);
			this.tbTimerSave.Name = "tbTimerSave";
			this.tbTimerSave.Size = new System.Drawing.Size(48, 20);
			this.tbTimerSave.TabIndex = 8;
			this.tbTimerSave.Text = "";
			// 
			// chbBackup
			// 
			this.chbBackup.Location = new System.Drawing.Point(432, 66);
			this.chbBackup.Name = "chbBackup";
			this.chbBackup.Size = new System.Drawing.Size(144, 16);
			this.chbBackup.TabIndex = 9;
			this.chbBackup.Text = "Zálohování";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 95);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 16);
			this.label5.TabIndex = 10;
			this.label5.Text = "Skript barev:";
			// 
			// tbScript
			// 
			this.tbScript.AcceptsReturn = true;
			this.tbScript.Font = new System.Drawing.Font("Lucida Console", 9F);
			this.tbScript.Location = new System.Drawing.Point(8, 112);
			this.tbScript.Multiline = true;
			this.tbScript.Name = "tbScript";
			this.tbScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbScript.Size = new System.Drawing.Size(568, 280);
			this.tbScript.TabIndex = 11;
			this.tbScript.Text = "";
			this.tbScript.WordWrap = false;
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(392, 400);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(88, 23);
			this.bOK.TabIndex = 12;
			this.bOK.Text = "OK";
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bStorno
			// 
			this.bStorno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bStorno.Location = new System.Drawing.Point(488, 400);
			this.bStorno.Name = "bStorno";
			this.bStorno.Size = new System.Drawing.Size(88, 23);
			this.bStorno.TabIndex = 13;
			this.bStorno.Text = "Storno";
			// 
			// FormSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bStorno;
			this.ClientSize = new System.Drawing.Size(584, 431);
			this.Controls.Add(this.bStorno);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.tbScript);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.chbBackup);
			this.Controls.Add(this.tbTimerSave);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tbTimerMain);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbFontSize);
			this.Controls.Add(this.tbFont);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbDirWork);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSettings";
			this.ShowInTaskbar = false;
			this.Text = "Nastavení";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Cislo, ktere nejde precist, necha puvodni hodnotu (jako StartUp)
		/// </summary>
		private int GetNumber(TextBox tb, int old)
		{
			// int.Parse throws on empty text, on letters and on values beyond the int range, and
			// any such failure returns old. For example, "abc" keeps the current setting, while "
			// 12 " gives 12.
			try
			{
				return int.Parse(tb.Text);
			}
			catch
			{
				return old;
			}
		}

		private void bOK_Click(object sender, System.EventArgs e)
		{
			App.DirWork			= tbDirWork.Text;
			App.AppFontFamily	= tbFont.Text;
			App.AppFontSize		= GetNumber(tbFontSize, App.AppFontSize);

			int timerMain		= GetNumber(tbTimerMain, App.setTimerMain);
			int timerSave		= GetNumber(tbTimerSave, App.setTimerSave);
			// This comparison must run before App.setTimerMain is overwritten below, or it would
			// always be false. Example: a stored 5 and a box reading "10" give true; a box reading
			// "x" falls back to 5 and gives false.
			ChangedMainTimer	= timerMain != App.setTimerMain;
			ChangedSaveTimer	= timerSave != App.setTimerSave;
			App.setTimerMain	= timerMain;
			App.setTimerSave	= timerSave;

			App.BackupSystem	= chbBackup.Checked;

			// Only a changed script is stored and reported through DataChanged(0), so confirming
			// untouched text reports nothing.
			if (tbScript.Text != App.SetScript)
			{
				App.SetScript	= tbScript.Text;
				App.DataChanged(0);
			}

			OkExit				= true;
			Close();
		}
	}
}
