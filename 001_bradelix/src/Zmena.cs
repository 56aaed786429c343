namespace bradelix
{
    /// <summary>
    /// Jedna změna ze souboru Data\Strom\zmeny.txt (řádek "cislo, tabulka, kód produktu, hodnota, kniha").
    /// frmAplikace.NactiZmeny je seskupuje podle názvu tabulky.
    /// </summary>
    public class Zmena
    {
        public Zmena(int cislo, string nazevTableName, string kodProduktu, string hodnota, bool bKniha)
        {
            Cislo = cislo;
            NazevTableName = nazevTableName;
            KodProduktu = kodProduktu;
            Hodnota = hodnota;
            Kniha = bKniha;
        }

        public int Cislo { get; }
        public string NazevTableName { get; }
        public string KodProduktu { get; }
        public string Hodnota { get; }
        public bool Kniha { get; }
    }
}
