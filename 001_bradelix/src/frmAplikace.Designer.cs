using System;
using System.Management;
using System.Windows.Forms;
using System.Drawing;
using evriVan; 
using Microsoft.Win32; 

namespace bradelix
{
    public partial class frmAplikace : System.Windows.Forms.Form

    {
    private ToolStrip tsAplikace;
    private ToolStripButton tsAppNovy;
    private ToolStripButton tsAppOpen;
    private ToolStripButton tsAppSave;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton tsAppVlastnosti;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton tsAppPrintPrev;
    private ToolStripButton tsAppPrint;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripButton tsAppAbout;
    private Panel panelHlavni;
    private Panel panelStredni;
    private Splitter splitterPravy;
    private Panel panelPravy;
    private Splitter splitterLevy;
    private Panel panelLevy;
    private Label lblNadpisRozsah;
    private uiVyrobniRozsah uiVyrobniRozsah1;
    private Label lblNadpisVybranyRozsah;
    private uiProjekt uiProjekt1;
    private uiStred uiStred1;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripDropDownButton tsbJazyk;
    private ToolStripMenuItem miJcj;
    private ToolStripMenuItem miJaj;
    private ToolStripMenuItem miJnj;
    private ToolStripMenuItem miJfj;
    private ImageList imageList;
    private ToolStripButton tsbNastaveniProgramu;
    private ToolStripButton tsbJazykVybrany;
    private Panel panelPruhledny;
    private Panel panelPruhledny2;
    private Panel panelPruhledny3;
    private System.ComponentModel.IContainer components;

        /// <summary>
        /// Vyčistí všechny použité zdroje.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měly spravované prostředky zlikvidovat; jinak nepravda.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Metoda vyžadovaná pro Designer - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new    System.ComponentModel.ComponentResourceManager(typeof(frmAplikace));
            this.tsAplikace = new System.Windows.Forms.ToolStrip();
            this.tsAppNovy = new System.Windows.Forms.ToolStripButton();
            this.tsAppOpen = new System.Windows.Forms.ToolStripButton();
            this.tsAppSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsAppVlastnosti = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsAppPrintPrev = new System.Windows.Forms.ToolStripButton();
            this.tsAppPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNastaveniProgramu = new System.Windows.Forms.ToolStripButton();
            this.tsbJazyk = new System.Windows.Forms.ToolStripDropDownButton();
            this.miJcj = new System.Windows.Forms.ToolStripMenuItem();
            this.miJaj = new System.Windows.Forms.ToolStripMenuItem();
            this.miJnj = new System.Windows.Forms.ToolStripMenuItem();
            this.miJfj = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbJazykVybrany = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsAppAbout = new System.Windows.Forms.ToolStripButton();
            this.panelHlavni = new System.Windows.Forms.Panel();
            this.panelStredni = new System.Windows.Forms.Panel();
            this.splitterPravy = new System.Windows.Forms.Splitter();
            this.panelPravy = new System.Windows.Forms.Panel();
            this.lblNadpisVybranyRozsah = new System.Windows.Forms.Label();
            this.splitterLevy = new System.Windows.Forms.Splitter();
            this.panelLevy = new System.Windows.Forms.Panel();
            this.lblNadpisRozsah = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelPruhledny = new System.Windows.Forms.Panel();
            this.panelPruhledny2 = new System.Windows.Forms.Panel();
            this.panelPruhledny3 = new System.Windows.Forms.Panel();
            this.uiStred1 = new uiStred();
            this.uiProjekt1 = new uiProjekt();
            this.uiVyrobniRozsah1 = new uiVyrobniRozsah();
            this.tsAplikace.SuspendLayout();
            this.panelHlavni.SuspendLayout();
            this.panelStredni.SuspendLayout();
            this.panelPravy.SuspendLayout();
            this.panelLevy.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsAplikace
            // 
            this.tsAplikace.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsAplikace.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAppNovy,
            this.tsAppOpen,
            this.tsAppSave,
            this.toolStripSeparator1,
            this.tsAppVlastnosti,
            this.toolStripSeparator2,
            this.tsAppPrintPrev,
            this.tsAppPrint,
            this.toolStripSeparator4,
            this.tsbNastaveniProgramu,
            this.tsbJazyk,
            this.tsbJazykVybrany,
            this.toolStripSeparator3,
            this.tsAppAbout});
            this.tsAplikace.Location = new System.Drawing.Point(0, 0);
            this.tsAplikace.Name = "tsAplikace";
            this.tsAplikace.Size = new System.Drawing.Size(796, 25);
            this.tsAplikace.TabIndex = 0;
            this.tsAplikace.Text = "toolStrip1";
            // 
            // tsAppNovy
            // 
            this.tsAppNovy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAppNovy.Image = ((System.Drawing.Image)(resources.GetObject("tsAppNovy.Image")));
            this.tsAppNovy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAppNovy.Name = "tsAppNovy";
            this.tsAppNovy.Size = new System.Drawing.Size(23, 22);
            this.tsAppNovy.Click += new System.EventHandler(this.tsAppNovy_Click);
            // 
            // tsAppOpen
            // 
            this.tsAppOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAppOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsAppOpen.Image")));
            this.tsAppOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAppOpen.Name = "tsAppOpen";
            this.tsAppOpen.Size = new System.Drawing.Size(23, 22);
            this.tsAppOpen.Text = "toolStripButton1";
            this.tsAppOpen.Click += new System.EventHandler(this.tsAppOpen_Click);
            // 
            // tsAppSave
            // 
            this.tsAppSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAppSave.Image = ((System.Drawing.Image)(resources.GetObject("tsAppSave.Image")));
            this.tsAppSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAppSave.Name = "tsAppSave";
            this.tsAppSave.Size = new System.Drawing.Size(23, 22);
            this.tsAppSave.Text = "toolStripButton1";
            this.tsAppSave.Click += new System.EventHandler(this.tsAppSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsAppVlastnosti
            // 
            this.tsAppVlastnosti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAppVlastnosti.Image = ((System.Drawing.Image)(resources.GetObject("tsAppVlastnosti.Image")));
            this.tsAppVlastnosti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAppVlastnosti.Name = "tsAppVlastnosti";
            this.tsAppVlastnosti.Size = new System.Drawing.Size(23, 22);
            this.tsAppVlastnosti.Text = "toolStripButton1";
            this.tsAppVlastnosti.Click += new System.EventHandler(this.tsAppVlastnosti_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsAppPrintPrev
            // 
            this.tsAppPrintPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAppPrintPrev.Image = ((System.Drawing.Image)(resources.GetObject("tsAppPrintPrev.Image")));
            this.tsAppPrintPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAppPrintPrev.Name = "tsAppPrintPrev";
            this.tsAppPrintPrev.Size = new System.Drawing.Size(23, 22);
            this.tsAppPrintPrev.Text = "toolStripButton1";
            this.tsAppPrintPrev.Click += new System.EventHandler(this.tsAppPrintPrev_Click);
            // 
            // tsAppPrint
            // 
            this.tsAppPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAppPrint.Image = ((System.Drawing.Image)(resources.GetObject("tsAppPrint.Image")));
            this.tsAppPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAppPrint.Name = "tsAppPrint";
            this.tsAppPrint.Size = new System.Drawing.Size(23, 22);
            this.tsAppPrint.Text = "toolStripButton1";
            this.tsAppPrint.Click += new System.EventHandler(this.tsAppPrint_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbNastaveniProgramu
            // 
            this.tsbNastaveniProgramu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNastaveniProgramu.Image = ((System.Drawing.Image)(resources.GetObject("tsbNastaveniProgramu.Image")));
            this.tsbNastaveniProgramu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNastaveniProgramu.Name = "tsbNastaveniProgramu";
            this.tsbNastaveniProgramu.Size = new System.Drawing.Size(23, 22);
            this.tsbNastaveniProgramu.Text = "toolStripButton1";
            this.tsbNastaveniProgramu.Click += new System.EventHandler(this.tsbNastaveniProgramu_Click);
            // 
            // tsbJazyk
            // 
            this.tsbJazyk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbJazyk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miJcj,
            this.miJaj,
            this.miJnj,
            this.miJfj});
            this.tsbJazyk.Image = ((System.Drawing.Image)(resources.GetObject("tsbJazyk.Image")));
            this.tsbJazyk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbJazyk.Name = "tsbJazyk";
            this.tsbJazyk.Size = new System.Drawing.Size(29, 22);
            this.tsbJazyk.Text = "toolStripDropDownButton1";
            // 
            // miJcj
            // 
            this.miJcj.Name = "miJcj";
            this.miJcj.Size = new System.Drawing.Size(137, 22);
            this.miJcj.Text = "cesky";
            this.miJcj.Click += new System.EventHandler(this.miJcj_Click);
            // 
            // miJaj
            // 
            this.miJaj.Name = "miJaj";
            this.miJaj.Size = new System.Drawing.Size(137, 22);
            this.miJaj.Text = "anglicky";
            this.miJaj.Click += new System.EventHandler(this.miJaj_Click);
            // 
            // miJnj
            // 
            this.miJnj.Name = "miJnj";
            this.miJnj.Size = new System.Drawing.Size(137, 22);
            this.miJnj.Text = "nemecky";
            this.miJnj.Click += new System.EventHandler(this.miJnj_Click);
            // 
            // miJfj
            // 
            this.miJfj.Name = "miJfj";
            this.miJfj.Size = new System.Drawing.Size(137, 22);
            this.miJfj.Text = "francouzsky";
            this.miJfj.Visible = false;
            this.miJfj.Click += new System.EventHandler(this.miJfj_Click);
            // 
            // tsbJazykVybrany
            // 
            this.tsbJazykVybrany.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbJazykVybrany.Image = ((System.Drawing.Image)(resources.GetObject("tsbJazykVybrany.Image")));
            this.tsbJazykVybrany.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbJazykVybrany.Name = "tsbJazykVybrany";
            this.tsbJazykVybrany.Size = new System.Drawing.Size(23, 22);
            this.tsbJazykVybrany.Visible = false;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsAppAbout
            // 
            this.tsAppAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAppAbout.Image = ((System.Drawing.Image)(resources.GetObject("tsAppAbout.Image")));
            this.tsAppAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAppAbout.Name = "tsAppAbout";
            this.tsAppAbout.Size = new System.Drawing.Size(23, 22);
            this.tsAppAbout.Text = "toolStripButton1";
            this.tsAppAbout.Click += new System.EventHandler(this.tsAppAbout_Click);
            // 
            // panelHlavni
            // 
            this.panelHlavni.BackColor = System.Drawing.Color.YellowGreen;
            this.panelHlavni.Controls.Add(this.panelStredni);
            this.panelHlavni.Controls.Add(this.splitterPravy);
            this.panelHlavni.Controls.Add(this.panelPravy);
            this.panelHlavni.Controls.Add(this.splitterLevy);
            this.panelHlavni.Controls.Add(this.panelLevy);
            this.panelHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHlavni.Location = new System.Drawing.Point(0, 25);
            this.panelHlavni.Name = "panelHlavni";
            this.panelHlavni.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.panelHlavni.Size = new System.Drawing.Size(796, 393);
            this.panelHlavni.TabIndex = 1;
            // 
            // panelStredni
            // 
            this.panelStredni.Controls.Add(this.panelPruhledny2);
            this.panelStredni.Controls.Add(this.uiStred1);
            this.panelStredni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStredni.Location = new System.Drawing.Point(242, 1);
            this.panelStredni.Name = "panelStredni";
            this.panelStredni.Size = new System.Drawing.Size(342, 392);
            this.panelStredni.TabIndex = 4;
            // 
            // splitterPravy
            // 
            this.splitterPravy.BackColor = System.Drawing.Color.YellowGreen;
            this.splitterPravy.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterPravy.Location = new System.Drawing.Point(584, 1);
            this.splitterPravy.Name = "splitterPravy";
            this.splitterPravy.Size = new System.Drawing.Size(12, 392);
            this.splitterPravy.TabIndex = 3;
            this.splitterPravy.TabStop = false;
            // 
            // panelPravy
            // 
            this.panelPravy.Controls.Add(this.panelPruhledny3);
            this.panelPravy.Controls.Add(this.uiProjekt1);
            this.panelPravy.Controls.Add(this.lblNadpisVybranyRozsah);
            this.panelPravy.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelPravy.Location = new System.Drawing.Point(596, 1);
            this.panelPravy.Name = "panelPravy";
            this.panelPravy.Size = new System.Drawing.Size(200, 392);
            this.panelPravy.TabIndex = 2;
            // 
            // lblNadpisVybranyRozsah
            // 
            this.lblNadpisVybranyRozsah.BackColor = System.Drawing.Color.YellowGreen;
            this.lblNadpisVybranyRozsah.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNadpisVybranyRozsah.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpisVybranyRozsah.Location = new System.Drawing.Point(0, 0);
            this.lblNadpisVybranyRozsah.Name = "lblNadpisVybranyRozsah";
            this.lblNadpisVybranyRozsah.Size = new System.Drawing.Size(200, 28);
            this.lblNadpisVybranyRozsah.TabIndex = 1;
            this.lblNadpisVybranyRozsah.Text = "label1";
            this.lblNadpisVybranyRozsah.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitterLevy
            // 
            this.splitterLevy.BackColor = System.Drawing.Color.YellowGreen;
            this.splitterLevy.Location = new System.Drawing.Point(230, 1);
            this.splitterLevy.Name = "splitterLevy";
            this.splitterLevy.Size = new System.Drawing.Size(12, 392);
            this.splitterLevy.TabIndex = 1;
            this.splitterLevy.TabStop = false;
            // 
            // panelLevy
            // 
            this.panelLevy.Controls.Add(this.panelPruhledny);
            this.panelLevy.Controls.Add(this.uiVyrobniRozsah1);
            this.panelLevy.Controls.Add(this.lblNadpisRozsah);
            this.panelLevy.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLevy.Location = new System.Drawing.Point(0, 1);
            this.panelLevy.Name = "panelLevy";
            this.panelLevy.Size = new System.Drawing.Size(230, 392);
            this.panelLevy.TabIndex = 0;
            // 
            // lblNadpisRozsah
            // 
            this.lblNadpisRozsah.BackColor = System.Drawing.Color.YellowGreen;
            this.lblNadpisRozsah.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNadpisRozsah.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpisRozsah.Location = new System.Drawing.Point(0, 0);
            this.lblNadpisRozsah.Name = "lblNadpisRozsah";
            this.lblNadpisRozsah.Size = new System.Drawing.Size(230, 28);
            this.lblNadpisRozsah.TabIndex = 0;
            this.lblNadpisRozsah.Text = "label1";
            this.lblNadpisRozsah.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "fj.png");
            // 
            // panelPruhledny
            // 
            this.panelPruhledny.BackColor = System.Drawing.Color.Silver;
            this.panelPruhledny.Location = new System.Drawing.Point(12, 121);
            this.panelPruhledny.Name = "panelPruhledny";
            this.panelPruhledny.Size = new System.Drawing.Size(200, 100);
            this.panelPruhledny.TabIndex = 1;
            // 
            // panelPruhledny2
            // 
            this.panelPruhledny2.BackColor = System.Drawing.Color.Silver;
            this.panelPruhledny2.Location = new System.Drawing.Point(71, 146);
            this.panelPruhledny2.Name = "panelPruhledny2";
            this.panelPruhledny2.Size = new System.Drawing.Size(200, 100);
            this.panelPruhledny2.TabIndex = 2;
            // 
            // panelPruhledny3
            // 
            this.panelPruhledny3.BackColor = System.Drawing.Color.Silver;
            this.panelPruhledny3.Location = new System.Drawing.Point(6, 146);
            this.panelPruhledny3.Name = "panelPruhledny3";
            this.panelPruhledny3.Size = new System.Drawing.Size(188, 100);
            this.panelPruhledny3.TabIndex = 3;
            // 
            // uiStred1
            // 
            this.uiStred1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiStred1.Location = new System.Drawing.Point(0, 0);
            this.uiStred1.Name = "uiStred1";
            this.uiStred1.Size = new System.Drawing.Size(342, 392);
            this.uiStred1.TabIndex = 0;
            // 
            // uiProjekt1
            // 
            this.uiProjekt1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiProjekt1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiProjekt1.Location = new System.Drawing.Point(0, 28);
            this.uiProjekt1.Name = "uiProjekt1";
            this.uiProjekt1.Size = new System.Drawing.Size(200, 364);
            this.uiProjekt1.TabIndex = 2;
            // 
            // uiVyrobniRozsah1
            // 
            this.uiVyrobniRozsah1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiVyrobniRozsah1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiVyrobniRozsah1.Location = new System.Drawing.Point(0, 28);
            this.uiVyrobniRozsah1.Name = "uiVyrobniRozsah1";
            this.uiVyrobniRozsah1.Size = new System.Drawing.Size(230, 364);
            this.uiVyrobniRozsah1.TabIndex = 1;
            // 
            // frmAplikace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(796, 418);
            this.Controls.Add(this.panelHlavni);
            this.Controls.Add(this.tsAplikace);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAplikace";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAplikace_FormClosing);
            this.Load += new System.EventHandler(this.frmAplikace_Load);
            this.Resize += new System.EventHandler(this.frmAplikace_Resize);
            this.tsAplikace.ResumeLayout(false);
            this.tsAplikace.PerformLayout();
            this.panelHlavni.ResumeLayout(false);
            this.panelStredni.ResumeLayout(false);
            this.panelPravy.ResumeLayout(false);
            this.panelLevy.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
