#pragma warning disable 1591

namespace evriVan {
    
    
    /// <summary>
    ///Represents a Windows Forms control for viewing DXF documents.
    ///</summary>
    partial class uiDxfObrazek {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiDxfObrazek));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.nudStrany = new System.Windows.Forms.NumericUpDown();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printDialogObr = new System.Windows.Forms.PrintDialog();
            this.cmsPlocha = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSepCAD11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsNastroje = new System.Windows.Forms.ToolStrip();
            this.tsSepCAD11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSep = new System.Windows.Forms.ToolStripSeparator();
            this.ttHlavni = new System.Windows.Forms.ToolTip(this.components);
            this.miZall = new System.Windows.Forms.ToolStripMenuItem();
            this.miZ11 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZ21 = new System.Windows.Forms.ToolStripMenuItem();
            this.miZpan = new System.Windows.Forms.ToolStripMenuItem();
            this.miZplus = new System.Windows.Forms.ToolStripMenuItem();
            this.miZminus = new System.Windows.Forms.ToolStripMenuItem();
            this.miZpredesly = new System.Windows.Forms.ToolStripMenuItem();
            this.miZdopredu = new System.Windows.Forms.ToolStripMenuItem();
            this.miCAD11 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportDoIFC = new System.Windows.Forms.ToolStripMenuItem();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miTisk = new System.Windows.Forms.ToolStripMenuItem();
            this.miDoNovehoOkna = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbZAll = new System.Windows.Forms.ToolStripButton();
            this.tsbZ12 = new System.Windows.Forms.ToolStripButton();
            this.tsbZ11 = new System.Windows.Forms.ToolStripButton();
            this.tsbZ21 = new System.Windows.Forms.ToolStripButton();
            this.tsbZ22 = new System.Windows.Forms.ToolStripButton();
            this.tsbZPan = new System.Windows.Forms.ToolStripButton();
            this.tsbZplus = new System.Windows.Forms.ToolStripButton();
            this.tsbZminus = new System.Windows.Forms.ToolStripButton();
            this.tsbZPredesly = new System.Windows.Forms.ToolStripButton();
            this.tsbZDopredu = new System.Windows.Forms.ToolStripButton();
            this.tsbCAD11 = new System.Windows.Forms.ToolStripButton();
            this.tsbExportDoIFC = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbTisk = new System.Windows.Forms.ToolStripButton();
            this.tsbNoveOkno = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudStrany)).BeginInit();
            this.cmsPlocha.SuspendLayout();
            this.tsNastroje.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "PrintHS.png");
            this.imageList1.Images.SetKeyName(11, "Save.bmp");
            this.imageList1.Images.SetKeyName(12, "meritko1_1_download.png");
            this.imageList1.Images.SetKeyName(13, "search.png");
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // nudStrany
            // 
            this.nudStrany.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudStrany.InterceptArrowKeys = false;
            this.nudStrany.Location = new System.Drawing.Point(368, 4);
            this.nudStrany.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStrany.Name = "nudStrany";
            this.nudStrany.Size = new System.Drawing.Size(80, 20);
            this.nudStrany.TabIndex = 2;
            this.nudStrany.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStrany.Visible = false;
            this.nudStrany.ValueChanged += new System.EventHandler(this.nudStrany_ValueChanged);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "dxf";
            this.saveFileDialog1.Filter = "Výkresy (*.dxf)|*.dxf|Všechny soubory|*.*";
            this.saveFileDialog1.Title = "Uložení výkresu v měřítku 1:1";
            // 
            // printDialogObr
            // 
            this.printDialogObr.UseEXDialog = true;
            // 
            // cmsPlocha
            // 
            this.cmsPlocha.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miZall,
            this.miZ11,
            this.miZ21,
            this.miZpan,
            this.miZplus,
            this.miZminus,
            this.miZpredesly,
            this.miZdopredu,
            this.miSepCAD11,
            this.miCAD11,
            this.tsmiExportDoIFC,
            this.miSave,
            this.toolStripSeparator2,
            this.miTisk,
            this.miDoNovehoOkna});
            this.cmsPlocha.Name = "cmsPlocha";
            this.cmsPlocha.Size = new System.Drawing.Size(242, 324);
            // 
            // miSepCAD11
            // 
            this.miSepCAD11.Name = "miSepCAD11";
            this.miSepCAD11.Size = new System.Drawing.Size(238, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(238, 6);
            // 
            // tsNastroje
            // 
            this.tsNastroje.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbZAll,
            this.tsbZ12,
            this.tsbZ11,
            this.tsbZ21,
            this.tsbZ22,
            this.tsbZPan,
            this.tsbZplus,
            this.tsbZminus,
            this.tsbZPredesly,
            this.tsbZDopredu,
            this.tsSepCAD11,
            this.tsbCAD11,
            this.tsbExportDoIFC,
            this.tsbSave,
            this.tsSep,
            this.tsbTisk,
            this.tsbNoveOkno});
            this.tsNastroje.Location = new System.Drawing.Point(0, 0);
            this.tsNastroje.Name = "tsNastroje";
            this.tsNastroje.Size = new System.Drawing.Size(456, 25);
            this.tsNastroje.TabIndex = 3;
            this.tsNastroje.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolBarZoom_ButtonClick);
            // 
            // tsSepCAD11
            // 
            this.tsSepCAD11.Name = "tsSepCAD11";
            this.tsSepCAD11.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSep
            // 
            this.tsSep.Name = "tsSep";
            this.tsSep.Size = new System.Drawing.Size(6, 25);
            // 
            // miZall
            // 
            this.miZall.Image = ((System.Drawing.Image)(resources.GetObject("miZall.Image")));
            this.miZall.Name = "miZall";
            this.miZall.Size = new System.Drawing.Size(241, 22);
            this.miZall.Text = "Zoom - základní";
            this.miZall.Click += new System.EventHandler(this.miZall_Click);
            // 
            // miZ11
            // 
            this.miZ11.Image = ((System.Drawing.Image)(resources.GetObject("miZ11.Image")));
            this.miZ11.Name = "miZ11";
            this.miZ11.Size = new System.Drawing.Size(241, 22);
            this.miZ11.Text = "Zoom - horní polovina plochy";
            this.miZ11.Click += new System.EventHandler(this.miZ11_Click);
            // 
            // miZ21
            // 
            this.miZ21.Image = ((System.Drawing.Image)(resources.GetObject("miZ21.Image")));
            this.miZ21.Name = "miZ21";
            this.miZ21.Size = new System.Drawing.Size(241, 22);
            this.miZ21.Text = "Zoom - spodní polovina plochy";
            this.miZ21.Click += new System.EventHandler(this.miZ21_Click);
            // 
            // miZpan
            // 
            this.miZpan.Image = ((System.Drawing.Image)(resources.GetObject("miZpan.Image")));
            this.miZpan.Name = "miZpan";
            this.miZpan.Size = new System.Drawing.Size(241, 22);
            this.miZpan.Text = "Zoom - posun";
            this.miZpan.Click += new System.EventHandler(this.miZpan_Click);
            // 
            // miZplus
            // 
            this.miZplus.Image = ((System.Drawing.Image)(resources.GetObject("miZplus.Image")));
            this.miZplus.Name = "miZplus";
            this.miZplus.Size = new System.Drawing.Size(241, 22);
            this.miZplus.Text = "Zoom - zvětšit";
            this.miZplus.Click += new System.EventHandler(this.miZplus_Click);
            // 
            // miZminus
            // 
            this.miZminus.Image = ((System.Drawing.Image)(resources.GetObject("miZminus.Image")));
            this.miZminus.Name = "miZminus";
            this.miZminus.Size = new System.Drawing.Size(241, 22);
            this.miZminus.Text = "Zoom - zmenšit";
            this.miZminus.Click += new System.EventHandler(this.miZminus_Click);
            // 
            // miZpredesly
            // 
            this.miZpredesly.Image = ((System.Drawing.Image)(resources.GetObject("miZpredesly.Image")));
            this.miZpredesly.Name = "miZpredesly";
            this.miZpredesly.Size = new System.Drawing.Size(241, 22);
            this.miZpredesly.Text = "Zoom - předešlý";
            this.miZpredesly.Click += new System.EventHandler(this.miZpredesly_Click);
            // 
            // miZdopredu
            // 
            this.miZdopredu.Image = ((System.Drawing.Image)(resources.GetObject("miZdopredu.Image")));
            this.miZdopredu.Name = "miZdopredu";
            this.miZdopredu.Size = new System.Drawing.Size(241, 22);
            this.miZdopredu.Text = "Zoom - vpřed";
            this.miZdopredu.Click += new System.EventHandler(this.miZdopredu_Click);
            // 
            // miCAD11
            // 
            this.miCAD11.Image = ((System.Drawing.Image)(resources.GetObject("miCAD11.Image")));
            this.miCAD11.Name = "miCAD11";
            this.miCAD11.Size = new System.Drawing.Size(241, 22);
            this.miCAD11.Text = "Export výkresu v měřítku 1:1";
            this.miCAD11.Click += new System.EventHandler(this.miCAD11_Click);
            // 
            // tsmiExportDoIFC
            // 
            this.tsmiExportDoIFC.Image = global::evriVan.Properties.Resources.ifc;
            this.tsmiExportDoIFC.Name = "tsmiExportDoIFC";
            this.tsmiExportDoIFC.Size = new System.Drawing.Size(241, 22);
            this.tsmiExportDoIFC.Text = "Export do IFC";
            this.tsmiExportDoIFC.Visible = false;
            this.tsmiExportDoIFC.Click += new System.EventHandler(this.tsbExportDoIFC_Click);
            // 
            // miSave
            // 
            this.miSave.Image = ((System.Drawing.Image)(resources.GetObject("miSave.Image")));
            this.miSave.Name = "miSave";
            this.miSave.Size = new System.Drawing.Size(241, 22);
            this.miSave.Text = "Uložit výkres (*.dxf)";
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miTisk
            // 
            this.miTisk.Image = ((System.Drawing.Image)(resources.GetObject("miTisk.Image")));
            this.miTisk.Name = "miTisk";
            this.miTisk.Size = new System.Drawing.Size(241, 22);
            this.miTisk.Text = "Tisk";
            this.miTisk.Click += new System.EventHandler(this.miTisk_Click);
            // 
            // miDoNovehoOkna
            // 
            this.miDoNovehoOkna.Image = global::evriVan.Properties.Resources.Zoom;
            this.miDoNovehoOkna.Name = "miDoNovehoOkna";
            this.miDoNovehoOkna.Size = new System.Drawing.Size(241, 22);
            this.miDoNovehoOkna.Text = "Do nového okna";
            this.miDoNovehoOkna.Click += new System.EventHandler(this.miDoNovehoOkna_Click);
            // 
            // tsbZAll
            // 
            this.tsbZAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZAll.Image = global::evriVan.Properties.Resources.zakladni;
            this.tsbZAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZAll.Name = "tsbZAll";
            this.tsbZAll.Size = new System.Drawing.Size(23, 22);
            this.tsbZAll.Text = "Zoom - základní";
            this.tsbZAll.ToolTipText = "Zoom - základní";
            // 
            // tsbZ12
            // 
            this.tsbZ12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZ12.Image = global::evriVan.Properties.Resources.kvadrant1;
            this.tsbZ12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZ12.Name = "tsbZ12";
            this.tsbZ12.Size = new System.Drawing.Size(23, 22);
            this.tsbZ12.Text = "Zoom - 1.kvadrant plochy";
            this.tsbZ12.Visible = false;
            // 
            // tsbZ11
            // 
            this.tsbZ11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZ11.Image = global::evriVan.Properties.Resources.hornipolovina;
            this.tsbZ11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZ11.Name = "tsbZ11";
            this.tsbZ11.Size = new System.Drawing.Size(23, 22);
            this.tsbZ11.Text = "Zoom - horní polovina plochy";
            // 
            // tsbZ21
            // 
            this.tsbZ21.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZ21.Image = global::evriVan.Properties.Resources.spodnipolovina;
            this.tsbZ21.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZ21.Name = "tsbZ21";
            this.tsbZ21.Size = new System.Drawing.Size(23, 22);
            this.tsbZ21.Text = "Zoom - spodní polovina plochy";
            // 
            // tsbZ22
            // 
            this.tsbZ22.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZ22.Image = global::evriVan.Properties.Resources.kvadran4;
            this.tsbZ22.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZ22.Name = "tsbZ22";
            this.tsbZ22.Size = new System.Drawing.Size(23, 22);
            this.tsbZ22.Text = "Zoom - 4.kvadrant plochy";
            this.tsbZ22.Visible = false;
            // 
            // tsbZPan
            // 
            this.tsbZPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZPan.Image = global::evriVan.Properties.Resources.posun;
            this.tsbZPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZPan.Name = "tsbZPan";
            this.tsbZPan.Size = new System.Drawing.Size(23, 22);
            this.tsbZPan.Text = "Zoom - posun";
            // 
            // tsbZplus
            // 
            this.tsbZplus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZplus.Image = global::evriVan.Properties.Resources.zoomPlus;
            this.tsbZplus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZplus.Name = "tsbZplus";
            this.tsbZplus.Size = new System.Drawing.Size(23, 22);
            this.tsbZplus.Text = "Zoom - zvětšit";
            // 
            // tsbZminus
            // 
            this.tsbZminus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZminus.Image = global::evriVan.Properties.Resources.zoomMinus;
            this.tsbZminus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZminus.Name = "tsbZminus";
            this.tsbZminus.Size = new System.Drawing.Size(23, 22);
            this.tsbZminus.Text = "Zoom - zmenšit";
            // 
            // tsbZPredesly
            // 
            this.tsbZPredesly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZPredesly.Image = global::evriVan.Properties.Resources.predchozi;
            this.tsbZPredesly.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZPredesly.Name = "tsbZPredesly";
            this.tsbZPredesly.Size = new System.Drawing.Size(23, 22);
            this.tsbZPredesly.Text = "Zoom - předešlý";
            // 
            // tsbZDopredu
            // 
            this.tsbZDopredu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZDopredu.Image = global::evriVan.Properties.Resources.dalsi;
            this.tsbZDopredu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZDopredu.Name = "tsbZDopredu";
            this.tsbZDopredu.Size = new System.Drawing.Size(23, 22);
            this.tsbZDopredu.Text = "Zoom - vpřed";
            // 
            // tsbCAD11
            // 
            this.tsbCAD11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCAD11.Image = global::evriVan.Properties.Resources.exportdxf11;
            this.tsbCAD11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCAD11.Name = "tsbCAD11";
            this.tsbCAD11.Size = new System.Drawing.Size(23, 22);
            this.tsbCAD11.Text = "Export výkresu v měřítku 1:1";
            // 
            // tsbExportDoIFC
            // 
            this.tsbExportDoIFC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExportDoIFC.Image = global::evriVan.Properties.Resources.ifc;
            this.tsbExportDoIFC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportDoIFC.Name = "tsbExportDoIFC";
            this.tsbExportDoIFC.Size = new System.Drawing.Size(23, 22);
            this.tsbExportDoIFC.Text = "Export do IFC";
            this.tsbExportDoIFC.Visible = false;
            this.tsbExportDoIFC.Click += new System.EventHandler(this.tsbExportDoIFC_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "Uložit výkres (*.dxf)";
            // 
            // tsbTisk
            // 
            this.tsbTisk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTisk.Image = ((System.Drawing.Image)(resources.GetObject("tsbTisk.Image")));
            this.tsbTisk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTisk.Name = "tsbTisk";
            this.tsbTisk.Size = new System.Drawing.Size(23, 22);
            this.tsbTisk.ToolTipText = "Tisk";
            // 
            // tsbNoveOkno
            // 
            this.tsbNoveOkno.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNoveOkno.Image = global::evriVan.Properties.Resources.Zoom;
            this.tsbNoveOkno.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNoveOkno.Name = "tsbNoveOkno";
            this.tsbNoveOkno.Size = new System.Drawing.Size(23, 22);
            this.tsbNoveOkno.Text = "Do nového okna";
            // 
            // uiDxfObrazek
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(200, 120);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ContextMenuStrip = this.cmsPlocha;
            this.Controls.Add(this.nudStrany);
            this.Controls.Add(this.tsNastroje);
            this.Name = "uiDxfObrazek";
            this.Size = new System.Drawing.Size(456, 208);
            this.SizeChanged += new System.EventHandler(this.uiDxfObrazek_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Obrazek_Paint);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uiDxfObrazek_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Obrazek_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.uiDxfObrazek_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Obrazek_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.nudStrany)).EndInit();
            this.cmsPlocha.ResumeLayout(false);
            this.tsNastroje.ResumeLayout(false);
            this.tsNastroje.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

#pragma warning restore 1591
