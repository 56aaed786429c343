/*
 * Registers property types under two keys at once, a name and a code, and answers lookups by
 * either key. NovaVlastnost is the only way in. It refuses a duplicate name or code and reports
 * the reason through its out string; otherwise it adds the same TypVlastnosti object to both maps,
 * so the maps stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace evriVan
{
  public class SeznamTypuVlastnosti
  {
    Dictionary<string, TypVlastnosti> m_mapaVlastnostiNazev = new Dictionary<string, TypVlastnosti>();
    Hashtable m_mapaVlastnostiKod = new Hashtable();


    public SeznamTypuVlastnosti()
    {
    }

    public ArrayList VratVlastnosti()
    {
      // Returns a new list built from the name map, so a caller that changes the list does not
      // change the registry.
      return new ArrayList(m_mapaVlastnostiNazev.Values);
    }

    internal bool NovaVlastnost(string nazev, string popis, string kod,
      bool bSestavaOvlivnujeCisloVykresu, bool bSestavaOvlivnujeCisloModelu, bool bDilOvlivnujeCisloVykresu, bool bDilOvlivnujeCisloModelu,
      bool bVnorenyScislemOvlivnujeCisloVykresu, bool bVnorenyScislemOvlivnujeCisloModelu, bool bVnorenyBezCislaOvlivnujeCisloVykresu, bool bVnorenyBezCislaOvlivnujeCisloModelu,
      bool bUmistitDoSestavy, bool bUmistitDoDilu, string defaultniHodnota, out string chyba)
    {
      chyba = "";
      // The name check runs before the code check, so when both collide only the name error is
      // reported.
      if (m_mapaVlastnostiNazev.ContainsKey(nazev))
      {
        chyba = "Pokus o zařazení duplicitní vlastnosti (stejný název): " + nazev;
        return false;
      }
      if (m_mapaVlastnostiKod.Contains(kod))
      {
        chyba = "Pokus o zařazení duplicitní vlastnosti (stejný kód): " + kod;
        return false;
      }
      TypVlastnosti typVlastnosti = new TypVlastnosti(nazev, popis, kod,
        bSestavaOvlivnujeCisloVykresu, bSestavaOvlivnujeCisloModelu, bDilOvlivnujeCisloVykresu, bDilOvlivnujeCisloModelu,
        bVnorenyScislemOvlivnujeCisloVykresu, bVnorenyScislemOvlivnujeCisloModelu, bVnorenyBezCislaOvlivnujeCisloVykresu, bVnorenyBezCislaOvlivnujeCisloModelu,
        bUmistitDoSestavy, bUmistitDoDilu, defaultniHodnota);
      m_mapaVlastnostiKod.Add(kod, typVlastnosti);
      m_mapaVlastnostiNazev.Add(nazev, typVlastnosti);
      return true;
    }

    internal TypVlastnosti VratVlastnostDleKodu(string kod)
    {
      TypVlastnosti typVlastnosti = null;
      // Both lookups return null when the key is absent instead of throwing.
      if (m_mapaVlastnostiKod.Contains(kod))
      {
        typVlastnosti = (TypVlastnosti)m_mapaVlastnostiKod[kod];
      }
      return typVlastnosti;
    }


    public TypVlastnosti VratVlastnostDleNazvu(string nazev)
    {
      TypVlastnosti typVlastnosti = null;
      if (m_mapaVlastnostiNazev.ContainsKey(nazev))
      {
        typVlastnosti = m_mapaVlastnostiNazev[nazev];
      }
      return typVlastnosti;
    }
  }
}
