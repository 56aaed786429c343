// Plain stand-in for the Solid Edge assembly/drawing controllers and the application manager.
// Solid Edge is not on this machine: opening only checks that the file exists, every other call
// reports "done, nothing to report".
using System.Collections;
using System.IO;

namespace vklSEOvladac
{
    public class SESestava
    {
        public bool Otevrit(string cesta, ArrayList chyby)
        {
            return SEAppManager.Otevrit(cesta, chyby);
        }

        public bool AktualizovatDily(Hashtable mapaPoziciDilu, Hashtable mapaDilyKOdstraneni, ArrayList chyby)
        {
            return true;
        }

        public bool AktualizovatSestavu(ArrayList chyby)
        {
            return true;
        }

        public void Zavrit()
        {
        }
    }

    public class SEVykres
    {
        public bool Otevrit(string cesta, ArrayList chyby)
        {
            return SEAppManager.Otevrit(cesta, chyby);
        }

        public bool KonkretizovatKotyVykresu(Hashtable mapaNazevVlastnosti, ArrayList chyby)
        {
            return true;
        }

        public bool AktualizovatVykres(ArrayList chyby)
        {
            return true;
        }

        public bool AktualizovatMeritkoVykresu(string meritko, ArrayList chyby)
        {
            return true;
        }

        public void Zavrit()
        {
        }
    }

    public static class SEAppManager
    {
        public static void ZavritApp()
        {
        }

        internal static bool Otevrit(string cesta, ArrayList chyby)
        {
            if (File.Exists(cesta.Replace('\\', Path.DirectorySeparatorChar)))
                return true;
            chyby.Add("Soubor '" + cesta + "' neexistuje.");
            return false;
        }
    }
}
