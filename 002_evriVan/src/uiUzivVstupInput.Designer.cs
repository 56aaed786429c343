using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace evriVan
{
	public partial class uiUzivVstupInput
	{
		#region Kód vygenerovaný pomocí Návrháře komponent

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			} //if
			base.Dispose(disposing);
		} //Dispose

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupInput));
			this.lblNadpis = new System.Windows.Forms.Label();
			this.pnlJednotky = new System.Windows.Forms.Panel();
			this.cmbJedn = new System.Windows.Forms.ComboBox();
			this.lblJedn = new System.Windows.Forms.Label();
			this.pnlHodnoty = new System.Windows.Forms.Panel();
			this.txbHodnota = new System.Windows.Forms.TextBox();
			this.pnlNapoveda = new System.Windows.Forms.Panel();
			this.btnNapoveda = new System.Windows.Forms.Button();
			this.pnlJednotky.SuspendLayout();
			this.pnlHodnoty.SuspendLayout();
			this.pnlNapoveda.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblNadpis
			// 
			this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblNadpis.Location = new System.Drawing.Point(0, 0);
			this.lblNadpis.Name = "lblNadpis";
			this.lblNadpis.Size = new System.Drawing.Size(219, 27);
			this.lblNadpis.TabIndex = 0;
			this.lblNadpis.Text = "nadpis";
			this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblNadpis.SizeChanged += new System.EventHandler(this.lblNadpis_SizeChanged);
			this.lblNadpis.TextChanged += new System.EventHandler(this.lblNadpis_TextChanged);
			this.lblNadpis.Click += new System.EventHandler(this.control_Click);
			// 
			// pnlJednotky
			// 
			this.pnlJednotky.Controls.Add(this.cmbJedn);
			this.pnlJednotky.Controls.Add(this.lblJedn);
			this.pnlJednotky.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlJednotky.Location = new System.Drawing.Point(243, 0);
			this.pnlJednotky.Name = "pnlJednotky";
			this.pnlJednotky.Size = new System.Drawing.Size(80, 27);
			this.pnlJednotky.TabIndex = 1;
			// 
			// cmbJedn
			// 
			this.cmbJedn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbJedn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbJedn.FormattingEnabled = true;
			this.cmbJedn.Location = new System.Drawing.Point(3, 3);
			this.cmbJedn.Name = "cmbJedn";
			this.cmbJedn.Size = new System.Drawing.Size(77, 21);
			this.cmbJedn.TabIndex = 0;
			this.cmbJedn.Visible = false;
			this.cmbJedn.SelectedIndexChanged += new System.EventHandler(this.cmbJedn_SelectedIndexChanged);
			// 
			// lblJedn
			// 
			this.lblJedn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblJedn.Location = new System.Drawing.Point(0, 0);
			this.lblJedn.Name = "lblJedn";
			this.lblJedn.Size = new System.Drawing.Size(80, 27);
			this.lblJedn.TabIndex = 1;
			this.lblJedn.Text = "label1";
			this.lblJedn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblJedn.Click += new System.EventHandler(this.control_Click);
			// 
			// pnlHodnoty
			// 
			this.pnlHodnoty.Controls.Add(this.txbHodnota);
			this.pnlHodnoty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlHodnoty.Location = new System.Drawing.Point(323, 0);
			this.pnlHodnoty.MinimumSize = new System.Drawing.Size(30, 0);
			this.pnlHodnoty.Name = "pnlHodnoty";
			this.pnlHodnoty.Size = new System.Drawing.Size(136, 27);
			this.pnlHodnoty.TabIndex = 2;
			this.pnlHodnoty.Click += new System.EventHandler(this.control_Click);
			// 
			// txbHodnota
			// 
			this.txbHodnota.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txbHodnota.BackColor = System.Drawing.SystemColors.Window;
			this.txbHodnota.Location = new System.Drawing.Point(3, 4);
			this.txbHodnota.Name = "txbHodnota";
			this.txbHodnota.Size = new System.Drawing.Size(130, 20);
			this.txbHodnota.TabIndex = 2;
			this.txbHodnota.Enter += new System.EventHandler(this.txbHodnota_Enter);
			this.txbHodnota.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbHodnota_KeyDown);
			this.txbHodnota.Leave += new System.EventHandler(this.txbHodnota_Leave);
			// 
			// pnlNapoveda
			// 
			this.pnlNapoveda.Controls.Add(this.btnNapoveda);
			this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlNapoveda.Location = new System.Drawing.Point(219, 0);
			this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
			this.pnlNapoveda.Name = "pnlNapoveda";
			this.pnlNapoveda.Size = new System.Drawing.Size(24, 27);
			this.pnlNapoveda.TabIndex = 6;
			// 
			// btnNapoveda
			// 
			this.btnNapoveda.Image = ((System.Drawing.Image)(resources.GetObject("btnNapoveda.Image")));
			this.btnNapoveda.Location = new System.Drawing.Point(0, 2);
			this.btnNapoveda.Name = "btnNapoveda";
			this.btnNapoveda.Size = new System.Drawing.Size(24, 23);
			this.btnNapoveda.TabIndex = 0;
			this.btnNapoveda.UseVisualStyleBackColor = true;
			this.btnNapoveda.Click += new System.EventHandler(this.btnNapoveda_Click);
			// 
			// uiUzivVstupInput
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlHodnoty);
			this.Controls.Add(this.pnlJednotky);
			this.Controls.Add(this.pnlNapoveda);
			this.Controls.Add(this.lblNadpis);
			this.Name = "uiUzivVstupInput";
			this.pnlJednotky.ResumeLayout(false);
			this.pnlHodnoty.ResumeLayout(false);
			this.pnlHodnoty.PerformLayout();
			this.pnlNapoveda.ResumeLayout(false);
			this.ResumeLayout(false);

		} //InitializeComponent
		#endregion
		Font m_vychoziFont;
		Font m_fontMensi;

		private Label lblNadpis;
		private Panel pnlJednotky;
		private Label lblJedn;
		private ComboBox cmbJedn;
		private Panel pnlHodnoty;
		private TextBox txbHodnota;
		private Panel pnlNapoveda;
		private Button btnNapoveda;
		string m_txbPuvodniHodnota = "";
	}//class
}//namespace
