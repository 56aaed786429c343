/*
 * Represents a straight line between two points as a drawing entity. It converts itself to a DXF
 * line, writes and reads its saved text form, and hands its points, parameters and display columns
 * to the rest of the program. The first point is the inherited Bod and the second is m_bod2;
 * loading changes both in place. During conversion the line's end point is handed back as the
 * reference for the next entity's relative coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace evriVan
{
    /// <summary>
    /// Objekt jednosegmentové rovinné čáry
    /// </summary>
    public class EntitaCara : Entita
    {
        EntitaBod m_bod2;


        public EntitaCara(EntitaBod bod1, EntitaBod bod2, Parametr podminkaPlatnosti, Parametr hladina, String komentar, String region)
            : base(bod1, hladina ,podminkaPlatnosti, komentar ,region)
        {
            m_bod2 = bod2;
            this.TypEntity = TypEntity.eCara;
        }


        public override string Nazev()
        {
            return "Čára";
        }


        public override Object KonvertovatDoObjektuDxf(Matrix transMatice, float meritko, ref BodXY bod0ProRelativni)
        {
            BodXY bodAbs1 = Bod.VratBodXY(meritko, bod0ProRelativni);
            // The second point is resolved against the first point's absolute position, not
            // against bod0ProRelativni, so a relative second point is measured from the line's
            // start.
            BodXY bodAbs2 = m_bod2.VratBodXY(meritko, bodAbs1);

            PointF p1 = new PointF((float)bodAbs1.X, (float)bodAbs1.Y);
            PointF p2 = new PointF((float)bodAbs2.X, (float)bodAbs2.Y);
            PointF[] pp = new PointF[2]{ p1, p2};
            // TransformPoints rewrites the array in place, so pp ends up with transformed
            // coordinates while bodAbs1 and bodAbs2 stay untransformed.
            transMatice.TransformPoints(pp);

            // The untransformed end point goes back through the ref argument as the origin for
            // whatever is converted next.
            bod0ProRelativni = bodAbs2;

            return new jsEntLine(1, pp[0].X, pp[0].Y, pp[1].X, pp[1].Y, Hladina.VratitVysledekJakoRetezec());
        }


        public override string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();
            // Each field is passed through Sifrovani.ZasifrujRetezec and written as its own
            // CRLF-ended line. The points are written with the _BOD1 and _BOD2 suffixes, which
            // match the markers NacistZeSouboru compares against.
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("TYP\t" + TypEntity) + "\r\n");
            sb.Append(Bod.VratInfoProUlozeni("_BOD1") + "\r\n");
            sb.Append(m_bod2.VratInfoProUlozeni("_BOD2") + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("PODMINKA\t" + PodminkaPlatnosti.Vzorec) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("HLADINA\t" + Hladina.Vzorec) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("KOMENTAR\t" + Komentar) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("REGION\t" + Region) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return sb.ToString();
        }


        public override void NacistZeSouboru(System.Collections.ArrayList data)
        {
            // A point block runs from its start marker to [BOD_KONEC]. The inner loop collects the
            // lines in between and leaves i on the end marker, so the outer loop resumes after it.
            // If no end marker follows, the point is left unchanged and the scan ends.
            for (int i = 0; i < data.Count; i++)
            {
                string radek = data[i] + "";
                if (radek == "[BOD_START]_BOD1")
                {
                    i++;
                    System.Collections.ArrayList radkyBodu = new System.Collections.ArrayList();
                    for (; i < data.Count; i++)
                    {
                        string radekBodu = data[i] + "";
                        if (radekBodu == "[BOD_KONEC]")
                        {
                            Bod.NacistBod(radkyBodu);
                            break;
                        }
                        radkyBodu.Add(radekBodu);
                    }
                }
                else if (radek == "[BOD_START]_BOD2")
                {
                    i++;
                    System.Collections.ArrayList radkyBodu = new System.Collections.ArrayList();
                    for (; i < data.Count; i++)
                    {
                        string radekBodu = data[i] + "";
                        if (radekBodu == "[BOD_KONEC]")
                        {
                            m_bod2.NacistBod(radkyBodu);
                            break;
                        }
                        radkyBodu.Add(radekBodu);
                    }
                }

                // Every line is also split on tabs, including a start marker just handled. Markers
                // have no tab, so they match no key, and the TYP line matches none either.
                string[] dilci = radek.Split('\t');
                if (dilci[0] == "PODMINKA") PodminkaPlatnosti.Vzorec = dilci[1];
                else if (dilci[0] == "HLADINA") Hladina.Vzorec = dilci[1];
                else if (dilci[0] == "KOMENTAR") Komentar = dilci[1];
                else if (dilci[0] == "REGION") Region = dilci[1];
            }
        }


        public override EntitaBod VratBodProRelativniPozici()
        {
            return m_bod2;
        }


        public override List<EntitaBod> VratBodyProVypocet()
        {
            return new List<EntitaBod>() { Bod, m_bod2 };
        }


        public EntitaBod Bod2
        {
            get { return m_bod2; }
        }


        public override List<Parametr> VratParametryProVypocet()
        {
            return new List<Parametr>() { Hladina };
        }


        public override string VratTypZadaniPopis()
        { return "Dvěma body"; }


        /// <summary>
        /// Values are added in the same order as the labels from VratPopisyPoleUdajuProZobrazeni,
        /// first point then second, so the two lists line up column by column.
        /// </summary>
        public override List<String> VratPoleUdajuProZobrazeni(bool bVzorce)
        {
            List<String> udaje = new List<string>();
            Bod.PridatBodHodnotySloupceDoPole(bVzorce, udaje);
            Bod2.PridatBodHodnotySloupceDoPole(bVzorce, udaje);
            return udaje;
        }


        public override List<string> VratPopisyPoleUdajuProZobrazeni()
        {
            List<String> popisy = new List<string>();
            Bod.PridatBodPopisySloupceDoPole("Bod 1", popisy);
            Bod2.PridatBodPopisySloupceDoPole("Bod 2", popisy);
            return popisy;
        }


        public override Entita Kopie()
        {
            // Each point and parameter is passed to a new EntitaBod or Parametr, so the copy gets
            // its own instances; the strings are shared.
            Entita kopie = new EntitaCara(new EntitaBod(this.Bod), new EntitaBod(this.Bod2), new Parametr(this.PodminkaPlatnosti), new Parametr(this.Hladina), this.Komentar, this.Region);
            return kopie;
        }
    }
}
