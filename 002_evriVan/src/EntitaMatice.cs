/*
 * Represents a transformation entry made of X shift, Y shift and rotation parameters plus a flag,
 * bPrirustek, and not something drawn. It produces no DXF object, gives no points to computation,
 * and reports its three parameters for computation and display. Its saved form and loader cover
 * the three formulas, the validity condition, the flag and the comment, with no layer, region or
 * point.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Drawing.Drawing2D;

namespace evriVan
{
    /// <summary>
    /// Objekt, který ovlivňuje umístění dalších entit ve schématu a mění se podle kontextu uzlu v získávání dat.
    /// Jeho vliv končí až na konci konkrétního uzlu.
    /// Transformuje se pomocí transformace definované v neobrazovém modulu daného uzlu.
    /// </summary>
    public class EntitaMatice : Entita
    {
        public Parametr PosunX, PosunY, Rotace;
        public Boolean bPrirustek;


        public EntitaMatice(Parametr parPosunX, Parametr parPosunY, Parametr parRotace, Boolean bPrirustek,
            Parametr podminkaPlatnosti, String komentar)
            : base(EntitaBod.BodKartez(), null, podminkaPlatnosti, komentar, "")
        {
            PosunX = parPosunX;
            PosunY = parPosunY;
            Rotace = parRotace;
            this.TypEntity = TypEntity.eMatice;
            this.bPrirustek = bPrirustek;
        }


        public override Object KonvertovatDoObjektuDxf(Matrix transMatice, float meritko, ref BodXY bod0ProRelativni)
        {
            // Returns null instead of a drawing object and leaves bod0ProRelativni unchanged for
            // the next entity.
            return null;
        }


        public override string Nazev()
        {
            return "Trans.matice";
        }


        public override string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("TYP\t" + TypEntity) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("POSUNX\t" + PosunX.Vzorec) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("POSUNY\t" + PosunY.Vzorec) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("ROTACE\t" + Rotace.Vzorec) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("PODMINKA\t" + PodminkaPlatnosti.Vzorec) + "\r\n");
            // The flag is stored as 1 or 0.
            sb.Append(Sifrovani.ZasifrujRetezec("bPRIDAT\t" + (bPrirustek == true ? "1" : "0")) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec("KOMENTAR\t" + Komentar) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return sb.ToString();
        }


        public override void NacistZeSouboru(System.Collections.ArrayList data)
        {
            // Each line is matched by the text before its first tab. Lines with no matching key,
            // such as TYP, are skipped, and any bPRIDAT value other than 1 reads as false.
            for (int i = 0; i < data.Count; i++)
            {
                string[] dilci = (data[i] + "").Split('\t');
                if (dilci[0] == "PODMINKA") PodminkaPlatnosti.Vzorec = dilci[1];
                else if (dilci[0] == "POSUNX") PosunX.Vzorec = dilci[1];
                else if (dilci[0] == "POSUNY") PosunY.Vzorec = dilci[1];
                else if (dilci[0] == "ROTACE") Rotace.Vzorec = dilci[1];
                else if (dilci[0] == "bPRIDAT") bPrirustek = dilci[1] == "1";
                else if (dilci[0] == "KOMENTAR") Komentar = dilci[1];
            }
        }


        public override EntitaBod VratBodProRelativniPozici()
        {
            // A new point from BodKartez is returned on each call, not a stored one.
            return EntitaBod.BodKartez();
        }


        public override List<EntitaBod> VratBodyProVypocet()
        {
            return new List<EntitaBod>();
        }


        public override List<Parametr> VratParametryProVypocet()
        {
            // Same order as the display columns: shift X, shift Y, rotation.
            return new List<Parametr>() { PosunX, PosunY, Rotace };
        }


        public override string VratTypZadaniPopis()
        { return ""; }


        public override List<String> VratPoleUdajuProZobrazeni(bool bVzorce)
        {
            List<String> udaje = new List<string>();
            udaje.Add(bVzorce == true ? PosunX.Vzorec : PosunX.VratitVysledekJakoRetezec());
            udaje.Add(bVzorce == true ? PosunY.Vzorec : PosunY.VratitVysledekJakoRetezec());
            udaje.Add(bVzorce == true ? Rotace.Vzorec : Rotace.VratitVysledekJakoRetezec());
            return udaje;
        }


        public override List<string> VratPopisyPoleUdajuProZobrazeni()
        {
            List<String> popisy = new List<string>();
            popisy.Add("Posun X");
            popisy.Add("Posun Y");
            popisy.Add("Rotace [°]");
            return popisy;
        }


        public override Entita Kopie()
        {
            // The three parameters and the condition are rebuilt as new Parametr instances, and
            // the flag is copied by value. The constructor again gives the copy a null layer and
            // an empty region.
            Entita kopie = new EntitaMatice(new Parametr(this.PosunX), new Parametr(this.PosunY), new Parametr(this.Rotace), bPrirustek,
                    new Parametr(this.PodminkaPlatnosti), this.Komentar);
            return kopie;
        }
    }
}
