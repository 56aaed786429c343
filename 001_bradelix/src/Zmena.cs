namespace bradelix
{
    /// <summary>
    /// Jedna změna ze souboru Data\Strom\zmeny.txt (řádek "cislo, tabulka, kód produktu, hodnota, kniha").
    /// frmAplikace.NactiZmeny je seskupuje podle názvu tabulky; hodnoty řádku nic nečte, proto se neuchovávají.
    /// </summary>
    public class Zmena
    {
        public Zmena(int cislo, string nazevTableName, string kodProduktu, string hodnota, bool bKniha)
        {
        }
    }
}
