/*
 * Dialog that shows a colour as a panel background, with its description in a label below. The one
 * OK button is both accept and cancel button, so Enter or Escape closes it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace evriVan {
    // okno zobrazuje zadanou barvu a její popis
	public partial class frmUzivVstupBarvaDetail: Form
    {
        public frmUzivVstupBarvaDetail(Color barva, string popisBarvy) {
            InitializeComponent();
            pnlBarva.BackColor = barva;
            lblPopisBarvy.Text = popisBarvy;
        }

        private void frm_Load(object sender, EventArgs e) {
            Nastaveni.NactiStavOkna(this);
        }

        private void frm_FormClosing(object sender, FormClosingEventArgs e) {
            Nastaveni.UlozStavOkna(this);
        }
        
    }
}
