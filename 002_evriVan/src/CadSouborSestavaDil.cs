namespace evriVan
{
    // třída obsahující soubor .s3s - Sestava
    public class CadSouborSestavaDil
    {
        // parametry dílu v sestavě
        public Parametr ParPozice;		// n. - pozice ve správném pořadí
        public Parametr ParOdstranit;	// n. - odstranit z vývozu

        public string Nazev = "";		// název dílu = název tvoří část uložené cesty

        /// <summary>
        /// Both settings are built from formula text alone; the other Parametr arguments stay empty
        /// or false.
        /// </summary>
        public CadSouborSestavaDil(string nazev, string vzorecPozice, string vzorecOdstranit)
        {
            Nazev = nazev;
            ParPozice = new Parametr(TypParametru.eZadny, "", vzorecPozice, "", false, false);
            ParOdstranit = new Parametr(TypParametru.eZadny, "", vzorecOdstranit, "", false, false);
        }

        public CadSouborSestavaDil(CadSouborSestavaDil kopie)
        {
            Nazev = kopie.Nazev;
            ParPozice = new Parametr(kopie.ParPozice);
            // Copied settings are flagged as not yet calculated, so the copy's formulas get
            // evaluated again.
            ParPozice.Nespocten = true;
            ParOdstranit = new Parametr(kopie.ParOdstranit);
            ParOdstranit.Nespocten = true;
        }

    }

} // konec jmenného prostoru
