/*
 * Shows a preview image or a list of errors and warnings, one at a time, in a horizontal split
 * container. The list panel takes priority: while it holds items the image panel is collapsed,
 * otherwise the image shows, so the two panels are never collapsed together. The zoom button
 * raises ZobrazitDetailNahleduEvent with the stored preview path. A hidden panel can be shown over
 * the preview during updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace evriVan
{
    /// <summary>
    /// Receives the path of the preview file whose detail is requested.
    /// </summary>
    public delegate void ZobrazitDetailNahledu(string cesta);
 

    public partial class uiUzivVstupPanelNahledChyby : UserControl
    {
        /// <summary>
        /// Set when the existence check passes or fails, but not when loading throws.
        /// </summary>
        string m_cestaNahled;

        public event ZobrazitDetailNahledu ZobrazitDetailNahleduEvent; // pro detail nahledu

        public uiUzivVstupPanelNahledChyby()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Same loading and panel rule as NastavitNahled, but the zoom button is always hidden.
        /// </summary>
        public void NastavitNahledBezListy(string cestaNahled)
        {

            Image n = null;
            // Any load failure is swallowed and leaves the previous image and layout in place.
            try
            {
                if (File.Exists(cestaNahled))
                {
                    n = Image.FromFile(cestaNahled);
                }
                m_cestaNahled = cestaNahled;                               

            }
            catch { }
            if (n == null) return;
            pbNahled.Image = n;
            // Errors present: the image panel collapses and the list panel opens; none: the image
            // shows.
            spcHlavni.Panel1Collapsed = lvChyby.Items.Count != 0; //pokud jsou chyby, tak zobraz;
            btnNahled.Visible = false;
            spcHlavni.Panel2Collapsed = !spcHlavni.Panel1Collapsed;   

        }

        //zjisti nahled, pokud je, tak zobraz
        public void NastavitNahled(string cestaNahled)
        {
            
            Image n = null;
            try
            {
                if (File.Exists(cestaNahled))
                {
                    n = Image.FromFile(cestaNahled);
                }
                m_cestaNahled = cestaNahled;                               
                
            }
            catch { }
            if (n == null) return;
            pbNahled.Image = n;
            spcHlavni.Panel1Collapsed = lvChyby.Items.Count!=0; //pokud jsou chyby, tak zobraz            
            // The zoom button is shown only while the image panel is visible.
            btnNahled.Visible = !spcHlavni.Panel1Collapsed;
            spcHlavni.Panel2Collapsed = !spcHlavni.Panel1Collapsed;   

        }

        //nacist chyby
        public void NastavitChyby(Chyby chyby)
        {
            // Rebuilds from scratch; an empty result reveals the image panel even when no image
            // has been loaded.
            lvChyby.Items.Clear();
            foreach (Chyba ch in chyby.SeznamChyb)
            {
                PridatChybu(ch);
            }
            spcHlavni.Panel1Collapsed = lvChyby.Items.Count != 0; //pokud jsou chyby, tak zobraz
            btnNahled.Visible = !spcHlavni.Panel1Collapsed;
            spcHlavni.Panel2Collapsed = !spcHlavni.Panel1Collapsed;
        }

        /// <summary>
        /// Only errors, warnings and critical errors are listed. Each is inserted at the top, so
        /// items show in reverse order of SeznamChyb. Width -2 sizes every column to fit header and
        /// content.
        /// </summary>
        private void PridatChybu(Chyba ch)
        {
            if (ch.TypChyby != TypChyby.eChyba && ch.TypChyby != TypChyby.eVarovani &&
                ch.TypChyby != TypChyby.eKritickaChyba) return;

            ListViewItem lvi = new ListViewItem();

            if (ch.TypChyby == TypChyby.eChyba) 
                 lvi.ImageIndex = 0;
            else if (ch.TypChyby == TypChyby.eVarovani) 
                 lvi.ImageIndex = 1;
            else if (ch.TypChyby == TypChyby.eInfo) 
                lvi.ImageIndex = 2;
            else if (ch.TypChyby == TypChyby.eKritickaChyba)             
                lvi.ImageIndex = 3;
            else return;

            lvi.Font = new System.Drawing.Font(lvChyby.Font, FontStyle.Regular);
            lvi.Tag = ch; //ulozeni odkazu

            lvi.Text = ch.PopisChybyVcCasu;
            lvi.SubItems.Add(ch.MistoVzniku.VratPopisMistaVzniku());
            lvi.SubItems.Add(ch.MistoVzniku.VratBlizsiUmisteni());

            lvChyby.Items.Insert(0,lvi);
            
            //zvetsit listview
            if (lvChyby.Items.Count > 0)
            {
                foreach (ColumnHeader ch1 in lvChyby.Columns)
                {
                    ch1.Width = -2;
                }
            }
        }

        /// <summary>
        /// Does nothing without an image or without subscribers.
        /// </summary>
        private void tsbZobrazitNahled_Click(object sender, EventArgs e)
        {
            if (pbNahled.Image == null) return;
            //odesli detail nahledu
            if (ZobrazitDetailNahleduEvent != null)  ZobrazitDetailNahleduEvent(m_cestaNahled);
        }




        /// <summary>
        /// Later calls to NastavitNahled or NastavitChyby recompute this visibility.
        /// </summary>
        public bool bTlacitkoNahled
        {
            get
            {
                return btnNahled.Visible;
            }
            set
            {
                btnNahled.Visible = value;
            }
        }
 
        #region UPDATE rezim
        /// <summary>
        /// Shows the panel docked over the preview area until UpdateRezimKonec hides it.
        /// </summary>
        public void UpdateRezimStart()
        {
            pnlUpdate.Visible = true;
        }

        public void UpdateRezimKonec()
        {
            pnlUpdate.Visible = false;
        }
        #endregion
    }
}
