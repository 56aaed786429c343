/*
 * Shows a boolean parameter as one row: a caption label on the left, an optional help-button
 * panel, and a panel holding the checkbox. The parameter constructor finds the parameter's owning
 * node through the tree's parameter computation. NastavitVlastnosti must then load the caption,
 * visibility, defaults and last value, with m_bStart set so that filling the checkbox does not
 * report a change. When the view's visualization flag is off, no controls are filled and the value
 * moves only through SimulovatZadaniUzivVstupu and ZiskatHodnotuParametru. The caption switches to
 * a smaller font whenever its text is wider than the label.
 */
namespace evriVan
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class uiUzivVstupCheckbox : uiUzivVstup
    {
        private System.Windows.Forms.CheckBox cbHodnota;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Smaller caption font, same family and style as m_vychoziFont, used when the caption does
        /// not fit.
        /// </summary>
        private System.Drawing.Font m_fontMensi;
        /// <summary>
        /// Caption font as set by the designer; fit checks always measure against it.
        /// </summary>
        private System.Drawing.Font m_vychoziFont;
        private System.Windows.Forms.Button btnNapoveda;
        private System.Windows.Forms.Label lblNadpis;
        private System.Windows.Forms.Panel pnlHodnoty;
        private System.Windows.Forms.Panel pnlNapoveda;

        public uiUzivVstupCheckbox()
        {
            this.InitializeComponent();
            this.m_vychoziFont = this.lblNadpis.Font;
            this.m_fontMensi = new System.Drawing.Font(this.m_vychoziFont.FontFamily, 6.25F, this.m_vychoziFont.Style);
        }

        /// <summary>
        /// Of all the ref outputs of NajitVlastnikaParametru, only m_uzel is kept; cbHodnota_Enter
        /// later reads the help mode through it.
        /// </summary>
        public uiUzivVstupCheckbox(Parametr parametr, Strom strom) : this()
        {
            this.m_parametr = parametr;
            this.m_strom = strom;
            CadSoubor soubor = null;
            CadSoubor soubor2 = null;
            string nazevProcedury = null;
            string funkce = null;
            Priloha priloha = null;
            Entita data = null;
            SchemataRegion schemataRegion = null;
            this.m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref this.m_uzel, ref soubor, ref soubor2, ref nazevProcedury, ref funkce, ref priloha, ref data, ref schemataRegion);
        }

        /// <summary>
        /// Minimum width is caption width plus the value panel's minimum plus the help panel when a
        /// preview exists, e.g. 219 + 30 + 24 = 273; height is left unchanged.
        /// </summary>
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            if (this.m_strom.CadView.UzVstupyVizualizace)
            {
                int num = 0;
                if (this.NahledProTlacitkoNapovedyExistuje())
                {
                    num += this.pnlNapoveda.Width;
                }
                Size size = new Size((this.lblNadpis.Width + this.pnlHodnoty.MinimumSize.Width) + num, base.MinimumSize.Height);
                // Assigning and notifying only on a real change avoids a size-change round trip on
                // every call.
                if (size != base.MinimumSize)
                {
                    base.MinimumSize = size;
                    this.ZmenaMinimalniVelikosti();
                }
            }
        }

        private void AktualizovatZobrazeniNadpisu()
        {
            if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
            // Measuring with the default font rather than the current one keeps the choice stable,
            // so a caption shown in the small font does not flip back once it fits at that size.
            if (TextRenderer.MeasureText(this.lblNadpis.Text, this.m_vychoziFont).Width > this.lblNadpis.Width)
            {
                this.lblNadpis.Font = this.m_fontMensi;
            }
            else
            {
                this.lblNadpis.Font = this.m_vychoziFont;
            }
        }

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            this.ZobrazitNahled();
        }

        private void cbHodnota_CheckedChanged(object sender, EventArgs e)
        {
            // While NastavitVlastnosti sets the checkbox, m_bStart is true and the programmatic
            // change is not reported as a user edit.
            if (!this.m_bStart)
            {
                this.m_posledniNastavenaHodnota = this.cbHodnota.Checked;
                this.ZmenaHodnotyParam();
            }
        }

        private void cbHodnota_Enter(object sender, EventArgs e)
        {
            // Only the automatic help mode shows the preview on focus; the other modes rely on the
            // help button.
            if (this.m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eAutomatickyNazadVeStromu)
            {
                this.ZobrazitNahled();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(uiUzivVstupCheckbox));
            this.lblNadpis = new Label();
            this.pnlHodnoty = new Panel();
            this.cbHodnota = new CheckBox();
            this.pnlNapoveda = new Panel();
            this.btnNapoveda = new Button();
            this.pnlHodnoty.SuspendLayout();
            this.pnlNapoveda.SuspendLayout();
            base.SuspendLayout();
            this.lblNadpis.Dock = DockStyle.Left;
            this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.lblNadpis.Location = new System.Drawing.Point(0, 0);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new Size(0xdb, 0x1b);
            this.lblNadpis.TabIndex = 0;
            this.lblNadpis.Text = "nadpis";
            this.lblNadpis.TextAlign = ContentAlignment.MiddleRight;
            this.lblNadpis.SizeChanged += new EventHandler(this.lblNadpis_SizeChanged);
            this.lblNadpis.TextChanged += new EventHandler(this.lblNadpis_TextChanged);
            this.lblNadpis.Click += new EventHandler(this.control_Click);
            this.pnlHodnoty.Controls.Add(this.cbHodnota);
            this.pnlHodnoty.Dock = DockStyle.Fill;
            this.pnlHodnoty.Location = new System.Drawing.Point(0xf3, 0);
            this.pnlHodnoty.MinimumSize = new Size(30, 0);
            this.pnlHodnoty.Name = "pnlHodnoty";
            this.pnlHodnoty.Size = new Size(0xd8, 0x1b);
            this.pnlHodnoty.TabIndex = 2;
            this.pnlHodnoty.Click += new EventHandler(this.control_Click);
            this.cbHodnota.AutoSize = true;
            this.cbHodnota.Location = new System.Drawing.Point(3, 7);
            this.cbHodnota.Name = "cbHodnota";
            this.cbHodnota.Size = new Size(15, 14);
            this.cbHodnota.TabIndex = 0;
            this.cbHodnota.UseVisualStyleBackColor = true;
            this.cbHodnota.CheckedChanged += new EventHandler(this.cbHodnota_CheckedChanged);
            this.cbHodnota.Enter += new EventHandler(this.cbHodnota_Enter);
            this.pnlNapoveda.Controls.Add(this.btnNapoveda);
            this.pnlNapoveda.Dock = DockStyle.Left;
            this.pnlNapoveda.Location = new System.Drawing.Point(0xdb, 0);
            this.pnlNapoveda.Margin = new Padding(0);
            this.pnlNapoveda.Name = "pnlNapoveda";
            this.pnlNapoveda.Size = new Size(0x18, 0x1b);
            this.pnlNapoveda.TabIndex = 4;
            this.btnNapoveda.Image = (Image) resources.GetObject("btnNapoveda.Image");
            this.btnNapoveda.Location = new System.Drawing.Point(0, 2);
            this.btnNapoveda.Name = "btnNapoveda";
            this.btnNapoveda.Size = new Size(0x18, 0x17);
            this.btnNapoveda.TabIndex = 0;
            this.btnNapoveda.UseVisualStyleBackColor = true;
            this.btnNapoveda.Click += new EventHandler(this.btnNapoveda_Click);
            base.AutoScaleDimensions = new SizeF(6F, 13F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.pnlHodnoty);
            base.Controls.Add(this.pnlNapoveda);
            base.Controls.Add(this.lblNadpis);
            base.Name = "uiUzivVstupCheckbox";
            this.pnlHodnoty.ResumeLayout(false);
            this.pnlHodnoty.PerformLayout();
            this.pnlNapoveda.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            this.AktualizovatZobrazeniNadpisu();
        }

        private void lblNadpis_TextChanged(object sender, EventArgs e)
        {
            this.AktualizovatZobrazeniNadpisu();
        }

        /// <summary>
        /// Checkboxes carry no units, so every unit field is reset to empty values.
        /// </summary>
        public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina, string nahled, bool defaultHodnota, bool hodnotaNeplatnaPodminka, object posledniNastavenaHodnota)
        {
            this.m_bStart = true;
            this.m_popis = popis;
            this.NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);
            this.m_defaultHodnota = defaultHodnota;
            this.m_defaultHodnJedn = "";
            this.m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;
            this.m_jednotky = null;
            this.m_dostupneJednotky = new ArrayList();
            this.m_vychoziZobrazenaJedn = "";
            // Without visualization nothing is shown and m_bStart is not cleared here.
            if (this.m_strom.CadView.UzVstupyVizualizace)
            {
                this.lblNadpis.Text = this.m_popis = popis;
                this.pnlNapoveda.Visible = this.m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                this.btnNapoveda.Visible = this.NahledProTlacitkoNapovedyExistuje();
                // A throwaway ComboBox and Label are passed because this control has no unit
                // selector or unit caption to fill.
                this.NastavitPosledniHodnotu(posledniNastavenaHodnota, "", new ComboBox(), new Label());
                // A hidden row keeps its stored last value but leaves the checkbox untouched.
                if (this.m_bViditelnost)
                {
                    this.cbHodnota.Checked = Global.ToBool(this.m_posledniNastavenaHodnota);
                }
                this.m_bStart = false;
                this.AktualizovatMinimalniSirkuCeleKontrolky();
            }
        }

        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, System.Drawing.Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);
            // Each row takes the shared caption-column width so captions line up; a width change
            // fires SizeChanged and rechecks the font.
            this.lblNadpis.Width = sirkaSlLabel;
        }

        private void control_Click(object sender, EventArgs e)
        {
            this.lblNadpis.Select();
        }

        /// <summary>
        /// A hidden row returns the invalid-condition value, or the default when that is null; a
        /// visible row returns the last set value. Each goes through its string form into
        /// Global.ToBool.
        /// </summary>
        public override object ZiskatHodnotuParametru()
        {
            string str = "";
            if (!this.m_bViditelnost)
            {
                if (this.m_hodnotaNeplatnaPodminka == null)
                {
                    str = Convert.ToString(this.m_defaultHodnota);
                }
                else
                {
                    str = Convert.ToString(this.m_hodnotaNeplatnaPodminka);
                }
            }
            else
            {
                str = Convert.ToString(this.m_posledniNastavenaHodnota);
            }
            return Global.ToBool(str);
        }

        /// <summary>
        /// Hidden rows just store value and unit without notifying; headless rows notify only when
        /// the string form changes; visible rows go through the checkbox.
        /// </summary>
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            if (!this.m_bViditelnost)
            {
                this.m_posledniNastavenaHodnota = hodnota;
                this.m_posledniNastavenaJedn = jedn;
                return true;
            }
            if (!this.m_strom.CadView.UzVstupyVizualizace)
            {
                bool flag = false;
                if (Convert.ToString(this.m_posledniNastavenaHodnota) != hodnota)
                {
                    this.m_posledniNastavenaHodnota = hodnota;
                    flag = true;
                }
                if (flag)
                {
                    this.ZmenaHodnotyParam();
                }
                return true;
            }
            this.cbHodnota.Checked = Global.ToBool(hodnota);
            // The handler is called directly so the value is recorded and reported even when
            // Checked already held it and no event fired.
            this.cbHodnota_CheckedChanged(this.cbHodnota, null);
            return true;
        }

        public override int VratSirkuPopisku()
        {
            // Uses the current font, which may be the smaller one chosen by
            // AktualizovatZobrazeniNadpisu.
            return TextRenderer.MeasureText(this.lblNadpis.Text, this.lblNadpis.Font).Width;
        }

        /// <summary>
        /// Returns two variants of the definition keys with their descriptions: the base five, then
        /// a copy adding the invalid-condition value.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            dictionary.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            dictionary.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            dictionary.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            dictionary.Add("defaultní hodnota", "Přednastavená hodnota odpovědi uživatelského vstupu.");
            list.Add(dictionary);
            Dictionary<string, string> item = new Dictionary<string, string>(dictionary);
            item.Add("hodnota při neplatné podmínce", "Určuje hodnotu, kterou vrací uživatelský vstup, pokud má neplatnou podmínku.");
            list.Add(item);
            return list;
        }

        public override string Typ
        {
            get
            {
                // Fixed type identifier of this input kind.
                return "CHECKBOX";
            }
        }

        public override bool Editovaci
        {
            get
            {
                return true;
            }
        }
    }
}
