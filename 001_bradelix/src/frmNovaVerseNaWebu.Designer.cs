namespace bradelix
{
    partial class frmNovaVerseNaWebu
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ListView lvVerze;
        private System.Windows.Forms.ColumnHeader chVerze;
        private System.Windows.Forms.ColumnHeader chPopis;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.lvVerze = new System.Windows.Forms.ListView();
            this.chVerze = new System.Windows.Forms.ColumnHeader();
            this.chPopis = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(454, 30);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Na webu je nová verze programu.";
            // 
            // lvVerze
            // 
            this.lvVerze.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvVerze.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVerze,
            this.chPopis});
            this.lvVerze.FullRowSelect = true;
            this.lvVerze.Location = new System.Drawing.Point(12, 42);
            this.lvVerze.Name = "lvVerze";
            this.lvVerze.Size = new System.Drawing.Size(454, 150);
            this.lvVerze.TabIndex = 1;
            this.lvVerze.UseCompatibleStateImageBehavior = false;
            this.lvVerze.View = System.Windows.Forms.View.Details;
            // 
            // chVerze
            // 
            this.chVerze.Text = "Verze";
            this.chVerze.Width = 90;
            // 
            // chPopis
            // 
            this.chPopis.Text = "Popis";
            this.chPopis.Width = 340;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(310, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(391, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmNovaVerseNaWebu
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 239);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lvVerze);
            this.Controls.Add(this.lblInfo);
            this.MinimizeBox = false;
            this.Name = "frmNovaVerseNaWebu";
            this.Text = "frmNovaVerseNaWebu";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNovaVerseNaWebu_FormClosing);
            this.Load += new System.EventHandler(this.frmNovaVerseNaWebu_Load);
            this.ResumeLayout(false);
        }
    }
}
