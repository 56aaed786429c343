using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

//Soubor: evriVanfrmPrehledNacitanychKonstant.cs
//
//Popis souboru, třídy a metody:
//rameček pro zobrazení přehledu načítaných konstant ze souboru.

namespace evriVan
{
    /// <summary>
    /// Rameček pro zobrazení přehledu načítaných konstant ze souboru.
    /// </summary>
    public partial class frmPrehledNacitanychKonstant
    {
        /// <summary>
        /// mapaKonstantVsechStromu maps a file name to the constant names and values loaded for it,
        /// and stromy holds Strom objects. The table is filled once, here.
        /// </summary>
        public frmPrehledNacitanychKonstant(Dictionary<string, Dictionary<string, string>> mapaKonstantVsechStromu
            , Hashtable stromy, string autor, string datumVytvoreni)
        {
            InitializeComponent();

            // The list view font is bold in the designer. Rows get a regular copy, so only the
            // column headers stay bold.
            m_fontRadky = new Font(lvTabulka.Font, FontStyle.Regular);

            lblAutor.Text = autor;
            lblDatumVytvoreni.Text = datumVytvoreni;

            NaplnitTabulku(mapaKonstantVsechStromu, stromy);
        }

        private void NaplnitTabulku(Dictionary<string, Dictionary<string, string>> mapaKonstantVsechStromu, Hashtable stromy)
        {
            lvTabulka.BeginUpdate();
            lvTabulka.Items.Clear();

            //Jmena vsech nactenych souboru s hodnotami konstant.
            string[] jmenaSouboru = new string[mapaKonstantVsechStromu.Count];
            mapaKonstantVsechStromu.Keys.CopyTo(jmenaSouboru,0);
            // This holds file names not yet matched to any tree. Names left after the loop are
            // shown as a structure that does not exist.
            ArrayList naNactenaKonstanta = new ArrayList(jmenaSouboru);

            //Okontrolovat všechny soubory ranku m_stromy s jejich seznamem konstant.
            foreach (Strom strom in stromy.Values)
            {
                naNactenaKonstanta.Remove(strom.JmenoSouboru);
                Dictionary<string, Parametr> konstanty = strom.NajitVsechnyKonstantyStromu();

                //Jména všech konstant z tohoto stromu.
                jmenaSouboru = new string[konstanty.Count];
                konstanty.Keys.CopyTo(jmenaSouboru, 0);
                ArrayList naNectenaStromu = new ArrayList(jmenaSouboru);

                //U konstant, u kterých nebyly v načteném souboru nalezeny hodnoty.
                if (mapaKonstantVsechStromu.ContainsKey(strom.JmenoSouboru) == false)
                {
                    // A tree without a file in the map gets one yellow row per constant, with the
                    // file side marked as missing.
                    foreach (string klic in konstanty.Keys)
                    {
                        Parametr konstanta = konstanty[klic];
                        NovaRadka(strom.NazevStromu(false), klic, konstanta.Vzorec, "NEEXISTUJE!", false);
                    }

                    continue;
                }

                Dictionary<string, string> hodnotyKonstantNajteychSoubor = mapaKonstantVsechStromu[strom.JmenoSouboru];

                //Jména konstant z načteného souboru pro tento strom.
                jmenaSouboru = new string[hodnotyKonstantNajteychSoubor.Count];
                hodnotyKonstantNajteychSoubor.Keys.CopyTo(jmenaSouboru, 0);
                // These are constant names from the file not yet matched to a constant of this
                // tree. Leftovers are shown as missing in the tree.
                ArrayList naZadnyStrom = new ArrayList(jmenaSouboru);

                foreach (string klicKonstanty in konstanty.Keys)
                {
                    Parametr konstanta = konstanty[klicKonstanty];

                    //Pokud byla konstanta nalezena, pak zaverešit porovnání zobrazením řádku s informací:
                    //Název stromu; jmeno konstanty; hodnota konstanty v načítaném modelu; hodnota konstanty v načteném souboru; porovnání.
                    if (hodnotyKonstantNajteychSoubor.ContainsKey(klicKonstanty))
                    {
                        //Uložit hodnotu konstanty v modelu - ve stromu.
                        string vzorecKonstanty = konstanta.Vzorec;

                        //Uložit aktuální hodnotu z modelu - stromu - především pro uživatelemem zadávané konstanty.
                        if (konstanta.JeKonstanta == false && konstanta.KontrolkaUzivatelskyVstup != null)
                        {
                            // For input constants the current input value is compared, not the
                            // formula. Table input gives the row and column of the selection, e.g.
                            // row 2 and column 5 give 2;5.
                            if (konstanta.KontrolkaUzivatelskyVstup is uiUzivVstupTab == true)
                            {
                                uiUzivVstupTab tab = (uiUzivVstupTab)konstanta.KontrolkaUzivatelskyVstup;
                                vzorecKonstanty = tab.RowIndexSel + ";" + tab.ColumnIndexSel; 
                            }
                            else
                            {
                                vzorecKonstanty = string.Concat(konstanta.KontrolkaUzivatelskyVstup.ZiskatHodnotuParametru());
                            }                            
                        }

                        NovaRadka(strom.NazevStromu(false), klicKonstanty, vzorecKonstanty, hodnotyKonstantNajteychSoubor[klicKonstanty], true);
                        naZadnyStrom.Remove(klicKonstanty);
                    }
                    else
                    {
                        NovaRadka(strom.NazevStromu(false), klicKonstanty, konstanta.Vzorec, "NEEXISTUJE!", false);
                    }

                    naNectenaStromu.Remove(klicKonstanty);
                }

                //Na závěr jsou ještě konstanty v načteném seznamu, které nemaj odpovídající stromy - zobrazit je jako chybějící.
                foreach (string klic in naZadnyStrom)
                {
                    NovaRadka(strom.NazevStromu(false), klic, "NEEXISTUJE!", hodnotyKonstantNajteychSoubor[klic], false);
                }
            }

            //Na závěr jsou ještě konstanty v načteném seznamu, které nemaj odpovídající stromy - zobrazit je jako chybějící.
            foreach (string klicSoubor in naNactenaKonstanta)
            {
                Dictionary<string, string> mapaNactenychKonstant = mapaKonstantVsechStromu[klicSoubor];
                foreach (string klic in mapaNactenychKonstant.Keys)
                {
                    NovaRadka(klicSoubor + "(NEEXISTUJE!)", klic, "NEEXISTUJE!", mapaNactenychKonstant[klic], false);
                }
            }

            // Column widths are set after EndUpdate, so they fit all rows. A width of -2 asks the
            // list view to size the column automatically.
            lvTabulka.EndUpdate();

            foreach (ColumnHeader header in lvTabulka.Columns)
            {
                header.Width = -2;
            }
        }

        private void NovaRadka(string struktura, string konstanta, string aktualniHodnota, string novaHodnota, bool bOK)
        {
            ListViewItem radek = new ListViewItem(new string[] { struktura, konstanta, aktualniHodnota, novaHodnota });
            radek.Font = m_fontRadky;

            // Yellow marks a value missing on one side. Light green marks a value present on both
            // sides that differs as text. Equal values keep the default colour.
            if (bOK == false)
            {
                radek.BackColor = Color.Yellow;
            }
            else if (aktualniHodnota != novaHodnota)
            {
                radek.BackColor = Color.LightGreen;
            }

            lvTabulka.Items.Add(radek);
        }
    }
}
