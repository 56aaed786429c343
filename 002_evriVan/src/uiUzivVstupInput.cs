/*
 * A single-value input row: a heading label, an optional help button, a unit label or unit combo,
 * and a text box. NastavitVlastnosti configures the row from a parameter definition. With
 * visualization on it fills the controls; otherwise it only settles the unit in the fields. Edits
 * are committed on Leave or Enter, a unit change in the combo converts the stored value, and
 * ZiskatHodnotuParametru converts it back to the default unit. m_posledniNastavenaHodnota and
 * m_posledniNastavenaJedn always travel as a pair: the current value and the unit it is expressed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace evriVan
{
	public partial class uiUzivVstupInput: uiUzivVstup
	{
		#region Konstruktory
		public uiUzivVstupInput(): base()
		{

			InitializeComponent();

			// The default font is kept so the heading can fall back to a 6.25-point copy when its
			// text does not fit. Until this line m_vychoziFont is null, which
			// AktualizovatZobrazeniNadpisu checks.
			m_vychoziFont = lblNadpis.Font;
			m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25F, m_vychoziFont.Style);

		} //konstruktor

		public uiUzivVstupInput(Parametr parametr, Strom strom)
			: this() 
		{

			m_parametr  = parametr;
			m_strom    = strom;

			CadSoubor cadSoubor = null;
			CadSoubor cadSouborHlavni = null;

			string nazevSouboru = null;
			string nazevPpskr = null;

			Priloha priloha = null;

			Entita entita = null;

		    SchemataRegion region = null;

			// Only m_uzel is kept from this lookup; txbHodnota_Enter reads m_uzel.Strom, so rows
			// built with the parameterless constructor leave it unset. The other ref results are
			// discarded.
			m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cadSoubor, ref cadSouborHlavni, ref nazevSouboru, ref nazevPpskr, ref priloha, ref entita, ref region);

		} //konstruktor
		#endregion

		#region Metody třídy uiUzivVstup

		public void NastavitVlastnosti(string popis, bool bViditelnost,
			int skupina, string nahled, string defaultHodnota, string defaultHodnJedn, 
			string hodnotaNeplatnaPodminka, IJednotky jednotky, ArrayList dostupneJedn, string vychoziZobrazenaJedn, 
			object posledniNastavenaHodnota, string posledniNastavenaJedn)
		{

			// While m_bStart is true, cmbJedn_SelectedIndexChanged returns at once, so selecting
			// the stored unit during setup does not convert the value. Only the visualization
			// branch sets it back to false.
			m_bStart = true;

			m_popis = popis;
			
			NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);

			m_defaultHodnota = defaultHodnota;
			m_defaultHodnJedn = defaultHodnJedn;
			m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;

			m_jednotky = jednotky;

			m_dostupneJednotky = dostupneJedn;

			m_vychoziZobrazenaJedn = vychoziZobrazenaJedn;

			//Pokud je zapnuta vizualizace, provede pár nezbytných operací navíc:
			if (m_strom.CadView.UzVstupyVizualizace)
			{
				lblNadpis.Text = m_popis = popis;

				pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
				// The button is shown only when a preview exists, even if its panel is visible.
				btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();

				NastavitPosledniHodnotu(posledniNastavenaHodnota, posledniNastavenaJedn, cmbJedn, lblJedn);

				// A row hidden by its condition keeps an empty text box.
				if(m_bViditelnost)
					txbHodnota.Text = Convert.ToString(m_posledniNastavenaHodnota);

				m_bStart = false;

				AktualizovatMinimalniSirkuCeleKontrolky();
			}//if
			else
			{
				// Headless unit choice: the stored unit wins if it is available, else the default
				// display unit, else the default unit.
				m_posledniNastavenaJedn = m_defaultHodnJedn;

				if (jednotky != null)
				{
					if (posledniNastavenaJedn != "" && dostupneJedn.Contains(posledniNastavenaJedn))
						m_posledniNastavenaJedn = posledniNastavenaJedn;
					else 
					if (vychoziZobrazenaJedn != "" && dostupneJedn.Contains(vychoziZobrazenaJedn))
						m_posledniNastavenaJedn = vychoziZobrazenaJedn;
					// Example: default unit "A", stored unit "", display unit "B" in the list. The
					// unit becomes "B", which differs from "". The unit is then reset to "A"
					// because the stored unit is empty, and ZmenaJednotky("B") converts the value
					// from A to B.
					if (posledniNastavenaJedn != m_posledniNastavenaJedn)
					{
						string novaJedn = m_posledniNastavenaJedn;
						m_posledniNastavenaJedn = posledniNastavenaJedn != "" ? posledniNastavenaJedn : m_defaultHodnJedn;
						ZmenaJednotky(novaJedn);
					}
				}//if
				else
					m_posledniNastavenaJedn = defaultHodnJedn;
			}//else

		} //NastavitVlastnosti

		public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
		{
			base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

			pnlJednotky.Width = sirkaSlJedn;
			lblNadpis.Width = sirkaSlLabel;
		} //NastavitStyly

		public override object ZiskatHodnotuParametru()
		{
			string sNovaHodnota = "";
			
			// A row hidden by its condition returns its fallback text. string.Concat turns a null
			// into "".
			if (!m_bViditelnost)  //nastaveno podmínkou
				if (m_hodnotaNeplatnaPodminka == null)
					sNovaHodnota = string.Concat(m_defaultHodnota);
				else
					sNovaHodnota = string.Concat(m_hodnotaNeplatnaPodminka);
			else
			{
				sNovaHodnota = string.Concat(m_posledniNastavenaHodnota);

				// A value held in a non-default unit is converted to the default unit and rounded
				// before returning. Without units, the raw text is returned.
				if (m_jednotky != null && m_posledniNastavenaJedn != m_defaultHodnJedn)  //pokud se liší od výchozí
					sNovaHodnota = m_jednotky.Zaokrouhleni(
						m_jednotky.VratHodnotu(
							m_defaultHodnJedn,
							m_posledniNastavenaJedn, 
							Global.ToDouble(sNovaHodnota)				
							), 
						m_defaultHodnJedn,
						m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy
						).ToString();//...tak se přepočítá číselná hodnota do výchozí jednotky
			}//else

			return sNovaHodnota;
		} //ZiskatHodnotuParametru

		#endregion //uiUzivVstup

		public override string Typ
		{
			get { return "INPUT"; }
		} //Typ

		public override bool Editovaci
		{
			get { return true; }
		} //Editovaci

		private void ZmenaJednotky(string novaJedn)
		{
			m_posledniNastavenaHodnota = m_jednotky.Zaokrouhleni(
				m_jednotky.VratHodnotu(
					novaJedn,
					m_posledniNastavenaJedn,
					Global.ToDouble(m_posledniNastavenaHodnota)
				),
				novaJedn,
				m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
			m_posledniNastavenaJedn = novaJedn;
		} //ZmenaJednotky

		/// <summary>
		/// Three modes: a hidden row stores the pair as given; headless mode updates the fields
		/// directly; visual mode drives the controls as a user would.
		/// </summary>
		public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
		{
			if (!m_bViditelnost)  //nastaveno podmínkou
			{
				m_posledniNastavenaHodnota = hodnota;
				m_posledniNastavenaJedn = jedn;
				return true;
			} //if
			else
			if (!m_strom.CadView.UzVstupyVizualizace)
			{
				bool jinaHodnota = false;

				if (string.Concat(m_posledniNastavenaHodnota) != hodnota)
				{
					m_posledniNastavenaHodnota = hodnota;
					jinaHodnota = true;
				} //if
				// If the value also changed, the new value is taken as already being in jedn, so
				// only the unit is replaced. If only the unit changed, the existing value is
				// converted into it.
				if (m_posledniNastavenaJedn != jedn)
				{
					if (jinaHodnota)
						m_posledniNastavenaJedn = jedn;
					else
						ZmenaJednotky(jedn);
					jinaHodnota = true;
				} //if

				if (jinaHodnota)
					ZmenaHodnotyParam();

				return true;
			} //if

			else
			{
				if (m_jednotky != null)
				{
					// Selecting through the combo runs cmbJedn_SelectedIndexChanged, which
					// converts the current value before the new text is applied below.
					if (m_dostupneJednotky.Contains(jedn))
						VybratJednotku(cmbJedn, jedn);
					else
					{
						string zprava = "cfg_chyba_nacitani_jedn";

						if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(zprava, m_strom.CadView.SlovnikVybranyJazyk))
						{
							m_strom.CadView.Slovnik.PrelozSlovo(ref zprava, m_strom.CadView.SlovnikVybranyJazyk);
							zprava = string.Format(zprava, lblNadpis.Text, jedn);
						} //if
						else
							zprava = string.Format("Uživatelský vstup '{0}' - nepodařilo se najít a vybrat jednotku: {1}", lblNadpis.Text, jedn);

						// An unknown unit is logged and the text box is left untouched.
						chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, zprava, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
						return false;
					} //else
				} //if
				txbHodnota.Text = hodnota != null ? hodnota : "";
				// Calling the Leave handler commits the text exactly as if the user had left the
				// box.
				txbHodnota_Leave(txbHodnota, null);

				return true;
			} //else
		} //SimulovatZadaniUzivVstupu

		private void txbHodnota_Enter(object sender, EventArgs e)
		{
			// This snapshot lets Leave tell a real edit from a mere visit.
			m_txbPuvodniHodnota = txbHodnota.Text;

			if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.ePriFokusu)
				ZobrazitNahled();
		} //txbHodnota_Enter
		private void txbHodnota_Leave(object sender, EventArgs e)
		{
			if (m_txbPuvodniHodnota != txbHodnota.Text)
			{
				// The text is stored unconverted, as a value in the currently selected unit.
				// Updating the snapshot keeps a later Leave from reporting the same edit again.
				m_posledniNastavenaHodnota = m_txbPuvodniHodnota = txbHodnota.Text;

				ZmenaHodnotyParam();
			} //if
			
		} //txbHodnota_Leave

		private void txbHodnota_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter commits without moving focus.
			if (e.KeyCode == Keys.Enter)
				txbHodnota_Leave(sender, e);
		} //txbHodnota_KeyDown
		private void cmbJedn_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bStart)
				return;

			if (m_jednotky == null)
				return;

			// Converts the stored value from the previous unit into the newly selected one and
			// rounds it for that unit. The text box then shows the result.
			double hodnota = m_jednotky.Zaokrouhleni(
				m_jednotky.VratHodnotu(
					VratJednotku(cmbJedn),
					m_posledniNastavenaJedn, 
					Global.ToDouble(m_posledniNastavenaHodnota)				
				),
				VratJednotku(cmbJedn),
				m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy
				);

			m_posledniNastavenaHodnota = txbHodnota.Text = hodnota.ToString();
			m_posledniNastavenaJedn = VratJednotku(cmbJedn);
		} //cmbJedn_SelectedIndexChanged

		#region veřejné rozhraní uiUzivVstup

		public override int VratSirkuPopisku()
		{
			// Measures with the label's current font, which may be the smaller one.
			return TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Width;
		} //VratSirkuPopisku

		private void control_Click(object sender, EventArgs e)
		{
			// Shared Click handler for the heading, the unit label and the value panel.
			lblNadpis.Select();
		} //control_Click

		#endregion

		/// <summary>
		/// Pokud změnily šířky potomků, vyvolá událost ZmenaMinimalniVelikosti
		/// </summary>
		private void AktualizovatMinimalniSirkuCeleKontrolky()
		{
			int pridanaSirka = 0;

			if (NahledProTlacitkoNapovedyExistuje())
				pridanaSirka += pnlNapoveda.Width;

			// With the designer sizes and a preview present, the width is 219 + 80 + 30 + 24 =
			// 353. The height stays unchanged.
			Size minimalniVelikost = new Size(lblNadpis.Width + lblJedn.Width + pnlHodnoty.MinimumSize.Width + pridanaSirka, this.MinimumSize.Height);

			// ZmenaMinimalniVelikosti is raised only on an actual change.
			if (minimalniVelikost != this.MinimumSize)
			{
				this.MinimumSize = minimalniVelikost;
				ZmenaMinimalniVelikosti();
			} //if
		} //AktualizovatMinimalniSirkuCeleKontrolky
		
		public override List<Dictionary<string, string>> VratPopisVariant()
		{
			// The three variants are cumulative. Each starts as a copy of the previous one, giving
			// 6, 7 and 10 entries.
			List<Dictionary<string, string>> featSeznamSablon = new List<Dictionary<string, string>>();

			{
				Dictionary<string, string> seznamPopisu = new Dictionary<string, string>();

				seznamPopisu.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
				seznamPopisu.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
				seznamPopisu.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
				seznamPopisu.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
				seznamPopisu.Add("defaultní hodnota", "Přednastavená hodnota odpovědi uživatelského vstupu.");
				seznamPopisu.Add("defaultní jednotka", "Jednotka defaultní hodnoty");

				featSeznamSablon.Add(seznamPopisu);
			}

			{
				Dictionary<string, string> seznamPopisu = new Dictionary<string, string>(featSeznamSablon[0]);

				seznamPopisu.Add("hodnota při neplatné podmínce", "Určuje hodnotu, kterou vrací uživatelský vstup, pokud má neplatnou podmínku.");

				featSeznamSablon.Add(seznamPopisu);
			}

			{
				Dictionary<string, string> seznamPopisu = new Dictionary<string, string>(featSeznamSablon[1]);

				// The key ends with a space, so lookups must match it exactly.
				seznamPopisu.Add("typ jednotek ", "Veličina, ve které jsou hodnoty přepočítávány.");
				seznamPopisu.Add("pole dostupných jednotek", "Pole jednotek vybrané veličiny, ve kterých je možné hodnoty zobrazit.");
				seznamPopisu.Add("výchozí jednotka pro zobrazení", "Obsahuje jednotku, která je použita pro výchozí zobrazení hodnoty.");

				featSeznamSablon.Add(seznamPopisu);
			}

			return featSeznamSablon;
		} //VratPopisVariant

		#region Private metody UI

		private void lblNadpis_SizeChanged(object sender, EventArgs e)
		{
			AktualizovatZobrazeniNadpisu();
		} //lblNadpis_SizeChanged
		private void AktualizovatZobrazeniNadpisu()
		{
			if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
			// The text is measured with the default font so the choice does not depend on which
			// font is currently set.
			if (TextRenderer.MeasureText(lblNadpis.Text, m_vychoziFont).Width > lblNadpis.Width)
				lblNadpis.Font = m_fontMensi;
			else
				lblNadpis.Font = m_vychoziFont;
		} //AktualizovatZobrazeniNadpisu

		#endregion

		private void lblNadpis_TextChanged(object sender, EventArgs e)
		{
			AktualizovatZobrazeniNadpisu();
		} //lblNadpis_TextChanged

		private void btnNapoveda_Click(object sender, EventArgs e)
		{
			ZobrazitNahled();
		} //btnNapoveda_Click
	}//class
}//namespace
