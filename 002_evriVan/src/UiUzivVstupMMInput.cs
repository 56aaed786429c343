/*
 * Provides one row of a user-input form for a number bounded by a minimum and a maximum, with an
 * optional step and an optional unit system. NastavitVlastnosti stores the limits and step in the
 * default unit, converts them and the last value into the shown unit, pulls an out-of-range value
 * back to the default or the minimum, and shows a NumericUpDown when the step is positive or a
 * TextBox otherwise. Edits arrive through txbHodnota_Leave, nudHodnota_ValueChanged or
 * SimulovatZadaniUzivVstupu; they are clamped and snapped, stored in m_posledniNastavenaHodnota
 * and announced with ZmenaHodnotyParam, while unit switches go through ZmenaJednotky.
 * ZiskatHodnotuParametru converts the stored value back to the default unit for the calculation,
 * and UlozitAktualniUzivVstup writes it as a tab-separated line. While m_bStart is true, the
 * change handlers return at once, so values set by code are not treated as user edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace evriVan
{
	/// <summary>
	/// Uživatelský vstup, který je možné naladit do krokování a který je daný minimální a maximální hodnotou.
	/// </summary>
	public class uiUzivVstupMMInput : uiUzivVstup
	{

		#region Atributy a vlastnosti

		/// <summary>
		/// Limits in the default unit m_defaultHodnJedn; ZiskatHodnotuParametru checks the
		/// converted-back value against these two.
		/// </summary>
		private double m_min;			//minimální zadaná hodnota
		private double m_max;			//maximální zadaná hodnota
		/// <summary>
		/// A step above 0 selects the NumericUpDown and snapping to the grid; 0 or less allows free
		/// entry in the TextBox.
		/// </summary>
		private double m_krok;			//krok

		private Font m_vychoziFontTexty;	//výchozí font pro labely min a max, podle toho se zjišťuje délka labelu a přizpůsobuje mu se kontrolka 

		/// <summary>
		/// The same limits and step converted into the shown unit m_posledniNastavenaJedn and
		/// rounded; all clamping on screen uses these.
		/// </summary>
		private double m_minJedn;		//minimální zadaná hodnota v aktuální jednotce
		private double m_maxJedn;		//maximální zadaná hodnota v aktuální jednotce
		private double m_krokJedn;		//krok v aktuální jednotce
		/// <summary>
		/// Derived from the shown step in AktualizovatKrok and used both as
		/// NumericUpDown.DecimalPlaces and as the rounding precision in KorekceHodnotuNUD.
		/// </summary>
		private int m_pocetDesMist;		//počet desetinných míst, kterým se prezentuje hodnota z tohoto vstupu
		private bool m_bSkrytMeze;		//pokud je true - skryje se lblMin, lblMax
		private int m_zpusobZobrazeniJednotky;	//0 - žádné zobrazení, 1 - v labelech, 2 - lze vybírat + v labelech

		/// <summary>
		/// Set by the edit handlers and by SimulovatZadaniUzivVstupu. It decides whether an
		/// out-of-range value shows a warning, and it becomes the last field written by
		/// UlozitAktualniUzivVstup.
		/// </summary>
		private bool m_bZadanoUzivatelem;	//pokud je true, byla hodnota zadána uživatelem

		/// <summary>
		/// Title fonts; AktualizovatZobrazeniNadpisu switches lblNadpis between the designer font
		/// and a 6.25 pt copy of it.
		/// </summary>
		private Font m_vychoziFont;
		private Font m_fontMensi;
		/// <summary>
		/// When true, a unit change in the combo box also calls ZmenaHodnotyParam; otherwise only
		/// the limits and the value are converted.
		/// </summary>
		private bool m_bSpustitAktualizaciPriZmeneJednotky;

		/// <summary>
		/// -1 means no recommended width; set by NastavitSirkuHodnoty and used only when the limits
		/// are hidden.
		/// </summary>
		private int m_sirkaDoporucena = -1;

		#endregion
		
		#region Konstruktory

		public uiUzivVstupMMInput()
		{
			// The fonts are read after InitializeComponent so they hold the designer settings of
			// the labels.
			InitializeComponent();

			m_vychoziFontTexty = lblMax.Font;	//každý label má stejný font, tak stačí na jednom uložit
			m_vychoziFont = lblNadpis.Font;
			m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25F, m_vychoziFont.Style);
		}

		/// <summary>
		/// Vytvoří novy objekt, který je reprezentace v prostředí pro práci s uživatelskými kontrolkami.
		/// </summary>
		/// <param name="parametr"></param>
		/// <param name="strom"></param>
		public uiUzivVstupMMInput(Parametr parametr, Strom strom) : this()
		{
			// The parameterless constructor has already run, so the controls and fonts exist
			// before the owner lookup.
			m_parametr = parametr;
			m_strom = strom;

			CadSoubor cs = null, cs2 = null;
			string nazevRezimu = null, popisEntity = null;
			Priloha priloha = null;
			Entita entita = null;
			SchemataRegion schemataRegion = null;
			// m_uzel is passed by ref to be filled by the owner lookup; the other ref values stay
			// local. The Enter handlers later read the help mode through m_uzel.
			m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cs, ref cs2, ref nazevRezimu, ref popisEntity, ref priloha, ref entita, ref schemataRegion);
		}

		#endregion

		#region Metody

		/// <summary>
		/// Nastaví výchozí vlastnosti uživatelského vstupu.
		/// </summary>
		/// <param name="popis"></param>
		/// <param name="bViditelnost"></param>
		/// <param name="skupina"></param>
		/// <param name="nahled"></param>
		/// <param name="defaultHodnota"></param>
		/// <param name="defaultHodnJedn"></param>
		/// <param name="min"></param>
		/// <param name="max"></param>
		/// <param name="krok"></param>
		/// <param name="hodnotaNeplatnaPodminka"></param>
		/// <param name="jednotky"></param>
		/// <param name="dostupneJedn"></param>
		/// <param name="vychoziZobrazenaJedn"></param>
		/// <param name="posledniNastavenaHodnota"></param>
		/// <param name="posledniNastavenaJedn"></param>
		/// <param name="bSkrytMeze"></param>
		/// <param name="zpusobZobrazeniJednotky"></param>
		public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina, string nahled, double defaultHodnota, string defaultHodnJedn, double min, double max, double krok, object hodnotaNeplatnaPodminka, IJednotky jednotky, ArrayList dostupneJedn, string vychoziZobrazenaJedn, object posledniNastavenaHodnota, string posledniNastavenaJedn, bool bSkrytMeze, int zpusobZobrazeniJednotky, bool bSpustitAktualizaciPriZmeneJednotky)
		{
			// Visibility is read before NastavitZakladniVlastnosti overwrites it, so the check
			// below can tell whether this call changed it.
			bool bPrvotniViditelnost = this.bViditelnost;
			NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);
			m_bSpustitAktualizaciPriZmeneJednotky = bSpustitAktualizaciPriZmeneJednotky;

			// Shortcut: when every setting equals the stored one and no unit in dostupneJedn is
			// missing from m_dostupneJednotky, nothing is rebuilt. Only a unit that was added
			// counts as a change; a unit that was dropped does not.
			if (bPrvotniViditelnost == bViditelnost && m_popis == popis && m_defaultHodnota is double && (double)m_defaultHodnota == defaultHodnota && m_defaultHodnJedn == defaultHodnJedn && Global.ToDouble(m_hodnotaNeplatnaPodminka) == Global.ToDouble(hodnotaNeplatnaPodminka) && m_vychoziZobrazenaJedn == vychoziZobrazenaJedn && PosledniNastavenaHodnota == posledniNastavenaHodnota && PosledniNastavenaJednotka == posledniNastavenaJedn &&  m_min == min && m_max == max && m_krok == krok && m_zpusobZobrazeniJednotky == zpusobZobrazeniJednotky)
			{
				bool bNovaJednotka = false;
				foreach (string jedn in dostupneJedn)
				{
					if (!m_dostupneJednotky.Contains(jedn))
					{
						bNovaJednotka = true;
						break;
					}
				}
				if (!bNovaJednotka)
				{
					return;
				}
			}

			m_popis = popis;
			// Label texts and help controls are touched only when the user-input form is shown.
			if (m_strom.CadView.UzVstupyVizualizace)
			{
				lblNadpis.Text = popis;
				pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == evriVan.UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
				btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();
			}

			// Keeps cmbJedn and nudHodnota change handlers from acting while the values below are
			// set; the finally block clears it again.
			m_bStart = true;

			m_bOmezeniHodnoty = false;
			m_defaultHodnota = defaultHodnota;
			m_defaultHodnJedn = defaultHodnJedn;
			m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;
			m_jednotky = jednotky;
			m_dostupneJednotky = dostupneJedn;
			m_vychoziZobrazenaJedn = vychoziZobrazenaJedn;
			m_bSkrytMeze = bSkrytMeze;
			m_zpusobZobrazeniJednotky = zpusobZobrazeniJednotky;

			// Restores the last value and unit before the limits are converted, because that
			// conversion reads m_posledniNastavenaJedn and the unit shown in cmbJedn.
			NastavitPosledniHodnotu(posledniNastavenaHodnota, posledniNastavenaJedn, cmbJedn, lblJedn);

			// The prefix stays MIN unless the dictionary has a translation for the key in the
			// selected language, in which case the key is translated in place; MAX below works the
			// same way.
			m_popisMin = "MIN";
			if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad("cfg_mminputmin", m_strom.CadView.SlovnikVybranyJazyk))
			{
				m_popisMin = "cfg_mminputmin";
				m_strom.CadView.Slovnik.PrelozSlovo(ref m_popisMin, m_strom.CadView.SlovnikVybranyJazyk);
			}

			m_popisMax = "MAX";
			if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad("cfg_mminputmax", m_strom.CadView.SlovnikVybranyJazyk))
			{
				m_popisMax = "cfg_mminputmax";
				m_strom.CadView.Slovnik.PrelozSlovo(ref m_popisMax, m_strom.CadView.SlovnikVybranyJazyk);
			}

			if (m_strom.CadView.UzVstupyVizualizace)
			{
				string jedn = "";
				if (m_zpusobZobrazeniJednotky == 1 || m_zpusobZobrazeniJednotky == 2)
				{
					jedn = " " + VratJednotku(cmbJedn);
				}
				// First texts show the unconverted limits; when the input is visible and has units
				// they are replaced with the converted ones further down.
				lblMin.Text = m_popisMin + ": " + min + jedn;
				lblMax.Text = m_popisMax + ": " + max + jedn;
			}

			//řídí se podle původních jednotek, protože se vždycky nastavuje "internal" jednotka
			m_min = min;
			m_max = max;
			m_krok = krok;

			// The shown-unit values start equal to the internal ones and stay so for a hidden
			// input or one without a unit system.
			m_minJedn = m_min;
			m_maxJedn = m_max;
			m_krokJedn = m_krok;

			try
			{
				if (m_bViditelnost)
				{
					m_krokJedn = m_krok;
					m_minJedn = m_min;
					m_maxJedn = m_max;

					// Value in the shown unit, checked against the converted limits below.
					double hodnota = Global.ToDouble(m_posledniNastavenaHodnota);

					//pokud existuje definice jednotkového systému, převede se krok, meze a poslední zobrazená hodnota do aktuální jednotky
					if (m_jednotky != null)
					{
						// The step is rounded with Global.Zaokrouhleni, the limits with the unit
						// system's rounding in the mode set on CadView. VratHodnotu takes the
						// target unit first and the source unit second.
						m_krokJedn = Global.Zaokrouhleni(m_jednotky.VratHodnotu(m_posledniNastavenaJedn, m_defaultHodnJedn, m_krokJedn));

						m_minJedn = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_posledniNastavenaJedn, m_defaultHodnJedn, m_minJedn), m_posledniNastavenaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
						m_maxJedn = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_posledniNastavenaJedn, m_defaultHodnJedn, m_maxJedn), m_posledniNastavenaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);

						if (m_strom.CadView.UzVstupyVizualizace)
						{
							string jedn = "";
							if (m_zpusobZobrazeniJednotky == 1 || m_zpusobZobrazeniJednotky == 2)
							{
								jedn = " " + VratJednotku(cmbJedn);
							}
							lblMin.Text = m_popisMin + ": " + m_minJedn + jedn;
							lblMax.Text = m_popisMax + ": " + m_maxJedn + jedn;
						}

						AktualizovatZobrazeniPaneluJednotek();
					}

					// Out-of-range value: a warning appears only for a value the user entered,
					// when a translation exists and error messages are enabled. The value then
					// falls back to the converted default, or to the minimum if the default is
					// outside too. Example: limits 10..20, default 5, value 30 gives 10.
					if (hodnota < m_minJedn || hodnota > m_maxJedn)
					{
						if (m_strom.CadView.UzVstupyVizualizace && m_bZadanoUzivatelem)
						{
							string sMsg = "cfg_chyba_nacitani_meze";
							if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(sMsg, m_strom.CadView.SlovnikVybranyJazyk))
							{
								m_strom.CadView.Slovnik.PrelozSlovo(ref sMsg, m_strom.CadView.SlovnikVybranyJazyk);
								sMsg = String.Format(sMsg, lblNadpis.Text, hodnota, m_minJedn, m_maxJedn);
								if (m_strom.CadView.UzivatelskeVstupyZobrazitChyboveMsg)
								{
									MessageBox.Show(null, sMsg, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}

						// The value is now chosen by the code, so it no longer counts as the
						// user's.
						m_bZadanoUzivatelem = false;

						double r = Global.ToDouble(m_defaultHodnota);

						if (m_jednotky != null)
						{
							r = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_posledniNastavenaJedn, m_defaultHodnJedn, r), m_posledniNastavenaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
						}

						if (r < m_minJedn || r > m_maxJedn)
						{
							hodnota = m_minJedn;
						}
						else
						{
							hodnota = r;
						}

						m_posledniNastavenaHodnota = hodnota;
					}

					//pokud existuje krok, na rozmezí krokovat po kroku o N desetiných místech
					AktualizovatKrok(m_krokJedn);

					// Snaps the value onto the step grid and into the limits; it is read back
					// because KorekceHodnotuNUD replaces the stored value with a decimal.
					KorekceHodnotuNUD();
					hodnota = Global.ToDouble(m_posledniNastavenaHodnota);

					//pokud se aplikace nespustila v režimu Vizualizace, při přepínání jednotek se stále převádí hodnoty, ale neprovádí nic s uživatelskými vstupy
					if (m_strom.CadView.UzVstupyVizualizace)
					{
						AktualizovatZobrazeniPaneluJednotek();

						//pokud je skrýt meze, roztáhnout na plnou šířku nadpis + hodnotu
						if (m_bSkrytMeze)
						{
							// Hidden limits: both input controls span the panel width minus a 4 px
							// margin on each side.
							pnlMin.Visible = pnlMax.Visible = false;
							txbHodnota.Location = new Point(4, 4);
							txbHodnota.Width = pnlHodnoty.Width - 4 - 4;
							nudHodnota.Location = new Point(4, 4);
							nudHodnota.Width = pnlHodnoty.Width - 4 - 4;
						}
						else
						{
							pnlMin.Visible = pnlMax.Visible = true;
							// Visible limits: the resize handler does the 40 / rest / 40 split.
							pnlHodnoty_Resize(null, null);
						}

						//pokud krok není 0, nastavuje se NumericUpDown, který má stejné vlastnosti jako textbox
						if (m_krok > 0)
						{
							txbHodnota.Visible = false;
							nudHodnota.Visible = true;

							//rozšíření rozsahu, aby nastavení nových mezí a hodnoty nenarazilo na původní meze
							nudHodnota.Minimum = decimal.MinValue;
							nudHodnota.Maximum = decimal.MaxValue;

							// DecimalPlaces and Increment are set before the new limits and the
							// value, so Value is shown with the step's precision. Value must
							// already lie within m_minJedn..m_maxJedn, which the correction above
							// ensures.
							nudHodnota.DecimalPlaces = m_pocetDesMist;
							nudHodnota.Increment = (decimal)m_krokJedn;
							nudHodnota.Minimum = (decimal)m_minJedn;
							nudHodnota.Maximum = (decimal)m_maxJedn;
							nudHodnota.Value = (decimal)hodnota;

							AktualizovatToolTipNUD();
						}
						else
						{
							txbHodnota.Visible = true;
							nudHodnota.Visible = false;

							// Free entry shows the value with the default double formatting of the
							// current culture.
							txbHodnota.Text = "" + hodnota;
						}

						string jednPopisu = "";
						if (m_zpusobZobrazeniJednotky == 1 || m_zpusobZobrazeniJednotky == 2)
						{
							jednPopisu = " " + VratJednotku(cmbJedn);
						}
						lblMin.Text = m_popisMin + ": " + m_minJedn + jednPopisu;
						lblMax.Text = m_popisMax + ": " + m_maxJedn + jednPopisu;
					}
				}
			}
			finally
			{
				m_bStart = false;
			}

			// Runs after every full rebuild so the row's MinimumSize follows the chosen input
			// control and label visibility.
			AktualizovatMinimalniSirkuCeleKontrolky();
		}

		/// <summary>
		/// Mode 1 hides both unit controls, and the unit then appears only in the limit labels.
		/// Modes 0 and 2 show the combo box when there is a unit system and the label when there is
		/// none. One particular storage firm ID with exactly one available unit shows that unit as
		/// plain label text.
		/// </summary>
		private void AktualizovatZobrazeniPaneluJednotek()
		{
			if (m_zpusobZobrazeniJednotky == 1)
			{
				lblJedn.Visible = cmbJedn.Visible = false;
				return;
			}

			//pro danou firmu a jen 1 jednotku se combobox nezobrazuje, jen label
			if (evriVanView.IDFirmaUkladani == "Lorberia" && m_jednotky != null && m_dostupneJednotky.Count == 1)
			{
				cmbJedn.Visible = false;
				lblJedn.Visible = true;
				lblJedn.Text = "" + m_dostupneJednotky[0];
				return;
			}

			cmbJedn.Visible = m_jednotky != null;
			lblJedn.Visible = m_jednotky == null;
		}

		/// <summary>
		/// Pokud je krok zadaný, nastavuje se podle něj počet desetinných míst.
		/// Hodnota uživatelského vstupu je zobrazována v tolika desetinných místech, v kolika je zadaný krok (bez koncových nul).
		/// </summary>
		/// <param name="pozKrok"></param>
		private void AktualizovatKrok(double pozKrok)
		{
			// Counts decimals from the step's text after turning a comma into a dot, so cultures
			// with a decimal comma work too; trailing zeros are removed. Example: 0.250 gives
			// "25", so 2 places; 5 gives 0. With an internal step of 0 the previous count stays.
			if (m_krok > 0)
			{
				//správné zobrazení desetinných míst
				string _pretyp = pozKrok.ToString().Replace(",", ".");
				if (_pretyp.Contains("."))
				{
					_pretyp = _pretyp.Split('.')[1];
					while (_pretyp.EndsWith("0"))
					{
						_pretyp = _pretyp.Substring(0, _pretyp.Length - 1);
					}

					m_pocetDesMist = _pretyp.Length;
				}
				else
				{
					m_pocetDesMist = 0;
				}
			}
		}

		/// <summary>
		/// Nastaví styly, tj. velikostí a barvy jednotlivých záložek.
		/// </summary>
		/// <param name="barvaPozadi"></param>
		public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
		{
			// Applies the shared column widths, then lays out the value panel again and updates
			// the row's minimum width.
			base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

			pnlJednotky.Width = sirkaSlJedn;
			lblNadpis.Width = sirkaSlLabel;
			pnlHodnoty_Resize(null, null);

			AktualizovatMinimalniSirkuCeleKontrolky();
		}

		/// <summary>
		/// Converts the internal minimum into the given unit with the rounding mode from CadView.
		/// It needs m_jednotky to be set.
		/// </summary>
		private double MinimumVJednotkach(string jedn)
		{
			return m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(jedn, m_defaultHodnJedn, m_min), jedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
		}

		/// <summary>
		/// Counterpart of MinimumVJednotkach for the maximum.
		/// </summary>
		private double MaximumVJednotkach(string jedn)
		{
			return m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(jedn, m_defaultHodnJedn, m_max), jedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
		}

		private void cmbJedn_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selections made by code during setup are ignored here, so they do not convert values
			// a second time.
			if (m_bStart)
			{
				return;
			}

			// ZmenaJednotky converts the limits, step and value from the old shown unit and then
			// records novaJedn.
			string novaJedn = VratJednotku(cmbJedn);

			//převede hodnoty minimální a maximání z původní jednotky do jednotky nové
			ZmenaJednotky(novaJedn);

			string jednPopisu = "";
			if (m_zpusobZobrazeniJednotky == 1 || m_zpusobZobrazeniJednotky == 2)
			{
				jednPopisu = " " + VratJednotku(cmbJedn);
			}
			lblMin.Text = m_popisMin + ": " + m_minJedn + jednPopisu;
			lblMax.Text = m_popisMax + ": " + m_maxJedn + jednPopisu;

			//změna kroku v jednotkách
			if (m_krok > 0)
			{
				// Stops nudHodnota_ValueChanged from snapping and pushing the value while the
				// control's range is rebuilt.
				m_bStart = true;

				//rozšíření rozsahu, aby nastavení nových mezí a hodnoty nenarazilo na původní meze
				nudHodnota.Minimum = decimal.MinValue;
				nudHodnota.Maximum = decimal.MaxValue;

				nudHodnota.DecimalPlaces = m_pocetDesMist;
				nudHodnota.Increment = System.Convert.ToDecimal(m_krokJedn);
				nudHodnota.Minimum = System.Convert.ToDecimal(m_minJedn);
				nudHodnota.Maximum = System.Convert.ToDecimal(m_maxJedn);
				// If the stored value cannot be set as a decimal inside the new range, the control
				// falls back to its minimum.
				try
				{
					nudHodnota.Value = System.Convert.ToDecimal(m_posledniNastavenaHodnota);
				}
				catch
				{
					nudHodnota.Value = nudHodnota.Minimum;
				}

				AktualizovatToolTipNUD();	//nemůže být jen v .Enter a .LostFocus, protože když mezi tím text utne a je přerušovaný (začíná třeba „3,0 456876376125476587“), tak se to nastaví jen pokud dojde ke ztrátě fokusu, jinak je na kontrolce ikona chyby nebo okamžitě hláška

				m_bStart = false;
			}
			else
			{
				// Without a step, the converted value is written straight into the text box.
				txbHodnota.Text = "" + m_posledniNastavenaHodnota;
			}

			AktualizovatMinimalniSirkuCeleKontrolky();

			// Optionally triggers a recalculation of the parameters after the switch.
			if (m_bSpustitAktualizaciPriZmeneJednotky)
			{
				ZmenaHodnotyParam();
			}
		}

		/// <summary>
		/// Limits are always converted from the internal values, so repeated switching does not
		/// pile up rounding. The value, however, is converted from the previous shown unit, so
		/// m_posledniNastavenaJedn must keep the old unit until the last line.
		/// </summary>
		private void ZmenaJednotky(string novaJedn)
		{
			m_minJedn = MinimumVJednotkach(novaJedn);
			m_maxJedn = MaximumVJednotkach(novaJedn);

			//beru hodnotu ze vstupu a převádím z předešlé jednotky do nové
			if (m_krok > 0)
			{
				m_bStart = true;

				// With a step the value is stored as a decimal, the type the NumericUpDown holds;
				// without a step it stays a double.
				m_posledniNastavenaHodnota = (decimal)m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(novaJedn, m_posledniNastavenaJedn, Global.ToDouble(m_posledniNastavenaHodnota)), novaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
				//krokJedn se mění oproti krok a to v případech, kdy se např z kg přepíná na mg
				m_krokJedn = Global.Zaokrouhleni(m_jednotky.VratHodnotu(novaJedn, m_defaultHodnJedn, m_krok));
				// Clamps the converted value into the converted limits.
				if (Global.ToDouble(m_posledniNastavenaHodnota) < m_minJedn)
				{
					m_posledniNastavenaHodnota = m_minJedn;
				}
				if (Global.ToDouble(m_posledniNastavenaHodnota) > m_maxJedn)
				{
					m_posledniNastavenaHodnota = m_maxJedn;
				}

				// The decimal count follows the converted step, e.g. a step that becomes 0.001
				// gives 3 places.
				AktualizovatKrok(m_krokJedn);
			}
			else
			{
				m_posledniNastavenaHodnota = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(novaJedn, m_posledniNastavenaJedn, Global.ToDouble(m_posledniNastavenaHodnota)), novaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
			}
			// Recorded last, because the conversions above read the old unit.
			m_posledniNastavenaJedn = novaJedn;
		}

		/// <summary>
		/// Metoda vratí hodnotu parametru odpovídající hodnotě uživatelského vstupu s ohledem na aktuální jednotku.
		/// </summary>
		/// <returns></returns>
		public override object ZiskatHodnotuParametru()
		{
			// Three cases. A hidden input returns the value for an invalid condition, or the
			// default when that is null. Without a shown form, the stored value is converted to
			// the default unit without a limit check. With a form, the value is converted and
			// replaced by the default when outside m_min..m_max. The result is a double in the
			// default unit.
			double hodnotaDouble = 0;

			if (!m_bViditelnost)
			{
				if (m_hodnotaNeplatnaPodminka == null)
				{
					hodnotaDouble = Global.ToDouble(m_defaultHodnota);
				}
				else
				{
					hodnotaDouble = Global.ToDouble(m_hodnotaNeplatnaPodminka);
				}
			}
			else if (!m_strom.CadView.UzVstupyVizualizace)
			{
				if (m_jednotky != null)
				{
					hodnotaDouble = m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, Global.ToDouble(m_posledniNastavenaHodnota));
				}
				else
				{
					hodnotaDouble = Global.ToDouble(m_posledniNastavenaHodnota);
				}
			}
			else
			{
				hodnotaDouble = Global.ToDouble(m_posledniNastavenaHodnota);

				//převede se na internal, se kterým se pracuje v parametrech
				if (m_jednotky != null)
				{
					// Converts from the shown unit to the default one, so the check below compares
					// like with like against the internal limits.
					hodnotaDouble = m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, Global.ToDouble(hodnotaDouble));
				}

				//pokud zadaná hodnota neodpovídá mezím, používá se výchozí u vstupu
				if (hodnotaDouble < m_min || hodnotaDouble > m_max)
				{
					hodnotaDouble = Global.ToDouble(m_defaultHodnota);
				}
			}

			return hodnotaDouble;
		}

		/// <summary>
		/// Metoda vratí hodnotu odpovídající aktuální hodnotě uživatelského vstupuu s ohledem na aktuální jednotku.
		/// </summary>
		/// <returns></returns>
		public override object ZiskatAktualniHodnotuProUlozeni()
		{
			// A visible input reads its control directly and gives the shown-unit value: a decimal
			// from the NumericUpDown, or the text parsed as a double. A hidden input gives the
			// stored value.
			if (!m_bViditelnost)
			{
				return m_posledniNastavenaHodnota;
			}
			else
			{
				if (m_krok > 0)
				{
					return nudHodnota.Value;
				}
				else
				{
					return Global.ToDouble(txbHodnota.Text);
				}
			}
		}

		/// <summary>
		/// Applies a value and unit as if the user typed them. It returns false and logs a Chyba
		/// when the unit is not available or the value lies outside the limits.
		/// </summary>
		public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
		{
			m_bZadanoUzivatelem = bZadanoUzivatelem;

			// A hidden input stores the raw string and unit without any check.
			if (!m_bViditelnost)
			{
				m_posledniNastavenaHodnota = hodnota;
				m_posledniNastavenaJedn = jedn;
				return true;
			}

			if (!m_strom.CadView.UzVstupyVizualizace)
			{
				bool bZmenaHodnotyNeboJednotky = false;

				if (m_posledniNastavenaHodnota + "" != hodnota)
				{
					if (Global.ToDouble(hodnota) != 0 || hodnota == "0")
					{
						m_posledniNastavenaHodnota = hodnota;
					}
					bZmenaHodnotyNeboJednotky = true;
				}

				if (m_posledniNastavenaJedn != jedn)
				{
					// When the value changed too, the unit is set first so ZmenaJednotky converts
					// the new value from the new unit to itself. When only the unit changed, the
					// stored value is converted from the old unit.
					if (bZmenaHodnotyNeboJednotky)
						m_posledniNastavenaJedn = jedn;
					ZmenaJednotky(jedn);
					bZmenaHodnotyNeboJednotky = true;
				}

				if (bZmenaHodnotyNeboJednotky)
				{
					ZmenaHodnotyParam();
				}

				return true;
			}

			// From here the form is shown, and the limits are checked in the requested unit.
			double hodnotaD = Global.ToDouble(hodnota);

			if (m_jednotky != null)
			{
				if (m_dostupneJednotky.Contains(jedn))
				{
					VybratJednotku(cmbJedn, jedn);
				}
				else
				{
					// The translated message is used when the dictionary has it, otherwise a
					// built-in Czech text; either is logged as an error for eRezim2.
					string sMsg = "cfg_chyba_nacitani_jedn";
					if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(sMsg, m_strom.CadView.SlovnikVybranyJazyk))
					{
						m_strom.CadView.Slovnik.PrelozSlovo(ref sMsg, m_strom.CadView.SlovnikVybranyJazyk);
						sMsg = String.Format(sMsg, lblNadpis.Text, jedn);
					}
					else
					{
						sMsg = String.Format("Uživatelský vstup '{0}' - nepodařilo se najít a vybrat jednotku: {1}", lblNadpis.Text, jedn);
					}
					chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, sMsg, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
					return false;
				}

				// Limits are converted into the requested unit itself, independent of what cmbJedn
				// showed before.
				if (hodnotaD < MinimumVJednotkach(jedn) || hodnotaD > MaximumVJednotkach(jedn))
				{
					string sMsg = "cfg_chyba_nacitani_meze";
					if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(sMsg, m_strom.CadView.SlovnikVybranyJazyk))
					{
						m_strom.CadView.Slovnik.PrelozSlovo(ref sMsg, m_strom.CadView.SlovnikVybranyJazyk);
						sMsg = String.Format(sMsg, lblNadpis.Text, hodnotaD, MinimumVJednotkach(jedn), MaximumVJednotkach(jedn));
					}
					else
					{
						sMsg = String.Format("Uživatelský vstup '{0}' - hodnota {1} se nenachází v mezích {2} a {3}.", lblNadpis.Text, hodnotaD, MinimumVJednotkach(jedn), MaximumVJednotkach(jedn));
					}
					chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, sMsg, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
					return false;
				}
			}
			else	//bez jednotek
			{
				// Without units the value is compared with the internal limits directly.
				if (hodnotaD < m_min || hodnotaD > m_max)
				{
					string sMsg = "cfg_chyba_nacitani_meze";
					if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(sMsg, m_strom.CadView.SlovnikVybranyJazyk))
					{
						m_strom.CadView.Slovnik.PrelozSlovo(ref sMsg, m_strom.CadView.SlovnikVybranyJazyk);
						sMsg = String.Format(sMsg, lblNadpis.Text, hodnotaD, m_min, m_max);
					}
					else
					{
						sMsg = String.Format("Uživatelský vstup '{0}' - hodnota {1} se nenachází v mezích {2} a {3}.", lblNadpis.Text, hodnotaD, m_min, m_max);
					}
					chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, sMsg, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
					return false;
				}
			}

			if (m_krok > 0)
			{
				// Setting Value raises ValueChanged when it differs, and that handler snaps the
				// value to the grid and pushes it.
				nudHodnota.Value = Global.ToDecimal(hodnotaD);
				AktualizovatToolTipNUD();	//nemůže být jen v .Enter a .LostFocus, protože když mezi tím text utne a je přerušovaný (začíná třeba „3,0 456876376125476587“), tak se to nastaví jen pokud dojde ke ztrátě fokusu, jinak je na kontrolce ikona chyby nebo okamžitě hláška
			}
			else
			{
				// Setting Text does not fire Leave, so the Leave handler is called here to clamp,
				// store and push the value, except during setup.
				txbHodnota.Text = "" + hodnotaD;

				if (!m_bStart)
				{
					txbHodnota_Leave(txbHodnota, null);
				}
			}

			return true;
		}

		/// <summary>
		/// Text at the moment of focus; Leave skips unchanged text and restores it after invalid
		/// input.
		/// </summary>
		private string m_txbPredchoziHodnota = "";

		private void txbHodnota_Enter(object sender, EventArgs e)
		{
			m_txbPredchoziHodnota = txbHodnota.Text;

			if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == evriVan.UzivatelskeVstupyZpusobNapovedy.eObrazek)
			{
				ZobrazitNahled();
			}
		}

		private void txbHodnota_Leave(object sender, EventArgs e)
		{
			// Marked as user-entered even when the text turns out unchanged.
			m_bZadanoUzivatelem = true;

			if (txbHodnota.Text == m_txbPredchoziHodnota)
			{
				return;
			}

			double hodnota = Global.ToDouble(txbHodnota.Text);

			// Accepts a non-zero parse or a literal "0"; anything else goes back to the text at
			// entry. Out-of-range input is clamped to the nearest limit in the selected unit, e.g.
			// limits 1..10 and input 12 gives 10.
			if (hodnota != 0 || txbHodnota.Text.Trim() == "0")
			{
				//omezení na rozmezí min a max
				if (m_jednotky != null)
				{
					if (hodnota < MinimumVJednotkach("" + this.cmbJedn.SelectedItem))
					{
						hodnota = MinimumVJednotkach("" + this.cmbJedn.SelectedItem);
					}
					else if (hodnota > MaximumVJednotkach("" + this.cmbJedn.SelectedItem))
					{
						hodnota = MaximumVJednotkach("" + this.cmbJedn.SelectedItem);
					}
				}
				else
				{
					if (hodnota < m_min)
					{
						hodnota = m_min;
					}
					else if (hodnota > m_max)
					{
						hodnota = m_max;
					}
				}
			}
			else
			{
				txbHodnota.Text = m_txbPredchoziHodnota ?? "";
				return;
			}

			// Text, stored value and previous text all take the clamped number, so a later Leave
			// without edits does nothing.
			txbHodnota.Text = "" + hodnota;

			m_posledniNastavenaHodnota = hodnota;
			m_txbPredchoziHodnota = "" + hodnota;

			ZmenaHodnotyParam();
		}

		private void txbHodnota_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter commits the text as leaving the box would.
			if (e.KeyCode == Keys.Enter)
			{
				txbHodnota_Leave(sender, e);
			}
		}

		private void nudHodnota_ValueChanged(object sender, EventArgs e)
		{
			if (m_bStart)
			{
				return;
			}

			// Value changes by code return above; here the change is the user's.
			m_bZadanoUzivatelem = true;

			m_posledniNastavenaHodnota = nudHodnota.Value;

			KorekceHodnotuNUD();

			// Writing the corrected value back raises ValueChanged again only when snapping
			// changed it.
			nudHodnota.Value = Global.ToDecimal(m_posledniNastavenaHodnota);
			AktualizovatToolTipNUD();	//nemůže být jen v .Enter a .LostFocus, protože když mezi tím text utne a je přerušovaný (začíná třeba „3,0 456876376125476587“), tak se to nastaví jen pokud dojde ke ztrátě fokusu, jinak je na kontrolce ikona chyby nebo okamžitě hláška
			ZmenaHodnotyParam();

			// Only has an effect when the limits are hidden.
			AktualizovatSirkuTxbHodnoty();
		}

		/// <summary>
		/// Applies only to a visible input with a non-zero shown step. The value is rounded to
		/// m_pocetDesMist places. If it is off the grid, which starts at zero and not at the
		/// minimum, it is floored to a step multiple after adding half of the last shown digit.
		/// Finally it is clamped to m_minJedn..m_maxJedn. Example: step 0.5 with 2 places and value
		/// 1.3 gives 1.305 / 0.5 = 2.61, floored to 2, so 1.00.
		/// </summary>
		private void KorekceHodnotuNUD()
		{
			if (!bViditelnost)
			{
				return;
			}

			//zarovnání hodnoty na násobek kroku a do mezí
			if (m_krokJedn != 0)
			{
				decimal a = Math.Round(Global.ToDecimal(m_posledniNastavenaHodnota), m_pocetDesMist);
				if (a % System.Convert.ToDecimal(m_krokJedn) != 0)
				{
					try
					{
						// Counted with the unrounded step of the shown unit and half of the last shown digit, so a value
						// shown on the grid stays on it: 100 l/s is 36 steps of 10 m3/h, not 35 of 2.77778 l/s.
						decimal krok = System.Convert.ToDecimal(m_jednotky == null ? m_krokJedn : m_jednotky.VratHodnotu(m_posledniNastavenaJedn, m_defaultHodnJedn, m_krok));
						a = Math.Round(Math.Floor((a + 0.5m / (decimal)Math.Pow(10, m_pocetDesMist)) / krok) * krok, m_pocetDesMist);
					}
					catch
					{
						// If the conversion or division throws, the value falls back to the
						// minimum.
						a = System.Convert.ToDecimal(m_minJedn);
					}
				}
				m_posledniNastavenaHodnota = a;
				if (Global.ToDouble(m_posledniNastavenaHodnota) < m_minJedn)
				{
					m_posledniNastavenaHodnota = Global.ToDecimal(m_minJedn);
				}
				if (Global.ToDouble(m_posledniNastavenaHodnota) > m_maxJedn)
				{
					m_posledniNastavenaHodnota = Global.ToDecimal(m_maxJedn);
				}
			}
		}

		private void nudHodnota_Enter(object sender, EventArgs e)
		{
			// In picture-help mode, focusing the input shows its preview.
			if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == evriVan.UzivatelskeVstupyZpusobNapovedy.eObrazek)
			{
				ZobrazitNahled();
			}
		}

		/// <summary>
		/// Type key returned for this kind of input.
		/// </summary>
		public override string Typ
		{
			get
			{
				return "MMINPUT";
			}
		}

		public override bool Editovaci
		{
			get
			{
				return true;
			}
		}

		private void nudHodnota_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter runs the value-change handler directly, even when Value did not change.
			if (e.KeyCode == Keys.Enter)
			{
				nudHodnota_ValueChanged(sender, e);
			}
		}

		private void control_Click(object sender, EventArgs e)
		{
			lblNadpis.Select();
		}

		/// <summary>
		/// Pixel width of the title text in the label's current font.
		/// </summary>
		public override int VratSirkuPopisku()
		{
			return TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Width;
		}

		/// <summary>
		/// With limits shown, the min and max panels take 40% of the width each, and the input
		/// takes the rest minus 2 px, centred vertically with its top never below 0. Example: width
		/// 200 gives 80 + 80 and a 38 px input at x 81.
		/// </summary>
		private void pnlHodnoty_Resize(object sender, EventArgs e)
		{
			if (!m_bSkrytMeze)
			{
				pnlMin.Width = pnlMax.Width = (int)(pnlHodnoty.Width * 0.4);
				txbHodnota.Width = nudHodnota.Width = pnlHodnoty.Width - pnlMax.Width - pnlMin.Width - 2;

				int vyskaTxbControl = (this.Height - txbHodnota.Height) / 2;
				if (vyskaTxbControl < 0)
				{
					vyskaTxbControl = 0;
				}
				txbHodnota.Location = new Point(pnlMin.Width + 1, vyskaTxbControl);

				vyskaTxbControl = (this.Height - nudHodnota.Height) / 2;
				if (vyskaTxbControl < 0)
				{
					vyskaTxbControl = 0;
				}
				nudHodnota.Location = new Point(pnlMin.Width + 1, vyskaTxbControl);
			}
			else
			{
				txbHodnota.Location = new Point(4, 4);
				nudHodnota.Location = new Point(4, 4);
				AktualizovatSirkuTxbHodnoty();
			}
		}

		/// <summary>
		/// Applies only with hidden limits. It sizes the visible input and the value panel's
		/// MinimumSize from the measured text width and the recommended width, then refreshes the
		/// row's minimum width.
		/// </summary>
		private void AktualizovatSirkuTxbHodnoty()
		{
			if (!m_bSkrytMeze)
			{
				return;
			}

			Control txb = txbHodnota;
			if (m_krok > 0)
			{
				txb = nudHodnota;
			}

			int sirkaTextu = TextRenderer.MeasureText(txb.Text, txb.Font).Width;

			int vyska = pnlHodnoty.Height;

			//pokud je určená doporučená šířka, roztáhne se podle ní
			if (m_sirkaDoporucena > 0)
			{
				int doporucDelkaSum = m_sirkaDoporucena;
				// When the unit column shows nothing, its width is added to the recommended width.
				if (JednotkySkryty())
				{
					doporucDelkaSum += pnlJednotky.Width;
				}

				//pokud se text nevejde do doporučené šířky
				if (sirkaTextu > doporucDelkaSum)
				{
					pnlHodnoty.MinimumSize = new Size(40, vyska);
					//nastavit dle textu
					txb.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					txb.Width = pnlHodnoty.Width - (txb.Location.X * 2);
					txb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
					if (sirkaTextu < txb.Width)
					{
						pnlHodnoty.MinimumSize = new Size(sirkaTextu + (txb.Location.X * 2), 0);
					}
					else
					{
						pnlHodnoty.MinimumSize = new Size(txb.Width + (txb.Location.X * 2), vyska);
					}
				}
				else
				{
					// The text fits: the panel's minimum is the recommended width plus both
					// margins, and the input keeps a fixed width anchored left.
					pnlHodnoty.MinimumSize = new Size(doporucDelkaSum + (txb.Location.X * 2), vyska);
					txb.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					txb.Width = doporucDelkaSum;
				}
			}
			else
			{
				// No recommended width: the input stretches over the panel, and the minimum fits
				// the text or the input, whichever is narrower.
				pnlHodnoty.MinimumSize = new Size(40, vyska);
				txb.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				txb.Width = pnlHodnoty.Width - (txb.Location.X * 2);
				txb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				if (sirkaTextu < txb.Width)
				{
					pnlHodnoty.MinimumSize = new Size(sirkaTextu + (txb.Location.X * 2), vyska);
				}
				else
				{
					pnlHodnoty.MinimumSize = new Size(txb.Width + (txb.Location.X * 2), vyska);
				}
			}

			AktualizovatMinimalniSirkuCeleKontrolky();
		}

		private void txbHodnota_TextChanged(object sender, EventArgs e)
		{
			AktualizovatSirkuTxbHodnoty();
		}

		/// <summary>
		/// True only without a unit system and with an empty unit label.
		/// </summary>
		private bool JednotkySkryty()
		{
			return (m_jednotky == null && lblJedn.Text == "");
		}

		/// <summary>
		/// Row minimum width is the value panel's X + 10 + the width of the visible input, plus 150
		/// px for both limit labels when shown. The height is kept, and ZmenaMinimalniVelikosti
		/// runs only when the size changes. Example: panel at 323, input 100 wide, limits shown
		/// gives 583.
		/// </summary>
		private void AktualizovatMinimalniSirkuCeleKontrolky()
		{
			if (!m_strom.CadView.UzVstupyVizualizace)
			{
				return;
			}

			int sirkaNapovedy = 0;
			if (NahledProTlacitkoNapovedyExistuje())
			{
				sirkaNapovedy += pnlNapoveda.Width;
			}

			int sirkaHodnot = 10;
			if (txbHodnota.Visible)
			{
				sirkaHodnot += txbHodnota.Width;
			}
			else
			{
				sirkaHodnot += nudHodnota.Width;
			}
			if (!m_bSkrytMeze)
			{
				sirkaHodnot += 70;	//minimální popisky
				sirkaHodnot += 80;	//maximální popisky
			}

			Size sirkaMin = new Size(pnlHodnoty.Location.X + sirkaHodnot, this.MinimumSize.Height);

			if (sirkaMin != this.MinimumSize)
			{
				this.MinimumSize = sirkaMin;
				ZmenaMinimalniVelikosti();
			}
		}

		private void nudHodnota_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Both ',' and '.' become the current culture's decimal separator, so either key types
			// a decimal point.
			if (e.KeyChar == ',' || e.KeyChar == '.')
			{
				e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
			}
		}

		/// <summary>
		/// Shared by both limit labels. If either text is wider than its label in the default font,
		/// the label being painted uses 7 pt bold, so the two shrink together. The background is
		/// filled first and the text is centred.
		/// </summary>
		private void lbl_Paint(object sender, PaintEventArgs e)
		{
			Label lbl = (Label)sender;

			//změřit si, jestli se text vejde na šířku labelu, pokud ne, snížit font
			SizeF velikostMin = e.Graphics.MeasureString(lblMin.Text, m_vychoziFontTexty);
			SizeF velikostMax = e.Graphics.MeasureString(lblMax.Text, m_vychoziFontTexty);

			e.Graphics.FillRectangle(new SolidBrush(lbl.BackColor), e.ClipRectangle);

			StringFormat drawFormat = (StringFormat)StringFormat.GenericDefault.Clone();
			drawFormat.Alignment = StringAlignment.Center;
			drawFormat.LineAlignment = StringAlignment.Center;
			drawFormat.Trimming = StringTrimming.Word;

			if (velikostMin.Width > lblMin.Width || velikostMax.Width > lblMax.Width)
			{
				e.Graphics.DrawString(lbl.Text, new Font(m_vychoziFontTexty.FontFamily, 7F, FontStyle.Bold), new SolidBrush(Color.Black), new Rectangle(0, 0, lbl.Width, lbl.Height), drawFormat);
			}
			else
			{
				e.Graphics.DrawString(lbl.Text, this.m_vychoziFontTexty, new SolidBrush(Color.Black), new Rectangle(0, 0, lbl.Width, lbl.Height), drawFormat);
			}
		}

		/// <summary>
		/// Stores the width and re-sizes the input; this only has an effect when the limits are
		/// hidden.
		/// </summary>
		public override void NastavitSirkuHodnoty(int sirka)
		{
			m_sirkaDoporucena = sirka;
			AktualizovatSirkuTxbHodnoty();
		}

		/// <summary>
		/// Výchozí minimální hodnota v aktuální jednotce.
		/// </summary>
		public double MinJedn
		{
			get { return m_minJedn; }
		}

		/// <summary>
		/// Výchozí maximální hodnota v aktuální jednotce.
		/// </summary>
		public double MaxJedn
		{
			get { return m_maxJedn; }
		}

		/// <summary>
		/// Translated in NastavitVlastnosti; MIN until a translation replaces it.
		/// </summary>
		string m_popisMin = "";
		public string PopisMin
		{
			get { return m_popisMin; }
		}
		
		string m_popisMax = "";
		public string PopisMax
		{
			get { return m_popisMax; }
		}

		public double Krok
		{
			get
			{
				return m_krok;
			}
		}

		public double KrokJedn
		{
			get
			{
				return m_krokJedn;
			}
		}

		public int PocetDesMist
		{
			get
			{
				return m_pocetDesMist;
			}
		}

		public bool bSkrytMeze
		{
			get
			{
				return m_bSkrytMeze;
			}
		}

		public bool bZadanoUzivatelem
		{
			get
			{
				return m_bZadanoUzivatelem;
			}
		}

		/// <summary>
		/// A visible input on a shown form takes its value and unit from the controls; otherwise
		/// the stored ones are written. The value is joined with default formatting.
		/// </summary>
		public override string UlozitAktualniUzivVstup()
		{
			object hodnota = m_posledniNastavenaHodnota;
			string jedn = m_posledniNastavenaJedn;
			//Při inicializaci kontrolky m_posledniNastavenaHodnota zůstane s defaultní hodnotou, proto se hodnota nemusí hledat v komponentech.
			if (m_bViditelnost && m_strom.CadView.UzVstupyVizualizace)
			{
				hodnota = ZiskatAktualniHodnotuProUlozeni();
				jedn = ZiskatAktualniJednProUlozeni();
			}
			// Five tab-separated fields in this order: tree name, parameter name, value, unit, and
			// user-entered flag "1" or "0".
			return m_strom.NazevStromu(false) + "\t" + m_parametr.Nazev + "\t" + hodnota + "\t" + jedn + "\t" + (m_bZadanoUzivatelem ? "1" : "0");
		}

		/// <summary>
		/// Builds a format with one zero per decimal place, e.g. 2 places gives "0.00". It shows
		/// the full value as a tooltip when the formatted text is wider than the control minus 14
		/// px; otherwise it removes every tooltip of ttInfo.
		/// </summary>
		private void AktualizovatToolTipNUD()	//nemůže být jen v .Enter a .LostFocus, protože když mezi tím text utne a je přerušovaný (začíná třeba „3,0 456876376125476587“), tak se to nastaví jen pokud dojde ke ztrátě fokusu, jinak je na kontrolce ikona chyby nebo okamžitě hláška
		{
			string formatSirka = "0";
			if (nudHodnota.DecimalPlaces > 0)
			{
				formatSirka = "0.";
				for (int i = 0; i < nudHodnota.DecimalPlaces; i++)
				{
					formatSirka += "0";
				}
			}
			if (TextRenderer.MeasureText(nudHodnota.Value.ToString(formatSirka), nudHodnota.Font).Width > nudHodnota.Width - 14)
			{
				ttInfo.SetToolTip(nudHodnota, "" + nudHodnota.Value);
			}
			else
			{
				ttInfo.RemoveAll();
			}
		}

		private void nudHodnota_SizeChanged(object sender, EventArgs e)
		{
			// A new width may change whether the value fits.
			if (m_krok > 0)
			{
				AktualizovatToolTipNUD();
			}
		}

		/// <summary>
		/// Returns six cumulative descriptions: each dictionary copies the previous one and adds
		/// one or three keys.
		/// </summary>
		public override List<Dictionary<string, string>> VratPopisVariant()
		{
			List<Dictionary<string, string>> seznam = new List<Dictionary<string, string>>();
			Dictionary<string, string> d = new Dictionary<string, string>();
			d.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
			d.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
			d.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
			d.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
			d.Add("defaultní hodnota", "Přednastavená hodnota odpovědi uživatelského vstupu.");
			d.Add("defaultní jednotka", "Jednotka defaultní hodnoty");
			d.Add("minimální hodnota", "Minimální hodnota spodní meze povoleného rozsahu.");
			d.Add("maximální hodnota", "Maximální hodnota horní meze povoleného rozsahu.");
			d.Add("velikost kroku", "Velikost kroku, v němž je možné zadávat vstupy.V případě krok = 0, lze zadat libovolnou hodnotu v povoleného rozsahu.");
			seznam.Add(d);
			Dictionary<string, string> d2 = new Dictionary<string, string>(d);
			d2.Add("hodnota při neplatné podmínce", "Určuje hodnotu, kterou vrací uživatelský vstup, pokud má neplatnou podmínku.");
			seznam.Add(d2);
			Dictionary<string, string> d3 = new Dictionary<string, string>(d2);
			d3.Add("typ jednotek ", "Veličina, ve které jsou hodnoty přepočítávány.");
			d3.Add("pole dostupných jednotek", "Pole jednotek vybrané veličiny, ve kterých je možné hodnoty zobrazit.");
			d3.Add("výchozí jednotka pro zobrazení", "Obsahuje jednotku, která je použita pro výchozí zobrazení hodnoty.");
			seznam.Add(d3);
			Dictionary<string, string> d4 = new Dictionary<string, string>(d3);
			d4.Add("skrýt meze", "Umožňuje zakázat zobrazení mezí: true = skrýt, false = zobrazit.");
			seznam.Add(d4);
			Dictionary<string, string> d5 = new Dictionary<string, string>(d4);
			d5.Add("zobrazení jednotek", "Režim zobrazení vybrané jednotky v kontrolce: 0 = žádné, 1 = v popisech min a max, 2 = lze vybírat + v popisech min a max.");
			seznam.Add(d5);
			Dictionary<string, string> d6 = new Dictionary<string, string>(d5);
			d6.Add("aktualizace parametrů při změně jednotky", "True = po změně jednotky bude vyvolána aktualizace parametrů celého výpočtu, 0 = pouze jsou přepočítány meze a aktuální hodnota uživatelského vstupu.");
			seznam.Add(d6);
			return seznam;
		}

		/// <summary>
		/// The title is refitted when the label width changes.
		/// </summary>
		private void lblNadpis_SizeChanged(object sender, EventArgs e)
		{
			AktualizovatZobrazeniNadpisu();
		}

		/// <summary>
		/// Always measures with the default font, so the title can switch back to it once there is
		/// room again.
		/// </summary>
		private void AktualizovatZobrazeniNadpisu()
		{
			//měří se dle výchozího fontu; pokud se nadpis nevejde, použije se menší font
			if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
			if (TextRenderer.MeasureText(lblNadpis.Text, m_vychoziFont).Width > lblNadpis.Width)
			{
				lblNadpis.Font = m_fontMensi;
			}
			else
			{
				lblNadpis.Font = m_vychoziFont;
			}
		}

		/// <summary>
		/// The title is refitted when its text changes.
		/// </summary>
		private void lblNadpis_TextChanged(object sender, EventArgs e)
		{
			AktualizovatZobrazeniNadpisu();
		}

		private void btnNapoveda_Click(object sender, EventArgs e)
		{
			ZobrazitNahled();
		}

		#endregion

		#region Vlastní kód vytvořený projektantem

		/// <summary>
		/// components owns the tooltip and is disposed in Dispose.
		/// </summary>
		private IContainer components;
		private Label lblNadpis;
		private Panel pnlJednotky;
		private Label lblJedn;
		private ComboBox cmbJedn;
		private Panel pnlHodnoty;
		private TextBox txbHodnota;
		private NumericUpDown nudHodnota;
		private Panel pnlMin;
		private Label lblMin;
		private Panel pnlMax;
		private Label lblMax;
		private ToolTip ttInfo;
		private Panel pnlNapoveda;
		private Button btnNapoveda;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls added later dock first, so from the left the row is title, help panel, unit
		/// panel, then the value panel filling the rest. Inside the value panel, min docks left and
		/// max right, and the TextBox and NumericUpDown overlap at one spot with only one of them
		/// visible.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupMMInput));
			this.pnlHodnoty = new System.Windows.Forms.Panel();
			this.pnlMin = new System.Windows.Forms.Panel();
			this.lblMin = new System.Windows.Forms.Label();
			this.nudHodnota = new System.Windows.Forms.NumericUpDown();
			this.txbHodnota = new System.Windows.Forms.TextBox();
			this.pnlMax = new System.Windows.Forms.Panel();
			this.lblMax = new System.Windows.Forms.Label();
			this.pnlJednotky = new System.Windows.Forms.Panel();
			this.cmbJedn = new System.Windows.Forms.ComboBox();
			this.lblJedn = new System.Windows.Forms.Label();
			this.lblNadpis = new System.Windows.Forms.Label();
			this.ttInfo = new System.Windows.Forms.ToolTip(this.components);
			this.pnlNapoveda = new System.Windows.Forms.Panel();
			this.btnNapoveda = new System.Windows.Forms.Button();
			this.pnlHodnoty.SuspendLayout();
			this.pnlMin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudHodnota)).BeginInit();
			this.pnlMax.SuspendLayout();
			this.pnlJednotky.SuspendLayout();
			this.pnlNapoveda.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlHodnoty
			// 
			this.pnlHodnoty.Controls.Add(this.pnlMin);
			this.pnlHodnoty.Controls.Add(this.nudHodnota);
			this.pnlHodnoty.Controls.Add(this.txbHodnota);
			this.pnlHodnoty.Controls.Add(this.pnlMax);
			this.pnlHodnoty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlHodnoty.Location = new System.Drawing.Point(323, 0);
			this.pnlHodnoty.MinimumSize = new System.Drawing.Size(100, 0);
			this.pnlHodnoty.Name = "pnlHodnoty";
			this.pnlHodnoty.Size = new System.Drawing.Size(136, 27);
			this.pnlHodnoty.TabIndex = 2;
			this.pnlHodnoty.Click += new System.EventHandler(this.control_Click);
			this.pnlHodnoty.Resize += new System.EventHandler(this.pnlHodnoty_Resize);
			// 
			// pnlMin
			// 
			this.pnlMin.Controls.Add(this.lblMin);
			this.pnlMin.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlMin.Location = new System.Drawing.Point(0, 0);
			this.pnlMin.Name = "pnlMin";
			this.pnlMin.Size = new System.Drawing.Size(43, 27);
			this.pnlMin.TabIndex = 6;
			// 
			// lblMin
			// 
			this.lblMin.AutoEllipsis = true;
			this.lblMin.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblMin.Location = new System.Drawing.Point(0, 0);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(43, 27);
			this.lblMin.TabIndex = 8;
			this.lblMin.Text = "888888";
			this.lblMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblMin.Click += new System.EventHandler(this.control_Click);
			this.lblMin.Paint += new System.Windows.Forms.PaintEventHandler(this.lbl_Paint);
			// 
			// nudHodnota
			// 
			this.nudHodnota.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.nudHodnota.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nudHodnota.DecimalPlaces = 2;
			this.nudHodnota.Location = new System.Drawing.Point(45, 4);
			this.nudHodnota.Name = "nudHodnota";
			this.nudHodnota.Size = new System.Drawing.Size(41, 20);
			this.nudHodnota.TabIndex = 5;
			this.nudHodnota.Visible = false;
			this.nudHodnota.ValueChanged += new System.EventHandler(this.nudHodnota_ValueChanged);
			this.nudHodnota.SizeChanged += new System.EventHandler(this.nudHodnota_SizeChanged);
			this.nudHodnota.Enter += new System.EventHandler(this.nudHodnota_Enter);
			this.nudHodnota.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nudHodnota_KeyDown);
			this.nudHodnota.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudHodnota_KeyPress);
			// 
			// txbHodnota
			// 
			this.txbHodnota.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txbHodnota.BackColor = System.Drawing.SystemColors.Window;
			this.txbHodnota.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txbHodnota.Location = new System.Drawing.Point(45, 4);
			this.txbHodnota.Name = "txbHodnota";
			this.txbHodnota.Size = new System.Drawing.Size(40, 20);
			this.txbHodnota.TabIndex = 2;
			this.txbHodnota.TextChanged += new System.EventHandler(this.txbHodnota_TextChanged);
			this.txbHodnota.Enter += new System.EventHandler(this.txbHodnota_Enter);
			this.txbHodnota.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbHodnota_KeyDown);
			this.txbHodnota.Leave += new System.EventHandler(this.txbHodnota_Leave);
			// 
			// pnlMax
			// 
			this.pnlMax.Controls.Add(this.lblMax);
			this.pnlMax.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlMax.Location = new System.Drawing.Point(85, 0);
			this.pnlMax.Name = "pnlMax";
			this.pnlMax.Size = new System.Drawing.Size(51, 27);
			this.pnlMax.TabIndex = 3;
			// 
			// lblMax
			// 
			this.lblMax.AutoEllipsis = true;
			this.lblMax.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblMax.Location = new System.Drawing.Point(0, 0);
			this.lblMax.Name = "lblMax";
			this.lblMax.Size = new System.Drawing.Size(51, 27);
			this.lblMax.TabIndex = 8;
			this.lblMax.Text = "888888";
			this.lblMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblMax.Click += new System.EventHandler(this.control_Click);
			this.lblMax.Paint += new System.Windows.Forms.PaintEventHandler(this.lbl_Paint);
			// 
			// pnlJednotky
			// 
			this.pnlJednotky.Controls.Add(this.cmbJedn);
			this.pnlJednotky.Controls.Add(this.lblJedn);
			this.pnlJednotky.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlJednotky.Location = new System.Drawing.Point(243, 0);
			this.pnlJednotky.Name = "pnlJednotky";
			this.pnlJednotky.Size = new System.Drawing.Size(80, 27);
			this.pnlJednotky.TabIndex = 1;
			// 
			// cmbJedn
			// 
			this.cmbJedn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbJedn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbJedn.FormattingEnabled = true;
			this.cmbJedn.Location = new System.Drawing.Point(3, 3);
			this.cmbJedn.Name = "cmbJedn";
			this.cmbJedn.Size = new System.Drawing.Size(77, 21);
			this.cmbJedn.TabIndex = 0;
			this.cmbJedn.Visible = false;
			this.cmbJedn.SelectedIndexChanged += new System.EventHandler(this.cmbJedn_SelectedIndexChanged);
			// 
			// lblJedn
			// 
			this.lblJedn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblJedn.Location = new System.Drawing.Point(0, 0);
			this.lblJedn.Name = "lblJedn";
			this.lblJedn.Size = new System.Drawing.Size(80, 27);
			this.lblJedn.TabIndex = 1;
			this.lblJedn.Text = "label1";
			this.lblJedn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblJedn.Click += new System.EventHandler(this.control_Click);
			// 
			// lblNadpis
			// 
			this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblNadpis.Location = new System.Drawing.Point(0, 0);
			this.lblNadpis.Name = "lblNadpis";
			this.lblNadpis.Size = new System.Drawing.Size(219, 27);
			this.lblNadpis.TabIndex = 0;
			this.lblNadpis.Text = "nadpis";
			this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblNadpis.SizeChanged += new System.EventHandler(this.lblNadpis_SizeChanged);
			this.lblNadpis.TextChanged += new System.EventHandler(this.lblNadpis_TextChanged);
			this.lblNadpis.Click += new System.EventHandler(this.control_Click);
			// 
			// pnlNapoveda
			// 
			this.pnlNapoveda.Controls.Add(this.btnNapoveda);
			this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlNapoveda.Location = new System.Drawing.Point(219, 0);
			this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
			this.pnlNapoveda.Name = "pnlNapoveda";
			this.pnlNapoveda.Size = new System.Drawing.Size(24, 27);
			this.pnlNapoveda.TabIndex = 6;
			// 
			// btnNapoveda
			// 
			this.btnNapoveda.Image = ((System.Drawing.Image)(resources.GetObject("btnNapoveda.Image")));
			this.btnNapoveda.Location = new System.Drawing.Point(0, 2);
			this.btnNapoveda.Name = "btnNapoveda";
			this.btnNapoveda.Size = new System.Drawing.Size(24, 23);
			this.btnNapoveda.TabIndex = 0;
			this.btnNapoveda.UseVisualStyleBackColor = true;
			this.btnNapoveda.Click += new System.EventHandler(this.btnNapoveda_Click);
			// 
			// uiUzivVstupMMInput
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlHodnoty);
			this.Controls.Add(this.pnlJednotky);
			this.Controls.Add(this.pnlNapoveda);
			this.Controls.Add(this.lblNadpis);
			this.Name = "uiUzivVstupMMInput";
			this.pnlHodnoty.ResumeLayout(false);
			this.pnlHodnoty.PerformLayout();
			this.pnlMin.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudHodnota)).EndInit();
			this.pnlMax.ResumeLayout(false);
			this.pnlJednotky.ResumeLayout(false);
			this.pnlNapoveda.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
