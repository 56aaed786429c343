/*
 * Holds a list of drawing layers, each with a name, line thickness, RGB colour and dash style, and
 * turns it into a line-based text block and back. VratInfoProUlozeni writes one
 * [HLADINA]…[KONEC_HLADINA] block per layer between the UKLADANI_START and UKLADANI_KONEC markers.
 * Each line goes through Sifrovani.ZasifrujRetezec and ends with CRLF. NacistInfoZeSouboru appends
 * layers parsed from lines that equal those literal markers to the same list, which SeznamHladin
 * exposes directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace evriVan {

    public class HladinyVCD {
        /// <summary>
        /// Shared by the parser, the writer and SeznamHladin. Loading appends and never clears, so
        /// reading the same lines twice yields each layer twice.
        /// </summary>
        private List<jsHladina> m_hladiny = new List<jsHladina>();
        public const string UKLADANI_START = "[HLADINY_START]";
        public const string UKLADANI_KONEC = "[HLADINY_KONEC]";

        public HladinyVCD() {
        }

        public void NacistInfoZeSouboru(ArrayList poleRadek, Chyby chyby) {
            Hashtable mapaVstup = new Hashtable();
            // True only between a [HLADINA] line and its [KONEC_HLADINA]. Key lines outside such a
            // block are skipped, and so are the outer [HLADINY_START] and [HLADINY_KONEC] markers.
            bool bJeVStartu = false;

            for (int iR = 0; iR < poleRadek.Count; iR++) {
                string sRadek = poleRadek[iR].ToString();
                if (sRadek == "[HLADINA]") {
                    mapaVstup = new Hashtable();
                    bJeVStartu = true;
                } else if (sRadek == "[KONEC_HLADINA]") {
                    bJeVStartu = false;
                    string sJmeno = "";
                    int iTloustka = 0;
                    Color cBarva = Color.Black;
                    DashStyle styl = DashStyle.Solid;

                    if (mapaVstup.ContainsKey("JMENO")) {
                        sJmeno = mapaVstup["JMENO"] + "";
                    }

                    if (mapaVstup.ContainsKey("TLOUSTKA")) {
                        // A missing key leaves the thickness at 0, while a present value of zero
                        // or below becomes 1; for example "TLOUSTKA<tab>-3" gives 1.
                        iTloustka = Global.ToInt(mapaVstup["TLOUSTKA"] + "");
                        if (iTloustka <= 0) {
                            iTloustka = 1;
                        }
                    }

                    if (mapaVstup.ContainsKey("BARVA")) {
                        string[] aBarva = (mapaVstup["BARVA"] + "").Split('|');
                        // Only exactly three parts are used, for example "255|128|0". Any other
                        // form keeps black, and Color.FromArgb throws for a part outside 0–255.
                        if (aBarva.Length == 3) {
                             cBarva = Color.FromArgb(Global.ToInt(aBarva[0]), Global.ToInt(aBarva[1]), Global.ToInt(aBarva[2]));
                        }
                    }

                    if (mapaVstup.ContainsKey("STYLCARY")) {
                        // Accepts the enum name written by VratInfoProUlozeni. On failure
                        // Enum.TryParse sets styl to the default value, which is DashStyle.Solid.
                        System.Enum.TryParse(mapaVstup["STYLCARY"] + "", out styl);
                    }

                    jsHladina h = new jsHladina(sJmeno, iTloustka, cBarva, styl, true, false);
                    m_hladiny.Add(h);
                    mapaVstup = new Hashtable();
                } else {
                    if (!bJeVStartu) {
                        continue;
                    }

                    // The value is only the text between the first and second tab. For a repeated
                    // key, the first value wins.
                    string[] aItem = sRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    if (aItem.Length >= 2) {
                        if (!mapaVstup.ContainsKey(aItem[0])) {
                            mapaVstup.Add(aItem[0], aItem[1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Připraví informace určené k uložení do CAD souboru
        /// </summary>
        internal string VratInfoProUlozeni() {
            StringBuilder fullData = new StringBuilder();
            fullData.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            foreach (jsHladina h in m_hladiny) {
                fullData.Append(Sifrovani.ZasifrujRetezec("[HLADINA]") + "\r\n");
                fullData.Append(Sifrovani.ZasifrujRetezec("JMENO" + "\t" + h.Jmeno) + "\r\n");
                fullData.Append(Sifrovani.ZasifrujRetezec("TLOUSTKA" + "\t" + h.Tloustka) + "\r\n");
                // Alpha is not written, so a loaded colour is always rebuilt as opaque from R, G
                // and B.
                fullData.Append(Sifrovani.ZasifrujRetezec("BARVA" + "\t" + h.Barva.R + "|" + h.Barva.G + "|" + h.Barva.B) + "\r\n");
                // Written by enum name so that the Enum.TryParse in NacistInfoZeSouboru reads it
                // back.
                fullData.Append(Sifrovani.ZasifrujRetezec("STYLCARY" + "\t" + h.Styl.ToString()) + "\r\n");
                fullData.Append(Sifrovani.ZasifrujRetezec("[KONEC_HLADINA]") + "\r\n");
            }
            fullData.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return fullData.ToString();
        }

        public List<jsHladina> SeznamHladin {
            get { return m_hladiny; }
        }
    }
}
