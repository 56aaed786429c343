/*
 * ZavislostNaParametru describes one dependency source. It is either a Parametr, or a CAD file
 * assignment variable together with an assembly part name, and it is tied to the location where it
 * was defined. The constructor used leaves the other source's fields null. Zavislosti starts empty
 * and is exposed as the live ArrayList, so callers add the dependent entries to it directly.
 */
namespace evriVan
{
    using System.Collections;

    public class ZavislostNaParametru
    {
        private Parametr m_parametr;
        private string m_promCADSouborPrirazeni;
        private ArrayList m_zavisleParametry;
        private MistoUdalosti m_mistoDef;
        private string m_nazevDiluSestavy;

        public ZavislostNaParametru(Parametr par, MistoUdalosti mistoDef)
        {
            this.m_parametr = par;
            this.m_zavisleParametry = new ArrayList();
            this.m_mistoDef = mistoDef;
        }

        public ZavislostNaParametru(string promCADSouborPrirazeni, string nazevDiluSestavy, MistoUdalosti mistoDef)
        {
            this.m_promCADSouborPrirazeni = promCADSouborPrirazeni;
            this.m_nazevDiluSestavy = nazevDiluSestavy;
            this.m_zavisleParametry = new ArrayList();
            this.m_mistoDef = mistoDef;
        }

        public string NazevDiluSestavy =>
            this.m_nazevDiluSestavy;

        public Parametr Parametr =>
            this.m_parametr;

        public string PromCADSouborPrirazeni =>
            this.m_promCADSouborPrirazeni;

        public ArrayList Zavislosti =>
            this.m_zavisleParametry;

        public MistoUdalosti Misto =>
            this.m_mistoDef;
    }
}
