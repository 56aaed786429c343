using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace evriVan
{
    /// <summary>
    /// Třída entity textu ve schématu
    /// </summary>
    public class EntitaText : Entita
    {
        /// Délka, kam se má text naroztáhnout
        public Parametr Delka;
        /// Výška textu
        public Parametr Vyska;
        /// Rotace textu
        public Parametr Rotace;
        /// Vlastní text
        public Parametr Text;

        /// Zarovnaní textu
        public PosicePocatkuTextu PozicePocatkuTextu;
        /// Zadání entity - pokud čistě text nebo i další parametry
        public EntitaTextZadani Zadani;
        /// Zda text má mít kurzivu
        public bool bKurziva;
        /// Zda text ma mít podtržení
        public bool bPodtrzeni;
        /// Zda text má kreslit obdélník okolo ssebe
        public bool bPozadi;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="bodStred">Bod středu</param>
        /// <param name="text">Text</param>
        /// <param name="delka">Délka</param>
        /// <param name="vyska">Výska</param>
        /// <param name="rotace">Rotace</param>
        /// <param name="pozice">Pozice zarovnání</param>
        /// <param name="bKurziva">Zda text má mít kurziva</param>
        /// <param name="bPodtrzeni">Zda text má mít podtržení</param>
        /// <param name="bPozadi">Zda text má mít kreslit představu o obsazeném prostoru pomocí obdélníků</param>
        /// <param name="podminkaPlatnosti">Podmínka platnosti</param>
        /// <param name="komentar">Komentář</param>
        public EntitaText(EntitaBod bodStred, Parametr text, Parametr delka, Parametr vyska, Parametr rotace, PosicePocatkuTextu pozice, bool bKurziva, bool bPodtrzeni, bool bPozadi, Parametr podminkaPlatnosti, Parametr hladina, String komentar)
            : base(bodStred, hladina, podminkaPlatnosti, komentar, "")
        {
            Text = text;
            Delka = delka;
            Vyska = vyska;  
            Rotace = rotace;
            PozicePocatkuTextu = pozice;
            TypEntity = evriVan.TypEntity.eText;
            this.bKurziva = bKurziva;
            this.bPodtrzeni = bPodtrzeni;
            this.bPozadi = bPozadi;
        }

        /// Název entity
        public override string Nazev()
        {
            return "Text";
        }

        /// Konvertování do entity DXF
        public override object KonvertovatDoObjektuDxf(Matrix transMatice, float meritko, ref BodXY bod0ProRelativni)
        {
            //geometrické transformace - pro určení reálné pozice bodu
            BodXY bodNove = Bod.VratBodXY(meritko, bod0ProRelativni);
            PointF nb = new PointF((float)bodNove.X, (float)bodNove.Y);            
            PointF[] retval = { nb };
            transMatice.TransformPoints(retval);
            // bod0ProRelativni receives the untransformed point, so the next entity's relative
            // position stays in schema coordinates. Only the output uses the transformed retval.
            bod0ProRelativni = bodNove;            

            // Length and height are multiplied by meritko when the jsEntText is built below. A
            // height of zero or less is replaced by 1 before that scaling.
            double vyska = Global.ToDouble(Vyska.Vysledek);
            //pokud má výšku menší než 0 - ošetření divize nulou
            if (vyska <= 0)
            {
                vyska = 1.0; //mohl by to ošetřit až výpočet ale takhle se to vypočítá jednou
            }

            // The vector (1000,0) goes through the matrix without translation. Its angle is the
            // rotation already in transMatice, which is added to the text's own Rotace. Point
            // holds integers, so the long vector keeps the angle precise: a 30° turn gives about
            // (866,500), and one unit of rounding is worth only about 0.06°. A unit vector would
            // round to whole numbers and lose most of the angle.
            Point[] pom = { new Point(1000,0) };
            transMatice.VectorTransformPoints(pom);
            double uhel = EntitaBod.RadToStupne(EntitaBod.ArcTag2(pom[0].X, pom[0].Y));
            

            //musím ještě dopočítat přídavný úhel dle natočení entity - úhel identity se rovná 0
            return new jsEntText(1, Global.ToDouble(Delka.Vysledek) * meritko, retval[0].X, retval[0].Y, vyska * meritko, Global.ToDouble(Rotace.Vysledek) + uhel, PozicePocatkuTextu,
                                               Text.VratitVysledekJakoRetezec(), Hladina.VratitVysledekJakoRetezec(),
                                               bPozadi, bPodtrzeni, bKurziva);            
        }

        /// Vrací znakový řetězec s informací o entitě pro uložení do textového souboru
        public override String VratInfoProUlozeni()
        {
            // Loading matches keys, so the line order here can change, but the point lines must
            // stay between their own markers. Flags are written as "1" or "0", and the orientation
            // as its enum member name, which ORIENTACE loading parses back.
            StringBuilder retVal = new StringBuilder();

            retVal.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("TYP\t" + TypEntity) + "\r\n");
            retVal.Append(Bod.VratInfoProUlozeni("_BOD") + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("TEXT\t" + Text.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("DELKA\t" + Delka.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("VYSKA\t" + Vyska.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("ROTACE\t" + Rotace.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("PODMINKA\t" + PodminkaPlatnosti.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("HLADINA\t" + Hladina.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("ORIENTACE\t" + PozicePocatkuTextu.ToString()) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("KOMENTAR\t" + Komentar) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("bPODTRZENI\t" + (bPodtrzeni ? "1" : "0")) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("bKURZIVA\t" + (bKurziva ? "1" : "0")) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("bPOZADI\t" + (bPozadi ? "1" : "0")) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");

            return retVal.ToString(); 
        }

        /// Načítání informací o entitě ze souboru
        public override void NacistZeSouboru(ArrayList data)
        {
            for (int i = 0; i < data.Count; ++i)
            {
                string str = data[i].ToString();
                //naetnim si bod
                if (str == "[BOD_START]_BOD")
                {
                    // Lines between the "[BOD_START]_BOD" marker and "[BOD_KONEC]" are collected
                    // for Bod.NacistBod. The suffix must match the one passed to
                    // Bod.VratInfoProUlozeni on save. If the end marker is missing, the rest of
                    // data is consumed and Bod is left unread.
                    i++;
                    ArrayList dataEntita = new ArrayList();
                    //ukladani bodu
                    for (; i < data.Count; ++i)
                    {
                        string s = data[i].ToString();
                        if (s == "[BOD_KONEC]")
                        {
                            Bod.NacistBod(dataEntita);
                            break;
                        }
                        else
                        {
                            dataEntita.Add(s);
                        }
                    }
                }
                // After a point block, str is still the start marker, which matches no key below,
                // so no line is parsed twice.
                string[] sectena = str.Split('\t');

                if (sectena[0] == "DELKA")
                {
                    Delka.Vzorec = sectena[1];
                }
                else if (sectena[0] == "VYSKA")
                {
                    Vyska.Vzorec = sectena[1];
                }
                else if (sectena[0] == "ROTACE")
                {
                    Rotace.Vzorec = sectena[1];
                }
                else if (sectena[0] == "TEXT")
                {
                    Text.Vzorec = sectena[1];
                }
                else if (sectena[0] == "PODMINKA")
                {
                    PodminkaPlatnosti.Vzorec = sectena[1];
                }
                else if (sectena[0] == "HLADINA")
                {
                    Hladina.Vzorec = sectena[1];
                }
                else if (sectena[0] == "ORIENTACE")
                {
                    // TryParse leaves PozicePocatkuTextu at the enum's default value when the text
                    // is not a valid member name.
                    Enum.TryParse(sectena[1], out PozicePocatkuTextu);

                }                
                else if (sectena[0] == "KOMENTAR")
                {
                    Komentar = sectena[1];
                }
                else if (sectena[0] == "bPODTRZENI")
                {
                    // Only "1" counts as true; any other value clears the flag.
                    bPodtrzeni = sectena[1] == "1";
                }
                else if (sectena[0] == "bKURZIVA")
                {
                    bKurziva = sectena[1] == "1";
                }
                else if (sectena[0] == "bPOZADI")
                {
                    bPozadi = sectena[1] == "1";
                }

            }
        }

        /// Vrací bod, podle něhož se mají relativně posunovat entity
        public override EntitaBod VratBodProRelativniPozici()
        {
            return Bod;
        }

        /// Vrací pole objektů Bod, se vším se hýbe relativně
        public override List<EntitaBod> VratBodyProVypocet()
        {
            return new List<EntitaBod>() { Bod };
        }

        /// Vrací pole parametrů podle nichž se vypočítávají souřadnice entity
        public override List<Parametr> VratParametryProVypocet()
        {
            return new List<Parametr>() { Delka, Vyska, Text, Rotace, Hladina };
        }

        /// Vrací text popisující typ zadání
        public override string VratTypZadaniPopis()
        {
            return VratTypZadaniPopis(Zadani);
        }
        
        /// <summary>
        /// Any other Zadani gives an empty description, whereas EntitaBlok shows "-".
        /// </summary>
        public static string VratTypZadaniPopis(EntitaTextZadani zadani)
        {
            //vrací popis pro uživatele
            if (zadani == EntitaTextZadani.eBodVyskaDelkaText)
            {
                return "Text, bod, velikost";
            }
            else
                return "";
        }

        /// <summary>
        /// Vrací pole údajů udětu entity
        /// </summary>
        /// <param name="bVzorce">TRUE - v poli jsou vzorce, FALSE - v poli jsou problčítané výsledky</param>
        public override List<string> VratPoleUdajuProZobrazeni(bool bVzorce)
        {
            // After the point columns come text, height, length, rotation, alignment and the three
            // flags. This order and count must match VratPopisyPoleUdajuProZobrazeni, since both
            // fill the same table columns.
            List<String> retVal = new List<String>();

            Bod.PridatBodHodnotySloupceDoPole(bVzorce, retVal);
            retVal.Add(bVzorce ? Text.Vzorec : Text.VratitVysledekJakoRetezec());
            retVal.Add(bVzorce ? Vyska.Vzorec : Vyska.VratitVysledekJakoRetezec());
            retVal.Add(bVzorce ? Delka.Vzorec : Delka.VratitVysledekJakoRetezec());
            retVal.Add(bVzorce ? Rotace.Vzorec : Rotace.VratitVysledekJakoRetezec());
            retVal.Add(EntitaText.VratPopisProZarovnani(PozicePocatkuTextu));
            retVal.Add(bPodtrzeni ? "ANO" : "NE");
            retVal.Add(bKurziva ? "ANO" : "NE");
            retVal.Add(bPozadi ? "ANO" : "NE");

            return retVal;
        }

        /// <summary>
        /// Vrací pole popisků údajů o entitě
        /// </summary>
        public override List<string> VratPopisyPoleUdajuProZobrazeni()
        {
            List<String> retVal = new List<String>();

            Bod.PridatBodPopisySloupceDoPole("Bod", retVal);
            retVal.Add("Text");
            retVal.Add("Výška");
            retVal.Add("Délka");
            retVal.Add("Rotace [°]");
            retVal.Add("Zarovnání");            
            retVal.Add("Podtržení");
            retVal.Add("Kurzíva");
            retVal.Add("Kreslit pozadí");

            return retVal;
        }

        /// <summary>
        /// Vrací popis pro daný pozadavek
        /// </summary>
        public static String VratPopisProZarovnani(PosicePocatkuTextu pozice)
        {
            // Alignments without a branch here show an empty caption.
            if (pozice == PosicePocatkuTextu.eLeft)
            {
                return "Vlevo";
            }
            else if (pozice == PosicePocatkuTextu.eRight)
            {
                return "Vpravo";
            }
            else if (pozice == PosicePocatkuTextu.eCenter)
            {
                return "Střed";
            }
            else if (pozice == PosicePocatkuTextu.eMezi)
            {
                return "Mezi";
            }
            else
            {
                return "";
            }
        }

        /// Vytvoření kopie
        public override Entita Kopie()
        {
            return new EntitaText(new EntitaBod(Bod), new Parametr(Text), new Parametr(Delka), new Parametr(Vyska), new Parametr(Rotace), PozicePocatkuTextu, bKurziva, bPodtrzeni, bPozadi, new Parametr(PodminkaPlatnosti), new Parametr(Hladina), Komentar);
        }

    }
}
