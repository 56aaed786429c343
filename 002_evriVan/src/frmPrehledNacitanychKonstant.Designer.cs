using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace evriVan
{
	/// <summary>
	/// Summary description for frmPrehledNacitanychKonstant.
	/// </summary>
	public partial class frmPrehledNacitanychKonstant : System.Windows.Forms.Form
	{
		/// <summary>
		/// This font is created in the constructor from the list view font and applied to every
		/// row.
		/// </summary>
		private System.Drawing.Font m_fontRadky;
		private System.Windows.Forms.ListView lvTabulka;
		private System.Windows.Forms.ColumnHeader clKonstanta;
		private System.Windows.Forms.ColumnHeader clAktualniHodnota;
		private System.Windows.Forms.ColumnHeader clNovaHodnota;
		/// <summary>
		/// btnCancel returns Cancel and btnPokracovat returns OK. As the form's cancel and accept
		/// buttons, they also answer Esc and Enter.
		/// </summary>
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnPokracovat;
		private System.Windows.Forms.ColumnHeader clStruktura;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblAutor;
		private System.Windows.Forms.Label lblDatumVytvoreni;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrehledNacitanychKonstant));
			this.lvTabulka = new System.Windows.Forms.ListView();
			this.clStruktura = new System.Windows.Forms.ColumnHeader();
			this.clKonstanta = new System.Windows.Forms.ColumnHeader();
			this.clAktualniHodnota = new System.Windows.Forms.ColumnHeader();
			this.clNovaHodnota = new System.Windows.Forms.ColumnHeader();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnPokracovat = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblAutor = new System.Windows.Forms.Label();
			this.lblDatumVytvoreni = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lvTabulka
			// 
			this.lvTabulka.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvTabulka.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.clStruktura,
																						this.clKonstanta,
																						this.clAktualniHodnota,
																						this.clNovaHodnota});
			this.lvTabulka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.lvTabulka.FullRowSelect = true;
			this.lvTabulka.GridLines = true;
			this.lvTabulka.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvTabulka.Location = new System.Drawing.Point(12, 31);
			this.lvTabulka.Name = "lvTabulka";
			this.lvTabulka.ShowGroups = false;
			this.lvTabulka.Size = new System.Drawing.Size(752, 487);
			this.lvTabulka.TabIndex = 0;
			this.lvTabulka.UseCompatibleStateImageBehavior = false;
			this.lvTabulka.View = System.Windows.Forms.View.Details;
			// 
			// clStruktura
			// 
			this.clStruktura.Text = "Struktura";
			this.clStruktura.Width = 120;
			// 
			// clKonstanta
			// 
			this.clKonstanta.Text = "Konstanta";
			this.clKonstanta.Width = 118;
			// 
			// clAktualniHodnota
			// 
			this.clAktualniHodnota.Text = "Aktuální hodnota ve struktuře";
			this.clAktualniHodnota.Width = 172;
			// 
			// clNovaHodnota
			// 
			this.clNovaHodnota.Text = "Nová hodnota ze souboru";
			this.clNovaHodnota.Width = 201;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(667, 528);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(98, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnPokracovat
			// 
			this.btnPokracovat.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnPokracovat.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnPokracovat.Location = new System.Drawing.Point(563, 528);
			this.btnPokracovat.Name = "btnPokracovat";
			this.btnPokracovat.Size = new System.Drawing.Size(98, 23);
			this.btnPokracovat.TabIndex = 2;
			this.btnPokracovat.Text = "Pokračovat";
			this.btnPokracovat.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Autor:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.label2.Location = new System.Drawing.Point(228, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Datum vytvoření:";
			// 
			// lblAutor
			// 
			this.lblAutor.AutoSize = true;
			this.lblAutor.Location = new System.Drawing.Point(59, 9);
			this.lblAutor.Name = "lblAutor";
			this.lblAutor.Size = new System.Drawing.Size(35, 13);
			this.lblAutor.TabIndex = 5;
			this.lblAutor.Text = "label3";
			// 
			// lblDatumVytvoreni
			// 
			this.lblDatumVytvoreni.AutoSize = true;
			this.lblDatumVytvoreni.Location = new System.Drawing.Point(340, 9);
			this.lblDatumVytvoreni.Name = "lblDatumVytvoreni";
			this.lblDatumVytvoreni.Size = new System.Drawing.Size(35, 13);
			this.lblDatumVytvoreni.TabIndex = 6;
			this.lblDatumVytvoreni.Text = "label4";
			// 
			// frmPrehledNacitanychKonstant
			// 
			this.AcceptButton = this.btnPokracovat;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(776, 560);
			this.Controls.Add(this.lblDatumVytvoreni);
			this.Controls.Add(this.lblAutor);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnPokracovat);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lvTabulka);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmPrehledNacitanychKonstant";
			this.ShowInTaskbar = false;
			this.Text = "Přehled načítaných konstant ze souboru";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
