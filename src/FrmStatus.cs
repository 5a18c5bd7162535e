/*
 * Topmost window without a control box or taskbar entry. It shows the application version on one
 * label and a caller-supplied status line on the other.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxdaVan
{
	/// <summary>
	/// Form zobrazici status task manageru
	/// </summary>
	public class FrmStatus : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lStatus;
        private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// konstruktor
		/// </summary>
		public FrmStatus()
		{
			InitializeComponent();

            // Replaces the designer's placeholder text with the full version string.
            this.label1.Text = App.MyVersionFull;

			this.label1.Refresh();

		}

		/// <summary>
		/// Jen provedu to, co se radi v dispose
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
		/// Inicializace
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmStatus));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lStatus
            // 
            this.lStatus.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.lStatus.Location = new System.Drawing.Point(88, 48);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(464, 24);
            this.lStatus.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label1.Location = new System.Drawing.Point(88, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(464, 24);
            this.label1.TabIndex = 3;
            this.label1.Text = "IxdaVan ";
            // 
            // FrmStatus
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(566, 78);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lStatus);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Nastavi status a refreshne
		/// </summary>
		/// <param name="status"></param>
		public void SetStatus(string status)
		{
			this.lStatus.Text = status;
			lStatus.Refresh();
			// Refresh paints synchronously, so the new status appears even if the caller keeps the
			// UI thread busy and never pumps messages.
			Refresh();

		}
	}

}
