/*
 * A named region of a schema: a colour formula, a return-ID formula, three flags and a comment.
 * Regions are saved in the same encrypted key/tab/value line format as entities, between the
 * region's own start and end markers, and loaded by matching those keys. Kopie returns a region
 * whose parameters are new objects.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;



namespace evriVan
{
    /// <summary>
    /// Třída pro region uvnitř schématu
    /// </summary>
    public class SchemataRegion
    {
        /// Uložení Začátek regionu
        public const String UKLADANI_START = "[REGION_START]";
        /// Uložení Konec regionu
        public const String UKLADANI_KONEC = "[REGION_KONEC]";

        /// Jméno regionu
        public String Nazev = "";
        /// Barva
        public Parametr ParBarva;        
        /// <summary>
        /// Only its formula is saved and loaded.
        /// </summary>
        public Parametr ParNavratoveID;
        /// <summary>
        /// Saved as "1" or "0", like the other two flags.
        /// </summary>
        public bool bMazaniPozadi;
        public bool bRozpoznavaniKresliciPlocha;
        public bool bObarvit;
        public string Komentar = "";
        /// <summary>
        /// Konstruktor
        /// </summary>        
        /// <param name="nazev">Jméno regionu</param>
        /// <param name="parBarva">Barva regionu</param>
        /// <param name="bObarvit">Zda se má region obarvit</param>
        /// <param name="bRozpoznavaniKresliciPlocha">Zda se mají rozpoznávat kreslící plochy regionu</param>
        /// <param name="parNavratoveID">Výraz, co se má vrátit jako vlsatní identifikace regionu do modelu</param>
        /// <param name="komentar">Komentář</param>
        public SchemataRegion(String nazev,  Parametr parBarva, bool bObarvit, bool bRozpoznavaniKresliciPlocha, bool bMazaniPozadi, Parametr parNavratoveID, String komentar)
            
        {
            Nazev = nazev;            
            // Both parameters are kept as references; Kopie is where new parameter objects are
            // made.
            ParBarva = parBarva;
            this.bObarvit = bObarvit;
            this.bRozpoznavaniKresliciPlocha = bRozpoznavaniKresliciPlocha;
            this.bMazaniPozadi = bMazaniPozadi;
            ParNavratoveID = parNavratoveID;
            Komentar = komentar;
        }

        /// <summary>
        /// Vrací znakový řetězec s informací o regionu pro uložení do textového souboru
        /// </summary>
        public String VratInfoProUlozeni()
        {
            StringBuilder retVal = new StringBuilder();

            // The markers are encrypted like every other line.
            retVal.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("NAZEV\t" + Nazev) + "\r\n");            
            retVal.Append(Sifrovani.ZasifrujRetezec("BARVA_VZOREC\t" + ParBarva.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("bOBARVIT\t" + (bObarvit ? "1" : "0")) + "\r\n");            
            retVal.Append(Sifrovani.ZasifrujRetezec("bROZPOZNAVANIKRESLICIPLOCHY\t" + (bRozpoznavaniKresliciPlocha ? "1" : "0")) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("bMAZANIPOZADI\t" + (bMazaniPozadi ? "1" : "0")) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("NAVRATID_VZOREC\t" + ParNavratoveID.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("KOMENTAR\t" + Komentar) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");

            return retVal.ToString(); 
        }

        /// <summary>
        /// Načítání informací o regionu ze souboru
        /// </summary>
        public void NacistZeSouboru(ArrayList data)
        {
            // Keys may come in any order. Unknown keys are ignored, and fields with no line keep
            // their current values.
            for (int i = 0; i < data.Count; ++i)
            {
                // The value is the text after the first tab.
                string[] sectena = data[i].ToString().Split('\t');

                if (sectena[0] == "NAZEV")
                {
                    Nazev = sectena[1];
                }                
                else if (sectena[0] == "BARVA_VZOREC")
                {
                    // Only the formula is set, so ParBarva must already exist before loading; the
                    // same holds for ParNavratoveID.
                    ParBarva.Vzorec = sectena[1];
                }
                else if (sectena[0] == "bOBARVIT")
                {
                    // Any value other than "1" reads as false.
                    bObarvit = sectena[1] == "1";
                }                
                else if (sectena[0] == "bROZPOZNAVANIKRESLICIPLOCHY")
                {
                    bRozpoznavaniKresliciPlocha = sectena[1] == "1";
                }
                else if (sectena[0] == "bMAZANIPOZADI")
                {
                    bMazaniPozadi = sectena[1] == "1";
                }
                else if (sectena[0] == "NAVRATID_VZOREC")
                {
                    ParNavratoveID.Vzorec = sectena[1];                        
                }
                else if (sectena[0] == "KOMENTAR")
                {
                    Komentar = sectena[1];
                }
                

            }
        }


        /// <summary>
        /// Vytvoření kopie
        /// </summary>
        public SchemataRegion Kopie()
        {
            // The name and comment are strings, which cannot change, so the copy shares them
            // without risk to this region.
            return new SchemataRegion(Nazev, new Parametr(ParBarva), bObarvit, bRozpoznavaniKresliciPlocha, bMazaniPozadi, new Parametr(ParNavratoveID), Komentar);
        }

    }
}
