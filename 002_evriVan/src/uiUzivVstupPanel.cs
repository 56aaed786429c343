/*
 * A WinForms user control that hosts a list of uiUzivVstup inputs inside the scrolling inner panel
 * pnl. NastavitKontrolky and NastavitKontrolkyPresCelyPanel take a list of inputs and compare it
 * element by element with the current one. If the lists match, they only reapply the style fields.
 * Otherwise they unhook and destroy the old inputs, copy the new list, attach the shared handlers
 * and add the inputs to pnl. Child events are forwarded to an optional uiUzivVstupPanelNahledChyby
 * and re-raised as this control's own events. After each layout change, the width and height the
 * visible inputs need are written into pnl.AutoScrollMinSize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace evriVan
{
public class uiUzivVstupPanel : UserControl
	{
        // global data
        private System.Drawing.Font m_fontRadky; //pouzite pismo
        /// <summary>
        /// The handler delegates are created once in the constructor and kept as fields, so
        /// VytvoritVazbyNaUdalosti and ZrusitVazbyNaUdalosti add and remove the same instances on
        /// every input.
        /// </summary>
        private ZobrazitNahled m_handlerZobrazitNahled;
        private ChybyPrepocet m_handlerChybyPrepocet;
        private ZmenaHodnoty m_handlerZmenaHodnoty;
        private MinimumSizeChanged m_handlerMinimumSizeChanged;
        private ViditelnostZmena m_handlerVisibleChanged;
        private VyberHodnoty m_handlerVyberHodnoty;

        #region promenne - globalni data
        /// <summary>
        /// These layout values go to every input through NastavitStyly whenever a setter or
        /// NastavitSirkyCastiVstupu changes them. m_sirkaSlHodn is only stored and returned by
        /// SirkaSlHodnoty and is not among the arguments passed to NastavitStyly here.
        /// </summary>
        private int m_sirkaSlJedn = 55;
        private int m_sirkaSlLabel = 150;
        private int m_sirkaSlHodn = 30;
        private int m_vyskaRadky = 25;
        private System.Drawing.Color m_barvaPozadi = System.Drawing.SystemColors.ControlLightLight;

        /// <summary>
        /// Holds the currently hosted inputs in caller order. ShodaKontrolek compares against this
        /// order, and PrekreslitPanel uses it to restore the docking order.
        /// </summary>
        private List<uiUzivVstup> m_seznamUzivVstupu = new List<uiUzivVstup>();
        #endregion

	    private bool m_bStart = false;

        /// <summary>
        /// Stays null until NastavitPanelNahledChyby is called, so every forwarding handler checks
        /// it before use.
        /// </summary>
        private uiUzivVstupPanelNahledChyby m_panelNahledChyby = null;

        /// <summary>
        /// These events are raised only from the child-input handlers below, each after a null
        /// check, so the control works with no subscribers.
        /// </summary>
        [Browsable(true)]
        public event ChybyPrepocet ChybyPrepocet;
        [Browsable(true)]
        public event ZmenaHodnoty ZmenaHodnotyParametru;
        [Browsable(true)]
        public event MinimumSizeChanged MinimumSizeChanged;
        [Browsable(true)]
        public event VyberHodnoty VyberHodnoty;
        
		/// <summary>
		/// InitializeComponent must run first, because it creates pnl, lbl and pnlUpdate, which the
		/// rest of the class uses. m_fontRadky starts as the control's current Font.
		/// </summary>
		public uiUzivVstupPanel()
		{
            InitializeComponent();

            m_fontRadky = this.Font; //pouzite pismo

            m_handlerZobrazitNahled = new ZobrazitNahled(uvstup_ZobrazitNahledEvent);
            m_handlerChybyPrepocet = new ChybyPrepocet(uvstup_ZobrazitChyby);
            m_handlerZmenaHodnoty = new ZmenaHodnoty(uvstup_ZmenaHodnotyEvent);
            m_handlerMinimumSizeChanged = new MinimumSizeChanged(uvstup_MinimumSizeChanged);
            m_handlerVisibleChanged = new ViditelnostZmena(uvstup_VisibleChanged);
            m_handlerVyberHodnoty = new VyberHodnoty(uvstup_VyberHodnoty);

            // Double buffering reduces flicker when many docked rows are shown, hidden or restyled
            // at once.
            this.DoubleBuffered = true;
		}

        public void NastavitPanelNahledChyby(uiUzivVstupPanelNahledChyby panelNahledChyby){
            m_panelNahledChyby = panelNahledChyby;
        }

		public void NastavitKontrolky(List<uiUzivVstup> vstupy)
		{
            //Pokud se shoduji kontrolky, yministit pouze jejich styl a nove je nenastavovat - kvuli rychlosti
            if(ShodaKontrolek(vstupy))
            {
                // Both this control and pnl are suspended, so restyling every input triggers one
                // layout pass instead of one per input.
                this.SuspendLayout();
                pnl.SuspendLayout();

                NastavitStylyVstupum();

                pnl.ResumeLayout();
                this.ResumeLayout();
                
            }
            else
            {
                //smazat graficky obsah panelu
                m_bStart = true; //behem spusteni vynecham aktualizace panelu (update ten prvek upravi)
                // This must run before m_seznamUzivVstupu is replaced, because SmazatObsahPanelu
                // unhooks and destroys the inputs of the old list.
                SmazatObsahPanelu();
                // The panel keeps its own copy of the caller's list. A later SmazatObsahPanelu
                // clears that copy, and VratAktualniSeznamVstupu hands it back out.
                m_seznamUzivVstupu = new List<uiUzivVstup>(vstupy);

                VytvoritVazbyNaUdalosti();

                this.SuspendLayout();
                pnl.SuspendLayout();

                //zemechat pole, priblizuji a vytvari se layout postupne odspoda nahoru
                List<uiUzivVstup> seznamTop = new List<uiUzivVstup>(vstupy);
                // With DockStyle.Top, WinForms docks the control with the highest child index
                // first, at the top. Reversing before AddRange puts the list in display order. For
                // vstupy A,B,C the adds are C,B,A, giving indices C=0, B=1, A=2, so A docks at the
                // top and C at the bottom.
                seznamTop.Reverse();
                pnl.Controls.AddRange(seznamTop.ToArray());

                for (int i = vstupy.Count - 1; i >= 0; i--)
                {
                    uiUzivVstup uv = vstupy[i];

                    uv.NastavitStyly(m_sirkaSlJedn, m_sirkaSlLabel, m_vyskaRadky, m_barvaPozadi, m_fontRadky);
                    uv.Dock = DockStyle.Top;
                }

                foreach (uiUzivVstup uv in vstupy)
                {
                    // Hidden inputs stay in pnl.Controls. A docked control that is not visible
                    // takes no space, so PrekreslitPanel can later show them in place without
                    // re-adding.
                    uv.Visible = uv.bZobrazit;
                }

                pnl.ResumeLayout();
                this.ResumeLayout();
                m_bStart = false;

                // This runs after layout resumes, so heights already reflect the row height set by
                // NastavitStyly.
                PrepocitatMinimalniPotrebnouVelikost();
            }
		}

        //Metoda nastavi seznam kontrolek pres celý panel. Lze nastavit pouze kontolky typu "tab"
        public void NastavitKontrolkyPresCelyPanel(List<uiUzivVstup> vstupy)
        {
            // Only inputs with bZobrazit set are counted. When more than one is counted, a warning
            // is shown, but every input in the list is still added below.
            int pocetZobrazenych = 0;
            foreach(uiUzivVstup uv in vstupy){ if(uv.bZobrazit){pocetZobrazenych++;} }
            if (pocetZobrazenych > 1)
            {
                MessageBox.Show(this, "Do panelu pro zobrazení uživatelského vstupu v režimu 'přes celý panel' je směrováno více prvků, které mají být zobrazeny najednou. Bude zobrazen pouze jeden z nich.", "Varování", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //Pokud se shoduji kontrolky, yministit pouze jejich styl a nove je nenastavovat - kvuli rychlosti
            if (ShodaKontrolek(vstupy))
            {
                NastavitStylyVstupum();
            }
            else
            {
                //smazat graficky obsah panelu
                SmazatObsahPanelu();

                m_seznamUzivVstupu = new List<uiUzivVstup>(vstupy);
                VytvoritVazbyNaUdalosti();

                //novy zpusob - nastaveni panelu tak aby zabral celou cinnost
                foreach (uiUzivVstup uv in vstupy)
                {
                    // Each input fills the whole panel, and BringToFront puts each one over the
                    // previous. The last input in the list therefore ends up in front of the
                    // others.
                    uv.Dock = DockStyle.Fill;
                    this.pnl.Controls.Add(uv);
                    uv.BringToFront();

                    uv.NastavitStyly(m_sirkaSlJedn, m_sirkaSlLabel, m_vyskaRadky, m_barvaPozadi, m_fontRadky);
                }

                PrepocitatMinimalniPotrebnouVelikost();

                return;
            }
        }

        private void NastavitStylyVstupum()
        {
            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                uv.NastavitStyly(m_sirkaSlJedn, m_sirkaSlLabel, m_vyskaRadky, m_barvaPozadi, m_fontRadky);
            }
        }

        /// <summary>
        /// The order is unhook handlers, detach from pnl, destroy each input's handle, then empty
        /// the list. The list is cleared last because the earlier steps iterate it. Being public,
        /// this can leave the panel with no inputs and an empty list.
        /// </summary>
        public void SmazatObsahPanelu()
        {
            ZrusitVazbyNaUdalosti();
            pnl.Controls.Clear();

            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                uv.DestroyWindowHandler();
            }
            m_seznamUzivVstupu.Clear();
        }

        /// <summary>
        /// Compares the lists position by position with !=. The same inputs in a different order
        /// count as a mismatch and force a full rebuild. Two empty lists match, so nothing is
        /// rebuilt.
        /// </summary>
        private bool ShodaKontrolek(List<uiUzivVstup> vstupy)
        {
            if (m_seznamUzivVstupu.Count != vstupy.Count)
			{
                return false;
			}
            for (int i = 0; i < vstupy.Count; i++)
            {
                if (vstupy[i] != m_seznamUzivVstupu[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 for an empty list. Hidden inputs are included, because bZobrazit is not
        /// checked here.
        /// </summary>
        public int MaximalniSirkaPopisu()
        {
            int sirka = 0;
            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                int sir = uv.VratSirkuPopisku();
                if (sirka < sir)
                {
                    sirka = sir;
                }
            }
            return sirka;
        }

        public int MaximalniSirkaHodnotyKontrolkyTypu(string typ)
        {
            // Starts at -1, so -1 is returned when no input has a Typ equal to typ. A real
            // requested width is never confused with "none of that type".
            int sirka = -1;
            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                if (uv.Typ == typ)
                {
                    int sir = uv.VratSirkuHodnotyPozadovanou();
                    if (sirka < sir)
                    {
                        sirka = sir;
                    }
                }
            }
            return sirka;
        }

        public void NastavitSirkuHodnotyKontrolkyTypu(string typ, int sirka)
        {
            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                if (uv.Typ == typ)
                {
                    uv.NastavitSirkuHodnoty(sirka);
                }
            }
        }

        /// <summary>
        /// Metoda vypocte minimalni svislou velikost panelu do ktereho se cely prispevek dane kontrolky musi vejit. 
        /// </summary>
        /// <returns></returns>
        public int MaximalniVyskaPanelu()
        {
            int vyska = 0;
            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                if(uv.bZobrazit)
                {
                    if (uv is uiUzivVstupTab)
                    {
                        vyska += ((uiUzivVstupTab)uv).MinimalniPozadovanaVyska();
                    }
                    else if (uv is uiUzivVstupRozbSeznam)
                    {
                        vyska += ((uiUzivVstupRozbSeznam)uv).MinimalniPozadovanaVyska();
                    }
                    else
                    {
                        vyska += uv.Height;
                    }
                }
            }
            return vyska;
        }

        /// <summary>
        /// Must be called while m_seznamUzivVstupu still holds the inputs that were hooked, which
        /// is why SmazatObsahPanelu calls it before clearing.
        /// </summary>
        private void ZrusitVazbyNaUdalosti()
        {
            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                uv.ZobrazitNahledEvent -= m_handlerZobrazitNahled;
                uv.ZobrazitChyby -= m_handlerChybyPrepocet;
                uv.ZmenaHodnotyEvent -= m_handlerZmenaHodnoty;
                uv.MinimumSizeChangedEvent -= m_handlerMinimumSizeChanged;
                uv.ViditelnostZmenaEvent -= m_handlerVisibleChanged;
                uv.VyberHodnotyEvent -= m_handlerVyberHodnoty;
            }
        }
        /// <summary>
        /// Called right after the new list is copied, so every hosted input routes its six events
        /// to this panel.
        /// </summary>
        private void VytvoritVazbyNaUdalosti()
        {
            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                uv.ZobrazitNahledEvent += m_handlerZobrazitNahled;
                uv.ZobrazitChyby += m_handlerChybyPrepocet;
                uv.ZmenaHodnotyEvent += m_handlerZmenaHodnoty;
                uv.MinimumSizeChangedEvent += m_handlerMinimumSizeChanged;
                uv.ViditelnostZmenaEvent += m_handlerVisibleChanged;
                uv.VyberHodnotyEvent += m_handlerVyberHodnoty;
            }
        }

        /// <summary>
        /// The error preview is updated before subscribers are notified, so they see the preview
        /// already showing the new errors.
        /// </summary>
        private void uvstup_ZmenaHodnotyEvent(uiUzivVstup uv, Chyby chyby)
        {
            if (m_panelNahledChyby != null)
            {
                m_panelNahledChyby.NastavitChyby(chyby);
            }
            if (ZmenaHodnotyParametru != null) { ZmenaHodnotyParametru(uv, chyby); }
        }

        /// <summary>
        /// Hlavni metoda - provadi se prekresleni panelu s vstupy. Po prekresleni prepocita minimalni velikost oblasti panelu.
        /// </summary>
        public void PrekreslitPanel()
        {
            // Works in three passes. The first hides inputs whose bZobrazit is false. The second
            // shows those that should be visible but are not. The third restores the docking order
            // of pnl's children.
            this.SuspendLayout();
            pnl.SuspendLayout(); //nastavit control

            //uvodni kroky - vycistit pole - nevidovat, co nema byt videt a postavit na spravne misto

            //najit prvky, ktere se maji nastavit jako neviditelne a tyto prvky nastavit tak
            for (int i = m_seznamUzivVstupu.Count - 1; i >= 0; i--)
            {
                uiUzivVstup uv = m_seznamUzivVstupu[i];
                if (!uv.bZobrazit)
                {
                    uv.Visible = uv.bZobrazit;
                }
            }

            //postupne nastavit visible/nevisible pouze u vstupu, ktere maji byt skutecne odstraneny
            for (int i = m_seznamUzivVstupu.Count - 1; i >= 0; i--)
            {
                uiUzivVstup uv = m_seznamUzivVstupu[i];
                if(uv.Visible != uv.bZobrazit)
                {
                    if(uv.bZobrazit)
                    {
                        uv.Visible = uv.bZobrazit;
                    }
                }
            }

            //a nyni jeste celkove poslat na spravne misto
            for (int i = 0; i < m_seznamUzivVstupu.Count; i++)
            {
                uiUzivVstup uv = m_seznamUzivVstupu[i];
                // Inputs whose Parent is not pnl are skipped, because SetChildIndex needs the
                // control to be in pnl.Controls.
                if (uv.Parent == pnl)
                {
                    // Moving each input to index 0 in list order leaves the last one at index 0
                    // and the first at the highest index. With Top docking, that puts the list
                    // back in order top to bottom, the same as after NastavitKontrolky. Example:
                    // A,B,C ends as C=0, B=1, A=2.
                    pnl.Controls.SetChildIndex(uv, 0);
                }
            }

            this.ResumeLayout();
            pnl.ResumeLayout();

            // Refresh repaints at once, before the scroll size is recomputed.
            this.Refresh();

            PrepocitatMinimalniPotrebnouVelikost(); //nalezeni a prirazeni velikosti
        }

        private void uvstup_ZobrazitChyby(Chyby chyby)
		{
            if (m_panelNahledChyby != null)
            {
                m_panelNahledChyby.NastavitChyby(chyby);
            }
            if (ChybyPrepocet != null) { ChybyPrepocet(chyby); }
		}

        private void uvstup_VyberHodnoty()
        {
            if (VyberHodnoty != null) { VyberHodnoty(); }
        }

		/// <summary>
		/// If Path.Combine throws, for example on a null argument, the exception is swallowed.
		/// slozena stays empty, and the preview panel still receives that empty path.
		/// </summary>
		private void uvstup_ZobrazitNahledEvent(string cestaNahled, string soubor)
		{
            string slozena = "";
            try
            {
                slozena = Path.Combine(cestaNahled, soubor);
            }
            catch
            { }

            if (m_panelNahledChyby != null)
            {
                m_panelNahledChyby.NastavitNahled(slozena);
            }
		}

        private void uvstup_MinimumSizeChanged()
        {
        }
        private void uvstup_VisibleChanged()
        {
        }

        /// <summary>
        /// Width is the largest contribution among visible inputs, and height is the sum of their
        /// contributions, using the same rules as MaximalniVyskaPanelu. Example: a tab input
        /// needing 300×120 plus a plain input with MinimumSize.Width 200 and Height 25 gives
        /// 300×145.
        /// </summary>
        private void PrepocitatMinimalniPotrebnouVelikost()
        {
            int minSirka = 0;
            int minVyska = 0;

            foreach (uiUzivVstup uv in m_seznamUzivVstupu)
            {
                if (uv.bZobrazit)
                {
                    int sirkaPrispevku = uv.MinimumSize.Width;
                    if (uv is uiUzivVstupTab)
                    {
                        sirkaPrispevku = ((uiUzivVstupTab)uv).MinimalniPozadovanaSirka();
                    }
                    else if (uv is uiUzivVstupRozbSeznam)
                    {
                        sirkaPrispevku = ((uiUzivVstupRozbSeznam)uv).MinimalniPozadovanaSirka();
                    }

                    if (sirkaPrispevku > minSirka)
                    {
                        minSirka = sirkaPrispevku;
                    } //if - sirkaPrispevku > minSirka

                    //velikost vystupu podle obsazene vysky treba u zalozkoveho vstupu
                    if (uv is uiUzivVstupTab)
                    {
                        minVyska += ((uiUzivVstupTab)uv).MinimalniPozadovanaVyska();
                    }
                    else if (uv is uiUzivVstupRozbSeznam)
                    {
                        minVyska += ((uiUzivVstupRozbSeznam)uv).MinimalniPozadovanaVyska();
                    }
                    else
                    {
                        minVyska += uv.Height;
                    }
                } //if uv.bZobrazit
            }

            // AutoScrollMinSize is assigned only when the computed size differs, so an unchanged
            // size leaves the property untouched.
            if (pnl.AutoScrollMinSize != new Size(minSirka, minVyska))
            {
                pnl.AutoScrollMinSize = new Size(minSirka, minVyska);
            }
        }

        /// <summary>
        /// Must be paired with UpdateRezimKonec, because SuspendLayout calls are counted. pnlUpdate
        /// is docked Fill and sits in front of pnl in z-order, so showing and refreshing it covers
        /// the inputs while they change.
        /// </summary>
        public void UpdateRezimStart()
        {
            pnl.SuspendLayout();
            pnlUpdate.Visible = true;
            pnlUpdate.Refresh();
        }
        /// <summary>
        /// Resumes pnl's layout, repaints it, then removes the cover.
        /// </summary>
        public void UpdateRezimKonec()
        {
            pnl.ResumeLayout();
            pnl.Refresh();
            pnlUpdate.Visible = false;
        }

        /// <summary>
        /// Reflects the last value computed by PrepocitatMinimalniPotrebnouVelikost, not a fresh
        /// calculation.
        /// </summary>
        public Size MinimalniRozmery
        {
            get { return pnl.AutoScrollMinSize; }
        }
        /// <summary>
        /// Returns the internal list itself. Any change the caller makes to it affects
        /// ShodaKontrolek and every method that iterates the hosted inputs.
        /// </summary>
        public List<uiUzivVstup> VratAktualniSeznamVstupu()
        {
            return m_seznamUzivVstupu;
        }

        #region vlastnosti
        /// <summary>
        /// Each setter stores the value and immediately restyles every hosted input. Setting
        /// several values one by one therefore restyles all inputs several times.
        /// </summary>
        public int SirkaSlJedn
        {
            get { return m_sirkaSlJedn; }
            set { m_sirkaSlJedn = value; NastavitStylyVstupum(); }
        }
        public int SirkaSlHodnoty
        {
            get { return m_sirkaSlHodn; }
            set { m_sirkaSlHodn = value; NastavitStylyVstupum(); }
        }
        public int SirkaSlPopis
        {
            get { return m_sirkaSlLabel; }
            set { m_sirkaSlLabel = value; NastavitStylyVstupum(); }
        }
        public int VyskaRadky
        {
            get { return m_vyskaRadky; }
            set { m_vyskaRadky = value; NastavitStylyVstupum(); }
        }
        public System.Drawing.Color BarvaPozadi
        {
            get { return m_barvaPozadi; }
            set { m_barvaPozadi = value; NastavitStylyVstupum(); }
        }
        public System.Drawing.Font FontRadky
        {
            get { return m_fontRadky; }
            set { m_fontRadky = value; NastavitStylyVstupum(); }
        }
        #endregion

        /// <summary>
        /// lbl is added after pnl, so it lies behind the Fill-docked panel. A click on an empty
        /// area of pnl calls Select on lbl.
        /// </summary>
        private void pnl_Click(object sender, EventArgs e)
        {
            lbl.Select();
        }

        /// <summary>
        /// Sets all three widths first and restyles the inputs only once, instead of once per
        /// property setter.
        /// </summary>
        public void NastavitSirkyCastiVstupu(int sirkaPopis, int sirkaJedn, int sirkaHodn)
        {
            m_sirkaSlLabel = sirkaPopis;
            m_sirkaSlJedn = sirkaJedn;
            m_sirkaSlHodn = sirkaHodn;
            NastavitStylyVstupum();
        }

        #region kod Designeru

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose. Child controls in Controls are
			// disposed by the base implementation.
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
            this.pnl = new System.Windows.Forms.Panel();
            this.lbl = new System.Windows.Forms.Label();
            this.pnlUpdate = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnl
            // 
            this.pnl.AutoScroll = true;
            this.pnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl.Location = new System.Drawing.Point(0, 0);
            this.pnl.Name = "pnl";
            this.pnl.Size = new System.Drawing.Size(599, 150);
            this.pnl.TabIndex = 0;
            this.pnl.Click += new System.EventHandler(this.pnl_Click);
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(228, 26);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(35, 13);
            this.lbl.TabIndex = 1;
            this.lbl.Text = "label1";
            // 
            // pnlUpdate
            // 
            this.pnlUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUpdate.Location = new System.Drawing.Point(0, 0);
            this.pnlUpdate.Name = "pnlUpdate";
            this.pnlUpdate.Size = new System.Drawing.Size(599, 150);
            this.pnlUpdate.TabIndex = 2;
            this.pnlUpdate.Visible = false;
            // 
            // uiUzivVstupPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.pnlUpdate);
            this.Controls.Add(this.pnl);
            this.Controls.Add(this.lbl);
            this.Name = "uiUzivVstupPanel";
            this.Size = new System.Drawing.Size(599, 150);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// pnl hosts the inputs and scrolls according to AutoScrollMinSize.
        /// </summary>
        private Panel pnl;
        private System.Windows.Forms.Label lbl;
        /// <summary>
        /// pnlUpdate is shown only between UpdateRezimStart and UpdateRezimKonec.
        /// </summary>
        private System.Windows.Forms.Panel pnlUpdate;
		#endregion
	}
}
