using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace evriVan
{
    /// <summary>
    /// Abstraktní třída pro entitu ve schématu
    /// </summary>
    public abstract class Entita
    {
        /// Uložení Začátek entity schématu
        public const String UKLADANI_START = "[ENTITA_START]";
        /// Uložení Konec entity schématu
        public const String UKLADANI_KONEC = "[ENTITA_KONEC]";

        /// Typ entity
        public TypEntity TypEntity;
        /// Hladina entity
        public Parametr Hladina;
        /// Pozice bodu entity
        public EntitaBod Bod;
        /// Podmínka platnosti entity
        public Parametr PodminkaPlatnosti;
        /// Komentář
        public String Komentar = "";
        /// Jméno regionu        
        public string Region = "";


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="bod">Bod</param>
        /// <param name="hladina">Hladina entity</param>
        /// <param name="podminkaPlatnosti">Podmínka platnosti</param>
        /// <param name="komentar">Komentář</param>
        public Entita(EntitaBod bod, Parametr hladina, Parametr podminkaPlatnosti, String komentar, String region)                        
        {
            // TypEntity is not set here. Every subclass must set it in its own constructor,
            // because the saved TYP line is written from it.
            Hladina = hladina;            
            Bod = bod;
            PodminkaPlatnosti = podminkaPlatnosti;
            Komentar = komentar;     
            Region = region;
        }

        /// Název entity
        public virtual string Nazev()
        {
            // Subclasses override this with their own display name; "Entita" is only the fallback.
            return "Entita";
        }

        /// <summary>
        /// Konvertování do entity DXF
        /// </summary>
        public abstract object KonvertovatDoObjektuDxf(Matrix transMatice, float meritko, ref BodXY bod0ProRelativni);
        /// <summary>
        /// Vrací znakový řetězec s informací o entitě pro uložení do textového souboru
        /// </summary>
        public abstract string VratInfoProUlozeni();
        /// <summary>
        /// Načítání informací o entitě ze souboru
        /// </summary>
        public abstract void NacistZeSouboru(ArrayList data);
        /// <summary>
        /// Vrací bod, podle něhož se mají relativně posunovat entity
        /// </summary>
        public abstract EntitaBod VratBodProRelativniPozici();
        /// <summary>
        /// Vrací pole objektů Bod, se vší se hýbe relativně
        /// </summary>
        public abstract List<EntitaBod> VratBodyProVypocet();
        /// <summary>
        /// Vrací pole parametrů podle nichž se vypočítávají souřadnice entity
        /// </summary>
        public abstract List<Parametr> VratParametryProVypocet();
        /// <summary>
        /// Kopie entity
        /// </summary>
        public abstract Entita Kopie();
        /// <summary>
        /// Vrací text popisující typ zadání
        /// </summary>
        public abstract string VratTypZadaniPopis();
        /// <summary>
        /// Vrací pole údajů udětu entity
        /// </summary>
        public abstract List<String> VratPoleUdajuProZobrazeni(bool bVzorce);
        /// <summary>
        /// Vrací pole popisků údajů o entitě
        /// </summary>
        public abstract List<String> VratPopisyPoleUdajuProZobrazeni();

        /// <summary>
        /// Výpočet vzdálenosti dvou bodů
        /// </summary>
        /// <param name="x1">První bod</param>
        /// <param name="y1">První bod</param>
        /// <param name="x2">Druhý bod</param>
        /// <param name="y2">Druhý bod</param>
        /// <returns></returns>
        public double VratVzdalenostBodu(double x1, double y1, double x2, double y2)
        {
            // Plain Euclidean distance; for example, (0,0) and (3,4) give 5. Swapping the two
            // points gives the same result.
            return Math.Sqrt(Global.ToDouble(x2 - x1) * Global.ToDouble(x2 - x1) + Global.ToDouble(y2 - y1) * Global.ToDouble(y2 - y1));
        }

        /// <summary>
        /// Vrací objekt entity podle parametrů načtených ze souboru
        /// </summary>
        /// <param name="typEntity">Typ entity, import z TypEntita + navíc komentář pro start a konec</param>
        /// <param name="dataEntita">Pole načtených znakových řetezců</param>
        public static Entita EntitaZeSouboru(string typEntity, ArrayList dataEntita)
        {
            // typEntity is matched against the enum member names, so renaming a TypEntity member
            // stops files saved under the old name from loading. Each branch builds an entity from
            // placeholder values and then lets NacistZeSouboru overwrite whatever fields the data
            // holds. Fields absent from the data keep the placeholders.
            if (typEntity == TypEntity.eCara.ToString())
            {
                EntitaCara entita = new EntitaCara(EntitaBod.BodKartez("0", "0"), EntitaBod.BodKartez("0", "0"), Parametr.VytvorPlatnouPodminkuPlatnosti(),
                    new Parametr(TypParametru.eParametr, "", "", "", false, false), "", "");
                entita.NacistZeSouboru(dataEntita);
                return entita;
            }
            else if (typEntity == TypEntity.eKruznice.ToString())
            {
                EntitaKruznice entita = new EntitaKruznice(EntitaBod.BodKartez("0", "0"), new Parametr(TypParametru.eParametr, "", "0", "", false, false), EntitaKruzniceZadani.eStredPolomer, Parametr.VytvorPlatnouPodminkuPlatnosti(),
                    new Parametr(TypParametru.eParametr, "", "", "", false, false), "", "");
                entita.NacistZeSouboru(dataEntita);
                return entita;
            }
            if (typEntity == TypEntity.eOblouk.ToString())
            {
                EntitaOblouk entita = new EntitaOblouk(Parametr.VytvorPlatnouPodminkuPlatnosti(),
                    new Parametr(TypParametru.eParametr, "", "", "", false, false), "", "");
                entita.NacistZeSouboru(dataEntita);
                return entita;
            }
            else if (typEntity == TypEntity.eMatice.ToString())
            {
                EntitaMatice entita = new EntitaMatice(new Parametr(TypParametru.eParametr, "", "0", "", false, false), new Parametr(TypParametru.eParametr, "", "0", "", false, false),
                    new Parametr(TypParametru.eParametr, "", "0", "", false, false), false, Parametr.VytvorPlatnouPodminkuPlatnosti(), "");
                entita.NacistZeSouboru(dataEntita);
                return entita;
            }            
            else if (typEntity == TypEntity.eText.ToString())
            {
                EntitaText entita = new EntitaText(EntitaBod.BodKartez("0", "0"), new Parametr(TypParametru.eParametr, "", "", "", false, false), new Parametr(TypParametru.eParametr, "", "0", "", false, false),
                    new Parametr(TypParametru.eParametr, "", "0", "", false, false), new Parametr(TypParametru.eParametr, "", "0", "", false, false), PosicePocatkuTextu.eLeft, false,
                    false, false, Parametr.VytvorPlatnouPodminkuPlatnosti(), new Parametr(TypParametru.eParametr, "", "", "", false, false), "");
                entita.NacistZeSouboru(dataEntita);
                return entita;
            }
            else if (typEntity == TypEntity.eBlok.ToString())
            {
                // The scale placeholder is built with "1" rather than the "0" used for rotation.
                // It remains if the data has no MERITKO line.
                EntitaBlok entita = new EntitaBlok(EntitaBod.BodKartez("0", "0"), new Parametr(TypParametru.eParametr, "", "1", "", false, false), new Parametr(TypParametru.eParametr, "", "0", "", false, false), "", EntitaBlokZadani.ePoziceMeritko, Parametr.VytvorPlatnouPodminkuPlatnosti(),
                    "");
                entita.NacistZeSouboru(dataEntita);
                return entita;
            }
            
            // Unknown names and types without a branch here return null, so callers must check the
            // result before use.
            return null;
        }

    }
}
