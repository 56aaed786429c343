/*
 * Shows a product configuration inside a user control and lets the user add it to the project. The
 * host must call NastavHlavniObjekty once before anything else, and then NastavVck for each
 * product or part to show. The product's Maska value picks one of two layout controls (1 or 2).
 * The layout controls raise events here, which refresh the heading and picture or insert the
 * product. Three radio buttons switch between the configuration, a CAD preview panel and an RTF
 * description panel. Headings, picture paths, CAD paths and download links all come from output
 * parameters of aplikace.m_vklEditor, such as INFO_ORDER, INFO_OBRAZEK, INFO_3D, INFO_CAD,
 * LINK_CAD and LINK_ZIP_ followed by the language code. The shared state is the current product,
 * the current part and the m_bNovyProdukt and m_bStart flags.
 */
#region Using directives

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Schema;
using evriVan;
#endregion

namespace bradelix
{
    public partial class uiVck : UserControl
    {
        /// <summary>
        /// Host form that supplies the translator, the language code, the editor and the project
        /// operations. It stays null until NastavHlavniObjekty runs, and nearly every method here
        /// dereferences it.
        /// </summary>
        frmAplikace aplikace;
        /// <summary>
        /// Product currently shown. Its Maska selects the active layout control, and NastavVck
        /// compares it by reference to decide whether anything must be reloaded.
        /// </summary>
        NodeProdukt m_nodeProdukt;
        /// <summary>
        /// Existing project part being edited, or null for a fresh product. When set, its name,
        /// piece count and position pre-fill the project dialog. tsAktualizovat_Click does nothing
        /// while it is null.
        /// </summary>
        NodeDil m_nodeDil;

        public uiVck()
        {
            InitializeComponent();

            // Both layout controls feed the same handlers, so whichever one is visible drives
            // heading and picture refreshes and project insertion. Each handler ignores events
            // while m_bStart is true.
            uiVCKvzhled11.OdpovedZmenaHodnoty += new OdpovedZmenena(uiVCKvzhled11_OdpovedZmenaHodnoty);
            uiVCKvzhled21.OdpovedZmenaHodnoty += new OdpovedZmenena(uiVCKvzhled11_OdpovedZmenaHodnoty);
            uiVCKvzhled11.VybranaHodnotaVtabulce += new PridatDoProjektu(uiVCKvzhled11_OdpovedPridaniDoProjektu);
            uiVCKvzhled21.VybranaHodnotaVtabulce += new PridatDoProjektu(uiVCKvzhled11_OdpovedPridaniDoProjektu);

            uiVCKvzhled11.ZobrazeniCADu += new ZobrazitCAD(uiVCKvzhled11_ZobrazeniCADu);
            uiVCKvzhled21.ZobrazeniCADu += new ZobrazitCAD(uiVCKvzhled11_ZobrazeniCADu);
        }

        /// <summary>
        /// Opens the INFO_3D file in its associated program if it exists. Otherwise it shows the
        /// configured picture in a modal preview. VratCestu3D returns an empty string when the
        /// parameter is missing, and File.Exists returns false for an empty string, so that case
        /// also falls through to the picture preview.
        /// </summary>
        void uiVCKvzhled11_ZobrazeniCADu(object sender, EventArgs e)
        {
            string cesta3D = VratCestu3D();
            if (File.Exists(cesta3D) == true)
            {
                try
                {
                    Global.OtevriSoubor(cesta3D);
                }
                catch (Exception q)
                {
                    // chyba starts as a translation key and is passed by ref to PrelozSlovo. The
                    // resulting text is then used as a format string with the exception message as
                    // argument {0}.
                    string chyba = "uiVck_chybaEdrw";
                    aplikace.m_prekladac.PrelozSlovo(ref chyba, aplikace.m_jazykAplikace);                    
                    chyba = string.Format(chyba, q.Message);
                    MessageBox.Show(aplikace, chyba, aplikace.m_prekladac.PrelozSlovo("obecne_chyba", aplikace.m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                frmNahledObrazku frmNahled = new frmNahledObrazku(VratCestuObrazku(true), aplikace);
                frmNahled.ShowDialog();
            }
        }

        /// <summary>
        /// True while NastavHlavniObjekty sets things up. The radio-button handler and the
        /// layout-control event handlers return at once while it is set. It starts as true, so any
        /// events raised before the first setup are also ignored.
        /// </summary>
        bool m_bStart = true;
        /// <summary>
        /// Must run before NastavVck: it hands the host to both layout controls and translates all
        /// texts. It leaves the control with the CAD and description panels hidden and the update
        /// button disabled.
        /// </summary>
        public void NastavHlavniObjekty(frmAplikace app)
        {
            m_bStart = true;
            this.aplikace = app;

            uiVCKvzhled11.NastavHlavniObjekty(app);
            uiVCKvzhled21.NastavHlavniObjekty(app);

            Preklad();

            panelPopis.Visible = false;
            tsAktualizovat.Enabled = false;
            panelCAD.Visible = false;
            m_bStart = false;

        }

        /// <summary>
        /// True when the shown configuration is a fresh product and not an existing project part.
        /// The update button is enabled only when it is false.
        /// </summary>
        bool m_bNovyProdukt = true;

        /// <summary>
        /// Stores the same product, part and flag that NastavVck compares, without reloading any
        /// content. A following NastavVck call with identical arguments therefore takes its
        /// early-return path.
        /// </summary>
        public void NastavTlacitkoProAktualizaci(NodeProdukt nodeP, NodeDil nodeD, bool bNovyProdukt)
        {
            m_bNovyProdukt = bNovyProdukt;
            m_nodeProdukt = nodeP;
            m_nodeDil = nodeD;
            tsAktualizovat.Enabled = !bNovyProdukt;
        }

        /// <summary>
        /// Vytvoří mvc objekty a jejich následné vykreslení
        /// </summary>
        public void NastavVck(NodeProdukt nodeP, NodeDil nodeD, bool bNovyProdukt)
        {
            // The loading overlay is shown and repainted immediately, because the rest of the
            // method runs synchronously on the UI thread and would otherwise block the paint until
            // the end.
            pnlNacitani.Visible = true;
            pnlNacitani.Refresh();
            panelCAD.Visible = false;
            panelPopis.Visible = false;

            // Only Maska values 1 and 2 are handled. For any other value, both layout controls
            // keep their previous visibility.
            if (nodeP.Maska == 1)
            {
                uiVCKvzhled21.Visible = false;
                uiVCKvzhled11.Visible = true;
            }
            else if (nodeP.Maska == 2)
            {
                uiVCKvzhled11.Visible = false;
                uiVCKvzhled21.Visible = true;                
            }

            // Reference comparison: if the same product, the same part and the same flag arrive
            // again, nothing is reloaded. For example, two consecutive calls with identical
            // arguments make the second one only re-enable buttons, hide the overlay and return to
            // the configuration view.
            if ((nodeD == m_nodeDil) &&
                (nodeP == m_nodeProdukt) &&
                (bNovyProdukt == m_bNovyProdukt))
            {
                tsAktualizovat.Enabled = !bNovyProdukt;
                pnlNacitani.Visible = false;
                // Setting Checked fires CheckedChanged only if the value actually changes. In that
                // case tsCmbZobrazit_SelectedIndexChanged restores the configuration panels and
                // the toolbar state.
                rbKonfigurace.Checked = true;
                return;
            }
            // The new product and part are stored before reloading. From here on, event handlers
            // and later comparisons use them.
            m_bNovyProdukt = bNovyProdukt;
            m_nodeProdukt = nodeP;
            m_nodeDil = nodeD;

            rbKonfigurace.Checked = true;
            
            tsAktualizovat.Enabled = !bNovyProdukt;
            // UpdateRezimStart and UpdateRezimKonec on the same layout control bracket the reload.
            // Both the error exit and the normal exit below call UpdateRezimKonec, so any new
            // return added between them must do so too.
            if (nodeP.Maska == 1)
            {
                uiVCKvzhled11.UpdateRezimStart();
                uiVCKvzhled11.NastavVck(nodeP.CestaVck, true);
            }
            else if (nodeP.Maska == 2)
            {
                uiVCKvzhled21.UpdateRezimStart();
                uiVCKvzhled21.NastavVck(nodeP.CestaVck, true);        
            }

            // Only an existing part has stored user inputs to load into the editor. With a null
            // part, no inputs are loaded and the error list stays empty.
            Chyby chyby = new Chyby();
            if (nodeD != null)
            {
                aplikace.m_vklEditor.UzivVstupNacistHodnotyZRetezce(nodeD.PoleUzivVstupu, chyby, null);
            }
            // If loading the stored inputs reports errors, they are shown and the bracket is
            // closed. The method then returns without refreshing the heading or the picture.
            if (chyby.SeznamChyb.Count > 0)
            {
                aplikace.ZobrazChyby(chyby);
                if (nodeP.Maska == 1)
                {
                    uiVCKvzhled11.UpdateRezimKonec();
                }
                else if (nodeP.Maska == 2)
                {
                    uiVCKvzhled21.UpdateRezimKonec();
                }
                pnlNacitani.Visible = false;
                return;
            }
            // The heading and the picture read the editor's output parameters, so they must run
            // after the inputs have been loaded.
            NastavNadpis();
            NastavObrazek();
            if (nodeP.Maska == 1)
            {
                uiVCKvzhled11.UpdateRezimKonec();
            }
            else if (nodeP.Maska == 2)
            {
                uiVCKvzhled21.UpdateRezimKonec();
            }
            pnlNacitani.Visible = false;
        }

        /// <summary>
        /// Every visible text comes from the translator, using a key and the current application
        /// language.
        /// </summary>
        private void Preklad()
        {
            tsVlozit.ToolTipText = aplikace.m_prekladac.PrelozSlovo("uiVck_tsVlozit", aplikace.m_jazykAplikace);
            tsAktualizovat.ToolTipText = aplikace.m_prekladac.PrelozSlovo("uiVck_tsAktualizovat", aplikace.m_jazykAplikace);
            tsReset.ToolTipText = aplikace.m_prekladac.PrelozSlovo("uiVck_tsReset", aplikace.m_jazykAplikace);
            linkLabelPopis.Text = aplikace.m_prekladac.PrelozSlovo("uiVck_linkLabelPopis", aplikace.m_jazykAplikace);
            linkLabelCAD.Text = aplikace.m_prekladac.PrelozSlovo("uiVck_linkLabelCAD", aplikace.m_jazykAplikace);
            linkLabelRevit.Text = aplikace.m_prekladac.PrelozSlovo("uiVck_linkLabelRevit", aplikace.m_jazykAplikace);
            rbKonfigurace.Text = aplikace.m_prekladac.PrelozSlovo("uiVck_selector", aplikace.m_jazykAplikace);
            rbCAD.Text = aplikace.m_prekladac.PrelozSlovo("uiVck_cad", aplikace.m_jazykAplikace);
            rbPopis.Text = aplikace.m_prekladac.PrelozSlovo("uiVck_text", aplikace.m_jazykAplikace);
            uiVCKvzhled21.Preklad();
        }

        /// <summary>
        /// Shared by all three radio buttons. Switching fires CheckedChanged on both the button
        /// being unchecked and the one being checked, and the Checked check lets only the newly
        /// checked button go on. The view index defaults to 1 (configuration) unless the CAD or
        /// description button is the checked one.
        /// </summary>
        private void tsCmbZobrazit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bStart == true) return;
            if (((RadioButton)sender).Checked == false) return;
            int index = 1;
            if (rbCAD.Checked == true)
            {
                index = 2;
            }
            else if (rbPopis.Checked == true)
            {
                index = 3;
            }

            // Configuration view: the CAD and description panels cover the same area of
            // panelHlavni. They are hidden so that the layout control matching the product's Maska
            // becomes visible again.
            if (index == 1)
            {
                panelPopis.Visible = false;
                panelCAD.Visible = false;
                panelHlavni.Refresh();
                if (m_nodeProdukt.Maska == 1)
                {
                    uiVCKvzhled11.Visible = true;
                }
                else if (m_nodeProdukt.Maska == 2)
                {
                    uiVCKvzhled21.Visible = true;
                }
                tsReset.Enabled = true;
                tsVlozit.Enabled = true;
                // The update button is enabled only when an existing part is shown, matching the
                // rule in NastavVck.
                if (m_bNovyProdukt == true)
                {
                    tsAktualizovat.Enabled = false;
                }
                else
                {
                    tsAktualizovat.Enabled = true;
                }
            }
            else if (index == 2) //CAD
            {
                // In the CAD view all three toolbar buttons are disabled, because they act on the
                // configuration that is not shown.
                uiVCKvzhled11.Visible = false;
                uiVCKvzhled21.Visible = false;
                panelPopis.Visible = false;
                tsReset.Enabled = false;
                tsVlozit.Enabled = false;
                tsAktualizovat.Enabled = false;
                // The panel is made visible before NaplnCAD runs. This matters because NaplnCAD
                // reads linkLabelRevit.Visible, and in WinForms that reads false while any parent
                // control is hidden.
                panelCAD.Visible = true;
                NaplnCAD();
            }
            else if (index == 3) //Popis
            {
                // Same button handling as the CAD view, but the description panel is shown and its
                // text is reloaded on every switch.
                uiVCKvzhled11.Visible = false;
                uiVCKvzhled21.Visible = false;
                panelPopis.Visible = true;
                tsReset.Enabled = false;
                tsVlozit.Enabled = false;
                tsAktualizovat.Enabled = false;
                panelCAD.Visible = false;
                ZobrazitTextInformace();
            }
        }

        /// <summary>
        /// The link label appears only when the description link for the current language starts
        /// with exactly "http" or "HTTP". The English link is the default for any language code
        /// other than CJ, NJ and FJ.
        /// </summary>
        private void ZobrazitTextInformace()
        {
            string linkPopisu = m_nodeProdukt.LinkPopisAJ;
            if (aplikace.m_jazykAplikace == "CJ") linkPopisu = m_nodeProdukt.LinkPopisCJ;
            else if (aplikace.m_jazykAplikace == "NJ") linkPopisu = m_nodeProdukt.LinkPopisNJ;
            else if (aplikace.m_jazykAplikace == "FJ") linkPopisu = m_nodeProdukt.LinkPopisFJ;
            if (linkPopisu.StartsWith("HTTP") || linkPopisu.StartsWith("http"))
            {
                linkLabelPopis.Visible = true;
            }
            else
            {
                linkLabelPopis.Visible = false;
            }

            // Cleared first, so that the previous product's text never remains when the new file
            // cannot be read.
            rtbInfoPopis.Text = "";
            string chyba = "";
            string text = "";

            string cestaInfoSoubor = m_nodeProdukt.VratCestaInfo(aplikace.m_jazykAplikace);
            // A missing file produces a translated message formatted with the expected path. That
            // message is shown in place of the description.
            if (File.Exists(cestaInfoSoubor) == false)
            {
                string msg = "uiVck_chybaInfo1";
                aplikace.m_prekladac.PrelozSlovo(ref msg, aplikace.m_jazykAplikace);
                chyba = string.Format(msg, cestaInfoSoubor);
            }
            else
            {
                // The info file is decoded with Windows code page 1250. Any read error is reduced
                // to its message and shown as text.
                System.Text.Encoding win1250 = System.Text.Encoding.GetEncoding(1250);
                try
                {
                    using (StreamReader sr1 = new StreamReader(cestaInfoSoubor, win1250))
                    {
                        text = sr1.ReadToEnd();
                        sr1.Close();
                    }
                }
                catch (Exception ee)
                {
                    chyba = ee.Message;
                }
            }

            // Errors are assigned as plain Text. Successfully read content is assigned to the Rtf
            // property, so the info file must contain RTF markup.
            if (chyba.Length > 0)
            {
                rtbInfoPopis.Text = chyba;
                return;
            }
            rtbInfoPopis.Rtf = text;
        }

        /// <summary>
        /// Restores the editor's default inputs inside the same UpdateRezimStart and
        /// UpdateRezimKonec bracket that NastavVck uses. On errors it shows them and closes the
        /// bracket. Otherwise it reloads the layout control with false as the second argument,
        /// instead of true as in NastavVck, and then refreshes the heading and picture.
        /// </summary>
        private void tsReset_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
            Chyby chyby = new Chyby();
            if (m_nodeProdukt.Maska == 1)
            {
                uiVCKvzhled11.UpdateRezimStart();
            }
            else if (m_nodeProdukt.Maska == 2)
            {
                uiVCKvzhled21.UpdateRezimStart();
            }
            // Passes an empty dictionary, with no replacement values, to the reset.
            aplikace.m_vklEditor.UzivVstupReset(new Dictionary<string, string>(), chyby);
            if (chyby.SeznamChyb.Count > 0)
            {
                aplikace.ZobrazChyby(chyby);
                if (m_nodeProdukt.Maska == 1)
                {
                    uiVCKvzhled11.UpdateRezimKonec();
                }
                else if (m_nodeProdukt.Maska == 2)
                {
                    uiVCKvzhled21.UpdateRezimKonec();
                }
                return;
            }
            if (m_nodeProdukt.Maska == 1)
            {
                uiVCKvzhled11.NastavVck(m_nodeProdukt.CestaVck, false);
            }
            else if (m_nodeProdukt.Maska == 2)
            {
                uiVCKvzhled21.NastavVck(m_nodeProdukt.CestaVck, false);
            }

            if (m_nodeProdukt.Maska == 1)
            {
                uiVCKvzhled11.UpdateRezimKonec();
            }
            else if (m_nodeProdukt.Maska == 2)
            {
                uiVCKvzhled21.UpdateRezimKonec();
            }
            NastavNadpis();
            NastavObrazek();           
        }

        /// <summary>
        /// Raised by either layout control when a value changes. The heading and picture are
        /// recomputed from the editor's new outputs.
        /// </summary>
        void uiVCKvzhled11_OdpovedZmenaHodnoty(object sender, EventArgs e)
        {
            if (m_bStart == true) return;
            NastavNadpis();
            NastavObrazek();
        }

        /// <summary>
        /// Raised when a value is picked in a layout control's table. It starts the same insert
        /// flow as the toolbar button.
        /// </summary>
        void uiVCKvzhled11_OdpovedPridaniDoProjektu(object sender, EventArgs e)
        {
            if (m_bStart == true) return;
            VlozitProduktDoProjektu();
        }

        /// <summary>
        ///  Nastaví nadpis ve tvaru: NAZEVDILU: OBJEDNAVKOVECISLO
        /// </summary>
        public void NastavNadpis()
        {
            // The part name wins over the product's chapter name when a part is loaded. For
            // example, a part named "A" with order number "B" gives the heading "A: B". With
            // neither node set, the heading is ": " followed by the order number.
            string nazev = "";
            if (m_nodeProdukt != null)
            {
                nazev = m_nodeProdukt.NazevKapitoly;
            }
            if (m_nodeDil != null)
            {
                nazev = m_nodeDil.Nazev;
            }
            lblNadpis.Text = nazev + ": " + VratObjednavkoveCislo();
        }

        /// <summary>
        /// Vrací objednávkové číslo produktu
        /// </summary>
        /// <returns>Objednávkové číslo produktu</returns>
        private string VratObjednavkoveCislo()
        {
            // The order number is the INFO_ORDER output parameter of the editor, read as a string.
            return aplikace.m_vklEditor.VratVystupniParametr("INFO_ORDER").VratitVysledekJakoRetezec();
        }

        private string VratLinkCAD()
        {
            // Used only when the product's CAD link is the literal "CONFIG". In that case the
            // editor's LINK_CAD output supplies the real target.
            return aplikace.m_vklEditor.VratVystupniParametr("LINK_CAD").VratitVysledekJakoRetezec();
        }

        public void NastavObrazek()
        {
            // Uses the full absolute path and forwards it to the layout control that matches
            // Maska. For Maska values other than 1 or 2, nothing is set.
            string cesta = VratCestuObrazku(true);
            if (m_nodeProdukt.Maska == 1)
            {
                uiVCKvzhled11.NastavObrazek(cesta);
            }
            else if (m_nodeProdukt.Maska == 2)
            {
                uiVCKvzhled21.NastavObrazek(cesta);
            }
        }

        /// <summary>
        /// Vrací cestu k zobrazovanému obrázku
        /// </summary>
        /// <returns>Cesta k zobrazovanému obrázku</returns>
        private string VratCestuObrazku(bool bCelou)
        {
            // Builds a path under Data\Komponenty from the INFO_OBRAZEK output. With bCelou true
            // the exe folder is prefixed: for example, a result of "x.png" becomes the exe folder
            // plus Data\Komponenty\x.png. With false it stays the relative path
            // Data\Komponenty\x.png, which is the form stored in the project. If the parameter
            // lookup returns null, which the null checks elsewhere show is possible, the
            // dereference throws and the catch returns an empty string.
            try
            {
                string cesta = "";
                string vysledek = aplikace.m_vklEditor.VratVystupniParametr("INFO_OBRAZEK").VratitVysledekJakoRetezec();
                if (bCelou == true)
                {
                    cesta = Path.Combine(aplikace.CestaExeSouboru, "Data", "Komponenty", vysledek);
                }
                else
                {
                    cesta = Path.Combine("Data", "Komponenty", vysledek);
                }
                return cesta;
            }
            catch
            {
                return "";
            }
        }

        private string VratCestu3D()
        {
            try
            {
                string cesta = "";
                // Unlike the picture path, the parameter is checked for null. A product without
                // INFO_3D therefore yields an empty string without an exception.
                Parametr p1 = aplikace.m_vklEditor.VratVystupniParametr("INFO_3D");
                if (p1 != null)
                {
                    string vysledek = p1.VratitVysledekJakoRetezec();
                    cesta = Path.Combine(aplikace.CestaExeSouboru, "Data", "Komponenty", vysledek);
                }
                return cesta;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Builds the absolute path of the CAD preview file from INFO_CAD. An empty string on
        /// failure makes NaplnCAD hide the preview.
        /// </summary>
        private string VratCestuCAD()
        {
            try
            {
                string vysledek = aplikace.m_vklEditor.VratVystupniParametr("INFO_CAD").VratitVysledekJakoRetezec();
                return Path.Combine(aplikace.CestaExeSouboru, "Data", "Komponenty", vysledek);
            }
            catch
            {
                return "";
            }
        }

        private void tsVlozit_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
            VlozitProduktDoProjektu();
        }

        /// <summary>
        /// Adds the current configuration to the project as a new entry. The user inputs are
        /// captured from the editor before the dialog opens, so the snapshot is taken even if the
        /// user later cancels. The defaults are one piece, the chapter name and an empty position,
        /// and a loaded part overrides them. Cancelling the dialog adds nothing.
        /// </summary>
        public void VlozitProduktDoProjektu()
        {
            // Captures the editor's current user inputs as a list, stored with the project entry
            // so the configuration can be reloaded later.
            ArrayList poleUzivVstup = aplikace.m_vklEditor.UzivVstupUlozitHodnotyDoRetezce();
            int pocetKusu = 1;
            string nazevDilu = m_nodeProdukt.NazevKapitoly;
            string pozice = "";
            string objednavkoveCislo = VratObjednavkoveCislo();

            string tiskParametry11 = "";
            string tiskParametry12 = "";
            string tiskParametry13 = "";
            string tiskParametry14 = "";
            string tiskParametry15 = "";
            string tiskParametry16 = "";
            string tiskParametry17 = "";
            string tiskParametry18 = "";
            string tiskParametry19 = "";
            string tiskParametry20 = "";
            string tiskParametry21 = "";
            string tiskParametry22 = "";
            string tiskParametry23 = "";
            string tiskParametry24 = "";
            string tiskParametry25 = "";
            string tiskParametry26 = "";
            string tiskParametry27 = "";
            string tiskParametry28 = "";
            string tiskParametry29 = "";
            string tiskParametry210 = "";
           

            ArrayList tiskParametry12Vypocet = new ArrayList();
            ArrayList tiskParametry13Vypocet = new ArrayList();
            ArrayList tiskParametry14Vypocet = new ArrayList();
            ArrayList tiskParametry15Vypocet = new ArrayList();
            ArrayList tiskParametry16Vypocet = new ArrayList();
            ArrayList tiskParametry17Vypocet = new ArrayList();

            string chybaKomDokNazev = "";
            string chybaKomDokPopis = "";
            string chybaKomDokCesta = "";

            var tiskParametry20Vypocet = new ArrayList();
            var tiskParametry21Vypocet = new ArrayList();
            var tiskParametry22Vypocet = new ArrayList();
            var tiskParametry23Vypocet = new ArrayList();
            var tiskParametry24Vypocet = new ArrayList();
            var tiskParametry25Vypocet = new ArrayList();
            var tiskParametry26Vypocet = new ArrayList();
            var tiskParametry27Vypocet = new ArrayList();
            var tiskParametry28Vypocet = new ArrayList();
            var tiskParametry29Vypocet = new ArrayList();

            // Fills every print parameter by ref. The argument order must match the host's
            // signature exactly: the string slots 28, 29 and 210 come after the 17Vypocet list.
            // Swapping two strings or two lists would still compile but would store values in the
            // wrong slots.
            aplikace.VratParametryTisku(ref tiskParametry11, ref tiskParametry12, ref tiskParametry13,
                ref tiskParametry14, ref tiskParametry15, ref tiskParametry16, ref tiskParametry17, 
                ref tiskParametry18, ref tiskParametry19, ref tiskParametry20, ref tiskParametry21,
                ref tiskParametry22, ref tiskParametry23, ref tiskParametry24, ref tiskParametry25,
                ref tiskParametry26, ref tiskParametry27, ref tiskParametry12Vypocet, ref tiskParametry13Vypocet, 
                ref tiskParametry14Vypocet, ref tiskParametry15Vypocet, ref tiskParametry16Vypocet, 
                ref tiskParametry17Vypocet, ref tiskParametry28, ref tiskParametry29, ref tiskParametry210,
                ref chybaKomDokNazev, ref chybaKomDokPopis,
                ref chybaKomDokCesta, ref tiskParametry20Vypocet, ref tiskParametry21Vypocet, ref tiskParametry22Vypocet,
                ref tiskParametry23Vypocet, ref tiskParametry24Vypocet, ref tiskParametry25Vypocet, ref tiskParametry26Vypocet,
                ref tiskParametry27Vypocet, ref tiskParametry28Vypocet, ref tiskParametry29Vypocet); 



            // An existing part supplies the dialog defaults in place of the product-level ones.
            if (m_nodeDil != null)
            {
                pocetKusu = m_nodeDil.PocetKusu;
                nazevDilu = m_nodeDil.Nazev;
                pozice = m_nodeDil.Pozice;
            }
            // The dialog is pre-filled with the name, piece count and position, and it returns the
            // values the user confirmed.
            frmSlozkaProjektu frm = new frmSlozkaProjektu(aplikace, true, false, false, nazevDilu, pocetKusu, pozice);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                nazevDilu = frm.Nazev;
                pocetKusu = frm.PocetKusu;
                pozice = frm.Pozice;
                // The relative picture path is stored with the project entry, not the absolute one
                // used for display.
                string cestaObrazek11 = VratCestuObrazku(false);
                // The first argument true marks this as an insertion. The update handler passes
                // false and otherwise sends the same values in the same order.
                aplikace.ZaradDoProjektu(true, pocetKusu, nazevDilu, objednavkoveCislo, m_nodeProdukt, poleUzivVstup, 
                    pozice, cestaObrazek11, tiskParametry11, tiskParametry12, tiskParametry13,
                    tiskParametry14, tiskParametry15, tiskParametry16, tiskParametry17, tiskParametry18, tiskParametry19,
                    tiskParametry20, tiskParametry21, tiskParametry22, tiskParametry23, tiskParametry24, tiskParametry25,
                    tiskParametry26, tiskParametry27, tiskParametry12Vypocet, tiskParametry13Vypocet, tiskParametry14Vypocet,
                    tiskParametry15Vypocet, tiskParametry16Vypocet, tiskParametry17Vypocet, tiskParametry28, tiskParametry29, tiskParametry210,
                    chybaKomDokNazev, chybaKomDokPopis, chybaKomDokCesta, tiskParametry20Vypocet, tiskParametry21Vypocet, tiskParametry22Vypocet,
                    tiskParametry23Vypocet, tiskParametry24Vypocet, tiskParametry25Vypocet, tiskParametry26Vypocet,
                    tiskParametry27Vypocet, tiskParametry28Vypocet, tiskParametry29Vypocet);
                aplikace.AktualizovatDostupnostPrepinaniJazyka();
            }
        }

        /// <summary>
        /// Clearing the part makes later insertions use the product-level defaults, and it makes
        /// tsAktualizovat_Click return at once.
        /// </summary>
        public void VypniTlacitkoProAktualizaci()
        {
            tsAktualizovat.Enabled = false;
            m_nodeDil = null;
        }

        /// <summary>
        /// Writes the current configuration back to the loaded project part. It does nothing when
        /// no part is loaded. Unlike the insert flow, the dialog defaults always come from the
        /// part, and the language-switch availability is not refreshed afterwards.
        /// </summary>
        private void tsAktualizovat_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
            if (m_nodeDil == null) return;

            ArrayList poleUzivVstup = aplikace.m_vklEditor.UzivVstupUlozitHodnotyDoRetezce();
            int pocetKusu = m_nodeDil.PocetKusu;
            string nazevDilu = m_nodeDil.Nazev;
            string objednavkoveCislo = VratObjednavkoveCislo();
            string pozice = m_nodeDil.Pozice;

            string tiskParametry11 = "";
            string tiskParametry12 = "";
            string tiskParametry13 = "";
            string tiskParametry14 = "";
            string tiskParametry15 = "";
            string tiskParametry16 = "";
            string tiskParametry17 = "";
            // This variable fills the eighteenth string slot, the same position that
            // tiskParametry18 fills in VlozitProduktDoProjektu.
            string tiskParametry184 = "";
            string tiskParametry19 = "";

            string tiskParametry20 = "";
            string tiskParametry21 = "";
            string tiskParametry22 = "";
            string tiskParametry23 = "";
            string tiskParametry24 = "";
            string tiskParametry25 = "";
            string tiskParametry26 = "";
            string tiskParametry27 = "";
            string tiskParametry28 = "";
            string tiskParametry29 = "";
            string tiskParametry210 = "";



            ArrayList tiskParametry12Vypocet = new ArrayList();
            ArrayList tiskParametry13Vypocet = new ArrayList();
            ArrayList tiskParametry14Vypocet = new ArrayList();
            ArrayList tiskParametry15Vypocet = new ArrayList();
            ArrayList tiskParametry16Vypocet = new ArrayList();
            ArrayList tiskParametry17Vypocet = new ArrayList();

            string chybaKomDokNazev = "";
            string chybaKomDokPopis = "";
            string chybaKomDokCesta = "";

            var tiskParametry20Vypocet = new ArrayList();
            var tiskParametry21Vypocet = new ArrayList();
            var tiskParametry22Vypocet = new ArrayList();
            var tiskParametry23Vypocet = new ArrayList();
            var tiskParametry24Vypocet = new ArrayList();
            var tiskParametry25Vypocet = new ArrayList();
            var tiskParametry26Vypocet = new ArrayList();
            var tiskParametry27Vypocet = new ArrayList();
            var tiskParametry28Vypocet = new ArrayList();
            var tiskParametry29Vypocet = new ArrayList();

            aplikace.VratParametryTisku(ref tiskParametry11, ref tiskParametry12, ref tiskParametry13,
                ref tiskParametry14, ref tiskParametry15, ref tiskParametry16, ref tiskParametry17, 
                ref tiskParametry184, ref tiskParametry19, ref tiskParametry20, ref tiskParametry21,
                ref tiskParametry22, ref tiskParametry23, ref tiskParametry24, ref tiskParametry25,
                ref tiskParametry26, ref tiskParametry27, ref tiskParametry12Vypocet, ref tiskParametry13Vypocet, 
                ref tiskParametry14Vypocet, ref tiskParametry15Vypocet, ref tiskParametry16Vypocet, 
                ref tiskParametry17Vypocet, ref tiskParametry28, ref tiskParametry29, ref tiskParametry210,
                ref chybaKomDokNazev, ref chybaKomDokPopis,
                ref chybaKomDokCesta, ref tiskParametry20Vypocet, ref tiskParametry21Vypocet, ref tiskParametry22Vypocet,
                ref tiskParametry23Vypocet, ref tiskParametry24Vypocet, ref tiskParametry25Vypocet, ref tiskParametry26Vypocet,
                ref tiskParametry27Vypocet, ref tiskParametry28Vypocet, ref tiskParametry29Vypocet); 




            frmSlozkaProjektu frm = new frmSlozkaProjektu(aplikace, true, false, false, nazevDilu, pocetKusu, pozice);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                pocetKusu = frm.PocetKusu;
                pozice = frm.Pozice;
                nazevDilu = frm.Nazev;
                string cestaObrazek11 = VratCestuObrazku(false);
                aplikace.ZaradDoProjektu(false, pocetKusu, nazevDilu, objednavkoveCislo, m_nodeProdukt, poleUzivVstup, 
                    pozice, cestaObrazek11, tiskParametry11, tiskParametry12, tiskParametry13,
                    tiskParametry14, tiskParametry15, tiskParametry16, tiskParametry17, tiskParametry184, tiskParametry19,
                    tiskParametry20, tiskParametry21, tiskParametry22, tiskParametry23, tiskParametry24, tiskParametry25,
                    tiskParametry26, tiskParametry27, tiskParametry12Vypocet, tiskParametry13Vypocet, tiskParametry14Vypocet,
                    tiskParametry15Vypocet, tiskParametry16Vypocet, tiskParametry17Vypocet, tiskParametry28, tiskParametry29, tiskParametry210,
                    chybaKomDokNazev, chybaKomDokPopis, chybaKomDokCesta, tiskParametry20Vypocet, tiskParametry21Vypocet, tiskParametry22Vypocet,
                    tiskParametry23Vypocet, tiskParametry24Vypocet, tiskParametry25Vypocet, tiskParametry26Vypocet,
                    tiskParametry27Vypocet, tiskParametry28Vypocet, tiskParametry29Vypocet);
            }
        }

        /// <summary>
        /// Nastaví vzhled okna
        /// </summary>
        /// <param name="vyskaOkna">Výška okna</param>
        /// <param name="sireOknaStred">Šířka okna</param>
        public void ZakladniVzhledOkna(int vyskaOkna, int sireOknaStred, bool bNastavitObsahVck)
        {
            // Size changes are forwarded only when requested, and only to the layout control that
            // is currently visible. If neither is visible, nothing happens.
            if (bNastavitObsahVck == true)
            {
                if (uiVCKvzhled11.Visible == true)
                {
                    uiVCKvzhled11.ZakladniVzhledOkna(vyskaOkna, sireOknaStred);
                }
                else if (uiVCKvzhled21.Visible == true)
                {
                    uiVCKvzhled21.ZakladniVzhledOkna(vyskaOkna, sireOknaStred);
                }
            }
        }

        /// <summary>
        /// Fills the CAD view. The Revit download link is shown when the zip link for the current
        /// language starts with "http", "HTTP" or "CONFIG". For language codes other than CJ, AJ,
        /// NJ and FJ, its visibility is left unchanged.
        /// </summary>
        private void NaplnCAD()
        {
            if (aplikace.m_jazykAplikace == "CJ")
            {
                if (m_nodeProdukt.LinkZipCJ.StartsWith("http") ||
                    m_nodeProdukt.LinkZipCJ.StartsWith("HTTP") ||
                    m_nodeProdukt.LinkZipCJ.StartsWith("CONFIG"))
                {
                    linkLabelRevit.Visible = true;
                }
                else
                {
                    linkLabelRevit.Visible = false;
                }
            }
            else if (aplikace.m_jazykAplikace == "AJ")
            {
                if (m_nodeProdukt.LinkZipAJ.StartsWith("http") ||
                    m_nodeProdukt.LinkZipAJ.StartsWith("HTTP") ||
                    m_nodeProdukt.LinkZipAJ.StartsWith("CONFIG"))
                {
                    linkLabelRevit.Visible = true;
                }
                else
                {
                    linkLabelRevit.Visible = false;
                }
            }
            else if (aplikace.m_jazykAplikace == "NJ")
            {
                if (m_nodeProdukt.LinkZipNJ.StartsWith("http") ||
                    m_nodeProdukt.LinkZipNJ.StartsWith("HTTP") ||
                    m_nodeProdukt.LinkZipNJ.StartsWith("CONFIG"))
                {
                    linkLabelRevit.Visible = true;
                }
                else
                {
                    linkLabelRevit.Visible = false;
                }
            }
            else if (aplikace.m_jazykAplikace == "FJ")
            {
                if (m_nodeProdukt.LinkZipFJ.StartsWith("http") ||
                    m_nodeProdukt.LinkZipFJ.StartsWith("HTTP") ||
                    m_nodeProdukt.LinkZipFJ.StartsWith("CONFIG"))
                {
                    linkLabelRevit.Visible = true;
                }
                else
                {
                    linkLabelRevit.Visible = false;
                }

            }

            // The CAD link defaults to the Czech one unless the language is AJ, NJ or FJ.
            string linkCAD = m_nodeProdukt.LinkCADCJ;
            if (aplikace.m_jazykAplikace == "AJ") linkCAD = m_nodeProdukt.LinkCADAJ;
            else if (aplikace.m_jazykAplikace == "NJ") linkCAD = m_nodeProdukt.LinkCADNJ;
            else if (aplikace.m_jazykAplikace == "FJ") linkCAD = m_nodeProdukt.LinkCADFJ;
            // The Revit and CAD link labels sit at nearly the same position in the panel, so the
            // CAD label is shown only when the Revit label is hidden. The Revit label wins when
            // both links are valid.
            if (linkLabelRevit.Visible == false)
            {
                if (linkCAD.StartsWith("http") || linkCAD.StartsWith("HTTP") || linkCAD.StartsWith("CONFIG"))
                {
                    linkLabelCAD.Visible = true;
                }
                else
                {
                    linkLabelCAD.Visible = false;
                }
            }
            else
            {
                linkLabelCAD.Visible = false;
            }
            

            string cesta = VratCestuCAD();
            // Without an existing INFO_CAD file, the preview is hidden and the link labels alone
            // remain.
            if (File.Exists(cesta) == false)
            {
                uiCADnahled.Visible = false;
                return;
            }
            // The preview gets a fresh, empty error collection before loading the file.
            uiCADnahled.NastavitChyby(new Chyby());
            uiCADnahled.NastavitNahledBezListy(cesta);
            uiCADnahled.Visible = true;
        }

        private void linkLabelPopis_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the description link for the current language. For any language code other
            // than the four listed, a click does nothing.
            if (aplikace.m_jazykAplikace == "CJ")
            {
                Global.OtevriSoubor(m_nodeProdukt.LinkPopisCJ);
            }
            else if (aplikace.m_jazykAplikace == "NJ")
            {
                Global.OtevriSoubor(m_nodeProdukt.LinkPopisNJ);
            }
            else if (aplikace.m_jazykAplikace == "AJ")
            {
                Global.OtevriSoubor(m_nodeProdukt.LinkPopisAJ);
            }
            else if (aplikace.m_jazykAplikace == "FJ")
            {
                Global.OtevriSoubor(m_nodeProdukt.LinkPopisFJ);
            }
        }

        private void linkLabelCAD_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string linkCAD = m_nodeProdukt.LinkCADCJ;
            if (aplikace.m_jazykAplikace == "AJ") linkCAD = m_nodeProdukt.LinkCADAJ;
            else if (aplikace.m_jazykAplikace == "NJ") linkCAD = m_nodeProdukt.LinkCADNJ;
            else if (aplikace.m_jazykAplikace == "FJ") linkCAD = m_nodeProdukt.LinkCADFJ;

            // The literal "CONFIG" means the real link comes from the editor's LINK_CAD output.
            // Any other value is opened as it stands.
            if (linkCAD == "CONFIG")
            {
                Global.OtevriSoubor(VratLinkCAD());
            }
            else
            {
                Global.OtevriSoubor(linkCAD);
            }

        }

        public void ResetNoduProZobrazeni()
        {
            // After this, the next NastavVck call with a real product no longer matches the stored
            // nodes, so it reloads everything.
            m_nodeDil = null;
            m_nodeProdukt = null;
        }

        public bool JeVykreslenDil()
        {
            // True only while an existing project part is loaded.
            if (m_nodeDil == null) return false;
            return true;
        }

        /// <summary>
        /// Downloads the Revit zip for the current language to a location the user chooses. The
        /// literal "CONFIG" is replaced by the editor's LINK_ZIP output for that language. An empty
        /// link shows the error message and stops before the save dialog opens.
        /// </summary>
        private void linkLabelRevit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Exception chyba = null;
            string linkRevit = m_nodeProdukt.LinkZipCJ;
            if (aplikace.m_jazykAplikace == "AJ") linkRevit = m_nodeProdukt.LinkZipAJ;
            else if (aplikace.m_jazykAplikace == "NJ") linkRevit = m_nodeProdukt.LinkZipNJ;
            else if (aplikace.m_jazykAplikace == "FJ") linkRevit = m_nodeProdukt.LinkZipFJ;
            //CONFIG
            if (linkRevit == "CONFIG")
            {
                linkRevit = VratLinkREVIT(aplikace.m_jazykAplikace);
            }
            if (linkRevit.Length == 0)
            {                
                MessageBox.Show(aplikace, string.Format(aplikace.m_prekladac.PrelozSlovo("uiVck_chybaZip", aplikace.m_jazykAplikace), linkRevit), aplikace.m_prekladac.PrelozSlovo("obecne_chyba", aplikace.m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            SaveFileDialog openFileDialog1 = new SaveFileDialog();
            openFileDialog1.DefaultExt = "zip";
            openFileDialog1.Filter = string.Format("{0} (*.zip)|*.zip", aplikace.m_prekladac.PrelozSlovo("frmApl_ZipSoubory", aplikace.m_jazykAplikace));
            openFileDialog1.Title = aplikace.m_prekladac.PrelozSlovo("frmApl_ukladaniZip", aplikace.m_jazykAplikace);
            openFileDialog1.FileName = System.IO.Path.GetFileName(linkRevit);
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            string cestaZip = openFileDialog1.FileName;
            // Returns true on success. On failure, only the translated message with the link is
            // shown; the exception returned through chyba is not displayed.
            if (Global.DownloadSouborZWebu(linkRevit, cestaZip, ref chyba) == true)
            {
                MessageBox.Show(aplikace, aplikace.m_prekladac.PrelozSlovo("uiVck_okZip", aplikace.m_jazykAplikace), aplikace.m_prekladac.PrelozSlovo("obecne_informace", aplikace.m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            MessageBox.Show(aplikace, string.Format(aplikace.m_prekladac.PrelozSlovo("uiVck_chybaZip", aplikace.m_jazykAplikace), linkRevit), aplikace.m_prekladac.PrelozSlovo("obecne_chyba", aplikace.m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private string VratLinkREVIT(string jazyk)
        {
            // The parameter name is built from the language code, for example "LINK_ZIP_AJ". A
            // missing parameter yields an empty string, which the caller reports as an error.
            var linkParam = aplikace.m_vklEditor.VratVystupniParametr("LINK_ZIP_" + jazyk);
            if (linkParam == null)
            { 
                return "";
            }
            return linkParam.VratitVysledekJakoRetezec();
        }

    }
}
