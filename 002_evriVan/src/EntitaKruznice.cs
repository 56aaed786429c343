/*
 * Represents a circle given by a centre point and a radius parameter, with Zadani recording how it
 * was specified. It converts itself to a DXF circle, writes and reads its saved text form, and
 * supplies its centre, parameters and display columns to the rest of the program. Loading changes
 * the existing centre and parameters in place. The centre becomes the reference for the next
 * entity's relative coordinates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace evriVan
{
    public class EntitaKruznice : Entita
    {
        public Parametr Polomer;
        /// <summary>
        /// Entry mode of the circle; only eStredPolomer has a description in VratTypZadaniPopis.
        /// </summary>
        public EntitaKruzniceZadani Zadani;

        public EntitaKruznice(EntitaBod bod, Parametr polomer, EntitaKruzniceZadani zadani,
            Parametr podminkaPlatnosti, Parametr hladina, String komentar, String region)
            : base(bod, hladina, podminkaPlatnosti, komentar, region)
        {
            this.Polomer = polomer;
            this.TypEntity = TypEntity.eKruznice;
            this.Zadani = zadani;
        }


        public override Object KonvertovatDoObjektuDxf(Matrix transMatice, float meritko, ref BodXY bod0ProRelativni)
        {
            // Transformace bodu
            BodXY bodAbs1 = Bod.VratBodXY(meritko, bod0ProRelativni);

            PointF p1 = new PointF((float)bodAbs1.X, (float)bodAbs1.Y);
            PointF[] pp = new PointF[1] { p1 };
            transMatice.TransformPoints(pp);

            // The untransformed centre goes back through the ref argument as the origin for the
            // next entity.
            bod0ProRelativni = bodAbs1;

            // Only the centre passes through the matrix; the radius is the computed Polomer result
            // scaled by meritko alone. Example: a result of 5 with meritko 2 gives radius 10,
            // whatever the matrix holds.
            return new jsEntCircle(1, pp[0].X, pp[0].Y, Global.ToDouble(this.Polomer.Vysledek) * meritko, Hladina.VratitVysledekJakoRetezec());
        }


        public override string Nazev()
        {
            return "Kružnice";
        }




        public override string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("TYP\t" + TypEntity) + "\r\n");
            sb.Append(Bod.VratInfoProUlozeni("_STRED") + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("POLOMER\t" + Polomer.Vzorec) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("PODMINKA\t" + PodminkaPlatnosti.Vzorec) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("HLADINA\t" + Hladina.Vzorec) + "\r\n");
            // The enum is written by name, which is the form Enum.TryParse reads back in
            // NacistZeSouboru.
            sb.Append(Sifrovani.ZasifrujRetezec("ZADANI\t" + Zadani) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("KOMENTAR\t" + Komentar) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("REGION\t" + Region) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return sb.ToString();
        }


        public override void NacistZeSouboru(System.Collections.ArrayList data)
        {
            // The centre block is read from [BOD_START]_STRED up to [BOD_KONEC], and i is left on
            // the end marker. Without that marker the centre is not loaded. Every other line is
            // matched by the text before its first tab.
            for (int i = 0; i < data.Count; i++)
            {
                string radek = data[i] + "";
                if (radek == "[BOD_START]_STRED")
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


                string[] dilci = radek.Split('\t');
                if (dilci[0] == "PODMINKA") PodminkaPlatnosti.Vzorec = dilci[1];
                else if (dilci[0] == "POLOMER") Polomer.Vzorec = dilci[1];
                else if (dilci[0] == "HLADINA") Hladina.Vzorec = dilci[1];
                else if (dilci[0] == "ZADANI") Enum.TryParse<EntitaKruzniceZadani>(dilci[1], out Zadani);
                else if (dilci[0] == "KOMENTAR") Komentar = dilci[1];
                else if (dilci[0] == "REGION") Region = dilci[1];
            }

        }


        public override EntitaBod VratBodProRelativniPozici()
        {
            return this.Bod;
        }


        public override List<EntitaBod> VratBodyProVypocet()
        {
            return new List<EntitaBod>() { Bod };
        }


        public override List<Parametr> VratParametryProVypocet()
        {
            // Radius and layer go to computation; the DXF conversion later reads the radius
            // result.
            return new List<Parametr>() { Polomer, Hladina };
        }


        public override string VratTypZadaniPopis()
        {
            return VratTypZadaniPopis(Zadani);
        }


        /// <summary>
        /// Static, so it needs no circle instance; every mode other than eStredPolomer gives a
        /// dash.
        /// </summary>
        public static string VratTypZadaniPopis(EntitaKruzniceZadani zadani)
        {
            if (zadani == EntitaKruzniceZadani.eStredPolomer)
                return "Střed, poloměr";
            else
                return "-";
        }


        public override List<String> VratPoleUdajuProZobrazeni(bool bVzorce)
        {
            List<String> udaje = new List<string>();
            Bod.PridatBodHodnotySloupceDoPole(bVzorce, udaje);
            // The radius adds one column after the centre's columns, matching the Poloměr label
            // added after the centre labels.
            udaje.Add(bVzorce == true ? Polomer.Vzorec : Polomer.VratitVysledekJakoRetezec());
            return udaje;
        }


        public override List<string> VratPopisyPoleUdajuProZobrazeni()
        {
            List<String> popisy = new List<string>();
            Bod.PridatBodPopisySloupceDoPole("Střed", popisy);
            popisy.Add("Poloměr");
            return popisy;
        }


        public override Entita Kopie()
        {
            // New EntitaBod and Parametr instances are built from the current ones, while Zadani
            // is copied as a value.
            Entita kopie = new EntitaKruznice(new EntitaBod(this.Bod), new Parametr(this.Polomer), this.Zadani, new Parametr(this.PodminkaPlatnosti), 
                new Parametr(this.Hladina), this.Komentar, this.Region);
            return kopie;
        }


    }
}
