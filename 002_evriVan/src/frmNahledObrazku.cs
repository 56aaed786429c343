/*
 * Shows an image in a zoomed, docked picture box, taken either directly as an Image or loaded from
 * a file path. Every constructor sets the window to 800 by 600, and the form passes itself to
 * Nastaveni on Load and on FormClosing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace evriVan {
	// okno zobrazuje náhled obrázku
	public partial class frmNahledObrazku: Form {
		private int DEFAULT_MAX_W = 800;
		private int DEFAULT_MAX_H = 600;
        public frmNahledObrazku(Image img) {
            InitializeComponent();
            pbNahled.Image = img;
            // This size replaces the client size from InitializeComponent, and the Load handler
            // runs after it.
            this.Size = new Size(DEFAULT_MAX_W, DEFAULT_MAX_H);
        }

        public frmNahledObrazku(string cestaNahled) {
            InitializeComponent();
            Image img = null;
            // If the file is missing, img stays null and the box is empty. Any exception from
            // loading is swallowed, so the window still opens without an image.
            try{
				if(System.IO.File.Exists(cestaNahled))
					img = Image.FromFile(cestaNahled);
				pbNahled.Image = img;
            } catch { }
            this.Size = new Size(DEFAULT_MAX_W, DEFAULT_MAX_H);
        }

        // Hlavní program předává své okno jako vlastníka náhledu.
        public frmNahledObrazku(string cestaNahled, Form vlastnik) : this(cestaNahled) {
            this.Owner = vlastnik;
        }

        private void frmNahledObrazku_Load(object sender, EventArgs e) {
            Nastaveni.NactiStavOkna(this);
        }

        private void frmNahledObrazku_FormClosing(object sender, FormClosingEventArgs e) {
            Nastaveni.UlozStavOkna(this);
        }
    }
}
