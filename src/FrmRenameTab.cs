/*
 * Collects a tab name, an external file and a colouring flag into the public Get fields, which the
 * caller reads after the form closes. When Storno or Esc closes the form, those fields keep their
 * initial values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxdaVan
{
	/// <summary>
	/// Nastaveni tempu: jmeno, externi soubor a kolorizace
	/// </summary>
	public class FrmRenameTab : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbFile;
		private System.Windows.Forms.CheckBox chbKolorizace;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bStorno;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Nove jmeno, String.Empty kdyz uzivatel nastaveni zrusil
		/// </summary>
		public string GetName		= String.Empty;
		public string GetExtFile	= String.Empty;
		public bool GetKolorizace	= false;

		/// <summary>
		/// Konstruktor, predvyplni aktualni hodnoty tempu
		/// </summary>
		public FrmRenameTab(string name, string extFile, bool kolorizace)
		{
			InitializeComponent();

			// "~" je jen znacka tabu bez externiho souboru, do jmena nepatri
			tbName.Text				= name.TrimStart('~');
			tbFile.Text				= extFile;
			chbKolorizace.Checked	= kolorizace;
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
			this.tbName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbFile = new System.Windows.Forms.TextBox();
			this.chbKolorizace = new System.Windows.Forms.CheckBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bStorno = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Jméno:";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(104, 8);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(280, 20);
			this.tbName.TabIndex = 1;
			this.tbName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Externí soubor:";
			// 
			// tbFile
			// 
			this.tbFile.Location = new System.Drawing.Point(104, 40);
			this.tbFile.Name = "tbFile";
			this.tbFile.Size = new System.Drawing.Size(280, 20);
			this.tbFile.TabIndex = 3;
			this.tbFile.Text = "";
			// 
			// chbKolorizace
			// 
			this.chbKolorizace.Location = new System.Drawing.Point(104, 72);
			this.chbKolorizace.Name = "chbKolorizace";
			this.chbKolorizace.Size = new System.Drawing.Size(200, 16);
			this.chbKolorizace.TabIndex = 4;
			this.chbKolorizace.Text = "Kolorizace";
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(200, 100);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(88, 23);
			this.bOK.TabIndex = 5;
			this.bOK.Text = "OK";
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bStorno
			// 
			this.bStorno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bStorno.Location = new System.Drawing.Point(296, 100);
			this.bStorno.Name = "bStorno";
			this.bStorno.Size = new System.Drawing.Size(88, 23);
			this.bStorno.TabIndex = 6;
			this.bStorno.Text = "Storno";
			// 
			// FrmRenameTab
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bStorno;
			this.ClientSize = new System.Drawing.Size(392, 131);
			this.Controls.Add(this.bStorno);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.chbKolorizace);
			this.Controls.Add(this.tbFile);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmRenameTab";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Nastavit temp";
			this.ResumeLayout(false);

		}
		#endregion

		private void bOK_Click(object sender, System.EventArgs e)
		{
			// An emptied name box returns String.Empty, the same value a cancelled dialog leaves.
			// Enter also reaches this handler, because bOK is the AcceptButton.
			GetName			= tbName.Text;
			GetExtFile		= tbFile.Text;
			GetKolorizace	= chbKolorizace.Checked;
			Close();
		}
	}
}
