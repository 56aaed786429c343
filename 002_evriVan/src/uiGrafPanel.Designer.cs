namespace evriVan
{
    partial class uiGrafPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.zgGraf = new ZedGraph.ZedGraphControl();
            this.ttHlavni = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // zgGraf
            // 
            this.zgGraf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zgGraf.EditButtons = System.Windows.Forms.MouseButtons.Left;
            this.zgGraf.Location = new System.Drawing.Point(0, 0);
            this.zgGraf.Name = "zgGraf";
            this.zgGraf.PanModifierKeys = System.Windows.Forms.Keys.Shift;
            this.zgGraf.ScrollGrace = 0D;
            this.zgGraf.ScrollMaxX = 0D;
            this.zgGraf.ScrollMaxY = 0D;
            this.zgGraf.ScrollMaxY2 = 0D;
            this.zgGraf.ScrollMinX = 0D;
            this.zgGraf.ScrollMinY = 0D;
            this.zgGraf.ScrollMinY2 = 0D;
            this.zgGraf.Size = new System.Drawing.Size(783, 776);
            this.zgGraf.TabIndex = 2;
            this.zgGraf.UseExtendedPrintDialog = true;
            this.zgGraf.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zgGraf_MouseMoveEvent);
            // 
            // uiGrafPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.zgGraf);
            this.Name = "uiGrafPanel";
            this.Size = new System.Drawing.Size(783, 776);
            this.ResumeLayout(false);

        }

        #endregion

        private ZedGraph.ZedGraphControl zgGraf;
        private System.Windows.Forms.ToolTip ttHlavni;
    }
}
