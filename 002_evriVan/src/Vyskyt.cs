/*
 * Vyskyt records one occurrence of something at a MistoUdalosti location, with a TypVyskytu kind
 * and either a Parametr or a piece of text. VratPopis turns the occurrence into a readable Czech
 * description. It branches first on the kind. It then looks at which reference on the location is
 * set, testing Parametr, CadSoubor, Priloha and SkupinaTabulek in that order. Inside the CAD file
 * and attachment cases it compares the location's stored parameter with == against each parameter
 * slot of that object to name the exact use. Any combination it does not recognise yields
 * "Neznámý".
 */
namespace evriVan
{
    public class Vyskyt
    {
        private MistoUdalosti m_misto;
        /// <summary>
        /// Starts as the empty string, so TextSVyskytem returns "" rather than null for occurrences
        /// built with the parameter constructor.
        /// </summary>
        private string m_textSVyskytem = "";
        private TypVyskytu m_typVyskytu;
        private Parametr m_parametrVyskytu;

        /// <summary>
        /// Structured occurrence: the text stays empty and the kind is whatever the caller passes.
        /// </summary>
        public Vyskyt(MistoUdalosti mistoUdalosti, TypVyskytu typVyskytu, Parametr param)
        {
            this.m_misto = mistoUdalosti;
            this.m_typVyskytu = typVyskytu;
            this.m_parametrVyskytu = param;
        }

        /// <summary>
        /// Fixes the kind to eVTextu and leaves ParametrVyskytu null. VratPopis has no branch for
        /// eVTextu, so this occurrence is described as "Neznámý" unless TypVyskytu is changed
        /// later.
        /// </summary>
        public Vyskyt(MistoUdalosti mistoUdalosti, string textSVyskytem)
        {
            this.m_misto = mistoUdalosti;
            this.m_typVyskytu = TypVyskytu.eVTextu;
            this.m_textSVyskytem = textSVyskytem;
        }

        public MistoUdalosti Misto
        {
            get => 
                this.m_misto;
            set => 
                this.m_misto = value;
        }

        public TypVyskytu TypVyskytu
        {
            get => 
                this.m_typVyskytu;
            set => 
                this.m_typVyskytu = value;
        }

        /// <summary>
        /// Reads the current kind and location on every call, so changes made through the Misto and
        /// TypVyskytu setters are reflected. For the two parameter-use kinds, m_misto is
        /// dereferenced without a null check and must be set.
        /// </summary>
        public string VratPopis()
        {
            if (this.m_typVyskytu == TypVyskytu.eDefinice)
            {
                return "Definice";
            }
            if (this.m_typVyskytu == TypVyskytu.ePouzitiParametru)
            {
                // Parametr wins over CadSoubor, Priloha and SkupinaTabulek. A location holding
                // several of them is always described by its parameter. Parameter types not listed
                // below get the generic "Použití v parametru" text.
                if (this.m_misto.Parametr != null)
                {
                    if (this.m_misto.Parametr.TypParam == TypParametru.eNavratovyParametr)
                    {
                        return ("Použití v návratovém parametru " + this.m_misto.Parametr.Nazev);
                    }
                    if (this.m_misto.Parametr.TypParam == TypParametru.ePodminkaPlatnosti)
                    {
                        return ("Použití v podmínce platnosti " + this.m_misto.Parametr.Nazev);
                    }
                    if (this.m_misto.Parametr.TypParam == TypParametru.eVlastnost)
                    {
                        return ("Použití ve vlastnosti " + this.m_misto.Parametr.Nazev);
                    }
                    if (this.m_misto.Parametr.TypParam == TypParametru.eVstupniParamKonstanta)
                    {
                        return ("Použití ve vstupním parametru konstantě " + this.m_misto.Parametr.Nazev);
                    }
                    if (this.m_misto.Parametr.TypParam == TypParametru.eVstupniParamVerejny)
                    {
                        return ("Použití ve vstupním veřejném parametru " + this.m_misto.Parametr.Nazev);
                    }
                    return ("Použití v parametru " + this.m_misto.Parametr.Nazev);
                }
                if (this.m_misto.CadSoubor != null)
                {
                    // The path and scale slots are tested before the DXF-specific slots. A
                    // parameter that sits in one of those slots is named by that slot even in a
                    // DXF document.
                    if (this.m_misto.CadSoubor.ParamCestaRidiciTabulka == this.m_misto.CADSouborParametr)
                    {
                        return "Použití v parametru řídící tabulky pro CAD soubor";
                    }
                    if (this.m_misto.CadSoubor.ParamCestaVKnihovne == this.m_misto.CADSouborParametr)
                    {
                        return "Použití v parametru s cestou na CAD soubor v knihovně";
                    }
                    if (this.m_misto.CadSoubor.ParamVyslednaCesta == this.m_misto.CADSouborParametr)
                    {
                        return "Použití v parametru s výslednou cestou CAD souboru";
                    }
                    if (this.m_misto.CadSoubor.SE_paramMeritkoVykres == this.m_misto.CADSouborParametr)
                    {
                        return "Použití v parametru pro výpočet měřítka výkresu";
                    }
                    // Only DXF documents can report validity condition, X/Y offset or rotation. An
                    // unmatched parameter there becomes the general "used in DXF document" text.
                    if (this.m_misto.CadSoubor.TypPracCadSouboru == TypPracovnihoCadSouboru.eDXFDokument)
                    {
                        if (this.m_misto.CadSoubor.PodminkaPlatnosti == this.m_misto.CADSouborParametr)
                        {
                            return "Použití v podmínce platnosti DXF dokumentu";
                        }
                        if (this.m_misto.CadSoubor.ParametrPosunX == this.m_misto.CADSouborParametr)
                        {
                            return "Použití v posunu X";
                        }
                        if (this.m_misto.CadSoubor.ParametrPosunY == this.m_misto.CADSouborParametr)
                        {
                            return "Použití v posunu Y";
                        }
                        if (this.m_misto.CadSoubor.ParametrRotace == this.m_misto.CADSouborParametr)
                        {
                            return "Použití v rotaci";
                        }
                        return "Použití v DXF dokumentu";
                    }
                    // For a CAD file that is not a DXF document, any parameter matching none of
                    // the four slots above is reported as the file's validity condition.
                    return "Použití v podmínce platnosti CAD souboru";
                }
                if (this.m_misto.Priloha != null)
                {
                    // The attachment's slots are compared against PrilohaParametr, not
                    // CADSouborParametr. Anything unmatched is reported as a general use in the
                    // attachment.
                    if (this.m_misto.Priloha.PodminkaPlatnosti == this.m_misto.PrilohaParametr)
                    {
                        return "Použití v podmínce platnosti přílohy";
                    }
                    if (this.m_misto.Priloha.ParamCestaVKnihovne == this.m_misto.PrilohaParametr)
                    {
                        return "Použití v parametru s cestou na přílohu v knihovně";
                    }
                    if (this.m_misto.Priloha.ParamVyslednaCesta == this.m_misto.PrilohaParametr)
                    {
                        return "Použití v parametru s výslednou cestou přílohy";
                    }
                    return "Použití v příloze";
                }
                // A table group only ever produces the validity-condition text. If none of the
                // four references is set, control falls through to "Neznámý".
                if (this.m_misto.SkupinaTabulek != null)
                {
                    return "Použití v podmínce platnosti tabulky";
                }
            }
            else if (this.m_typVyskytu == TypVyskytu.ePouzitiParametruVPrirazeni)
            {
                // The input-parameter name of a subordinate structure is checked first. Only when
                // it is null does the CAD variable name decide. MistoAplikace.eKonfDXF then
                // selects the DXF wording over the CAD file wording.
                if (this.m_misto.NazevVstupParamPrirazeni != null)
                {
                    return ("Přiřazení do vstupního parametru '" + this.m_misto.NazevVstupParamPrirazeni + "' podřízené struktury");
                }
                if (this.m_misto.CadSouborPromenna != null)
                {
                    if (this.m_misto.MistoAplikace == MistoAplikace.eKonfDXF)
                    {
                        return ("Přiřazení do proměnné '" + this.m_misto.CadSouborPromenna + "' v DXF dokumentu");
                    }
                    return ("Přiřazení do proměnné '" + this.m_misto.CadSouborPromenna + "' v CAD souboru");
                }
            }
            else
            {
                if (this.m_typVyskytu == TypVyskytu.ePouzitiParametruDosazeniDoNej)
                {
                    return "Přiřazení do něj z nadřazené struktury";
                }
                if (this.m_typVyskytu == TypVyskytu.ePouzitiDefDiluSestavy)
                {
                    return "Definice dílu sestavy";
                }
            }
            // Reached for eVTextu and any other kind not listed. It is also reached for the two
            // parameter kinds when no reference they test is set.
            return "Neznámý";
        }

        public string TextSVyskytem =>
            this.m_textSVyskytem;

        public Parametr ParametrVyskytu =>
            this.m_parametrVyskytu;
    }
}
