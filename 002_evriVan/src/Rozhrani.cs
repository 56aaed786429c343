namespace evriVan
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Veličina s jednotkami a převody (rodina jednotek). Instance vrací jednotky.VratJednotky.
    /// </summary>
    public interface IJednotky
    {
        /// <summary>Klíče jednotek.</summary>
        ArrayList NazvyJednotek { get; }
        /// <summary>Klíč jednotky → popis.</summary>
        Hashtable Popisy { get; }
        /// <summary>Jednotka SI, přes kterou jdou převody.</summary>
        string JmenoSIjednotky { get; }
        /// <summary>Klíč veličiny ve VratJednotky ("OBSAH", "CAS", ...).</summary>
        string Typ { get; }
        /// <summary>Převod hodnoty; 0 při zakázaných převodech, -9999 pro neznámou jednotku.</summary>
        double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota);
        /// <summary>Zaokrouhlení pro zobrazení.</summary>
        double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob);
    }

    /// <summary>
    /// Vytvořená výstupní položka (VystupPolozka, VystupPolozkaPriloha).
    /// </summary>
    public interface IVystupPolozka
    {
        bool bCModeluNove { get; }
        bool bCVykresuNove { get; }
        DateTime CasVzniku { get; }
        MistoUdalosti MistoDefinice { get; }
        TypVystupniPolozky TypVystupniPolozky { get; }
        string Vysledek { get; }
        string VystupPolozkaPopis { get; }
    }

    /// <summary>
    /// Správa seznamu databází unikátních čísel (implementace dbWorkTxt).
    /// </summary>
    internal interface IdbWork
    {
        bool OtevriSeznamDatabazi(string cesta, ref Chyby chyby);
        ArrayList VratSeznamDatabazi();
        dbJednaDatabaze VratDatabazi(string jmenoDb);
        bool VymazatDatabazi(string jmenoDb, ref Chyby chyby);
        bool PridejNovouDatabaziZexistSouboru(string cestaKsouboruDb, ref Chyby chyby);
    }

    /// <summary>
    /// Jedna databáze unikátních čísel (implementace dbJednaWorkTxt).
    /// </summary>
    internal interface IjednaDbWork
    {
        bool OtevriDatabazi(string cesta, ref Chyby chyby);
        bool VymazatDatabazi(ref Chyby chyby);
        int VratPosledniObsazeneCislo();
        string VratTypVypoctuCisla();
        UrceniCislaDB VratUrceniCisla();
        bool JeDbZamcena();
        string VratTohoKdoZamkl();
        DateTime VratCasZamceni();
        string VratNazev();
        bool NastavTypVypoctuCisla(string typVypoctu, ref Chyby chyby);
        bool VytvorNovouDatabazi(string cesta, string nazev, int posledniPouziteCislo, string typVypoctu, UrceniCislaDB urceni, int odRozsah, int doRozsah, ref Chyby chyby);
        Dictionary<int, int> VratRozsahy();
        bool NovyRozsah(int odRozsah, int doRozsah, ref Chyby chyby);
        bool EditRozsah(int odRozsahOld, int doRozsahOld, int odRozsahNovy, int doRozsahNovy, ref Chyby chyby);
        bool VymazRozsah(int odRozsah, int doRozsah, ref Chyby chyby);
        bool Zamek(bool bZamknout, string zamkl, ref Chyby chyby);
        bool NastavPosledniPouziteCislo(int iCislo, ref Chyby chyby);
        bool ZapisCisloDoDatabaze(UnikatniCislo cislo, ref Chyby chyby);
        ArrayList VratPoleCiselZapsanychVdatabazi();
    }
}
