/*
 * Wraps one object placed in a Schranka together with its MistoUdalosti, and converts it to and
 * from the saved text format. VratRetezecProUlozeni frames the object's own VratInfoProUlozeni
 * text between the OBJEKT_SCHRANKY markers. After loading, Schranka.NacistZeSouboru hands the
 * lines between those markers to VytvoritInstanciZeSouboru, which picks a loader by box type.
 * VratPopisObjektu builds a short display label by testing the runtime type.
 */
using System;
using System.Text;

namespace evriVan
{
    public class SchrankaObjekt
    {
        /// <summary>
        /// Internal so that Schranka.NacistZeSouboru can recognise item boundaries. They are
        /// compared in plain form there, but written here through Sifrovani.ZasifrujRetezec.
        /// </summary>
        internal const string UKLADANI_OBJ_SCHRANKY_START = "OBJEKT_SCHRANKY";
        internal const string UKLADANI_OBJ_SCHRANKY_KONEC = "KONEC_OBJEKT_SCHRANKY";
        
        object m_objekt;
        /// <summary>
        /// Items rebuilt from a file always have null here, because VytvoritInstanciZeSouboru
        /// passes null.
        /// </summary>
        MistoUdalosti m_mistoDef;

        public SchrankaObjekt(object objekt, MistoUdalosti mistoDef)
        {
            m_objekt = objekt;
            m_mistoDef = mistoDef;
        }

        /// <summary>
        /// Label built from the first matching runtime type. Priloha, Graf and any other type have
        /// no branch and give an empty string.
        /// </summary>
        public string VratPopisObjektu()
        {
            string pom = "";
            if (m_objekt is Parametr)
            {
                Parametr par1 = (Parametr)m_objekt;
                pom += (Parametr.VratPopisTypParametru(par1.TypParam) + " '" + par1.Nazev + "'");
            }
            else if (m_objekt is CadSoubor)
            {
                CadSoubor cs1 = (CadSoubor)m_objekt;
                pom += (cs1.PopisTypuSouboru + " '" + cs1.CestaVcADVKnihovne() + "'");
            }
            else if (m_objekt is TabulkaVeSkupine)
            {
                TabulkaVeSkupine tab1 = (TabulkaVeSkupine)m_objekt;
                pom += "Tabulka '" + tab1.CestaKTabulceVKnihovne + "'";
            }
            else if (m_objekt is Entita)
            {
                Entita ent = (Entita)m_objekt;
                // VratTypZadaniPopis is called twice. When it is non-empty, the label gets the
                // form "Name(zadání X)".
                if (ent.VratTypZadaniPopis() != "")
                {
                    pom += (ent.Nazev() + "(zadání " + ent.VratTypZadaniPopis() + ")");
                }
                else
                {
                    pom += (ent.Nazev());
                }
            }
            else if (m_objekt is SchemataRegion)
            {
                SchemataRegion reg1 = (SchemataRegion)m_objekt;
                pom += ("Region " + reg1.Nazev);
            }
            return pom;
        }

        public object Objekt
        {
            get { return m_objekt; }
        }

        public MistoUdalosti Misto
        {
            get { return m_mistoDef; }
        }

        /// <summary>
        /// Produces the marker line, the object's VratInfoProUlozeni text, and the end marker line,
        /// each ending in "\r\n". An object of a type not listed gives only the two markers, which
        /// reloads as an empty data block. Unlike the markers, the object's own text is not passed
        /// through Sifrovani here.
        /// </summary>
        internal string VratRetezecProUlozeni()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_OBJ_SCHRANKY_START));
            sb.Append("\r\n");

            if (m_objekt is Parametr)
            {
                sb.Append(((Parametr)m_objekt).VratInfoProUlozeni() + "\r\n");
            }
            else if (m_objekt is CadSoubor)
            {
                sb.Append(((CadSoubor)m_objekt).VratInfoProUlozeni() + "\r\n");
            }
            else if (m_objekt is Priloha)
            {
                sb.Append(((Priloha)m_objekt).VratInfoProUlozeni() + "\r\n");
            }
            else if (m_objekt is TabulkaVeSkupine)
            {
                sb.Append(((TabulkaVeSkupine)m_objekt).VratInfoProUlozeni() + "\r\n");
            }
            else if (m_objekt is Entita)
            {
                sb.Append(((Entita)m_objekt).VratInfoProUlozeni() + "\r\n");
            }
            else if (m_objekt is SchemataRegion)
            {
                sb.Append(((SchemataRegion)m_objekt).VratInfoProUlozeni() + "\r\n");
            }
            else if (m_objekt is Graf)
            {
                sb.Append(((Graf)m_objekt).VratInfoProUlozeni() + "\r\n");
            }

            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_OBJ_SCHRANKY_KONEC));
            sb.Append("\r\n");


            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds one object from a block's lines according to the box type, not the object's
        /// runtime type. The result may be null (see the last line), and Schranka.NacistZeSouboru
        /// then skips it. Every result has a null MistoUdalosti.
        /// </summary>
        internal static SchrankaObjekt VytvoritInstanciZeSouboru(System.Collections.ArrayList udaje, 
                                                TypSchranky proTypSchranky, SeznamTypuVlastnosti seznamTypuVlasnosti)
        {
            if (proTypSchranky == TypSchranky.eParametry)
            {
                return new SchrankaObjekt(Parametr.Nacitani(udaje, seznamTypuVlasnosti), null);
            }
            else if (proTypSchranky == TypSchranky.eVlastnosti)
            {
                // Properties are stored as Parametr objects, so they load exactly like parameters.
                return new SchrankaObjekt(Parametr.Nacitani(udaje, seznamTypuVlasnosti), null);
            }
            else if (proTypSchranky == TypSchranky.eCADSoubory)
            {
                // Lines become a key/value map split on tab. "A\tB" gives A→B, "A\tB\tC" and lines
                // without a tab are skipped, and when a key repeats the first value wins.
                System.Collections.Hashtable mapa = new System.Collections.Hashtable();
                foreach (string radkaOriginalni in udaje)
                {
                    string[] potr = radkaOriginalni.Split(new string[] { "\t" }, StringSplitOptions.None);
                    if ((potr.Length == 2) && (mapa.ContainsKey(potr[0]) == false))
                    {
                        mapa.Add(potr[0], potr[1]);
                    }
                }
                // A fresh Chyby is created and not kept, so errors recorded during loading are not
                // passed back to the caller.
                return new SchrankaObjekt(CadSoubor.NactiCadSoubor(mapa, null, new Chyby()), null);
            }
            else if (proTypSchranky == TypSchranky.eDXFSoubory)
            {
                System.Collections.Hashtable mapa = new System.Collections.Hashtable();
                foreach (string radkaOriginalni in udaje)
                {
                    string[] potr = radkaOriginalni.Split(new string[] { "\t" }, StringSplitOptions.None);
                    if ((potr.Length == 2) && (mapa.ContainsKey(potr[0]) == false))
                    {
                        mapa.Add(potr[0], potr[1]);
                    }
                }
                return new SchrankaObjekt(CadSoubor.NactiCadSoubor(mapa, null, new Chyby()), null);
            }
            else if (proTypSchranky == TypSchranky.eTabulky)
            {
                return new SchrankaObjekt(
                    TabulkaVeSkupine.VytvoritTabulkuVeSkupineZeSouboru(udaje), null);
            }
            else if (proTypSchranky == TypSchranky.ePrilohy)
            {
                System.Collections.Hashtable mapa = new System.Collections.Hashtable();
                foreach (string radkaOriginalni in udaje)
                {
                    string[] potr = radkaOriginalni.Split(new string[] { "\t" }, StringSplitOptions.None);
                    if ((potr.Length == 2) && (mapa.ContainsKey(potr[0]) == false))
                    {
                        mapa.Add(potr[0], potr[1]);
                    }
                }
                return new SchrankaObjekt(Priloha.NactiPrilohu(mapa, null, new Chyby()), null);
            }
            else if (proTypSchranky == TypSchranky.eEntity)
            {
                // Scans for the first [ENTITA_START] line and collects the lines after it until
                // [ENTITA_KONEC]. Lines before the start marker are ignored.
                for (int i = 0; i < udaje.Count;i++ )
                {
                    string radkaOriginalni = (string)(udaje[i]);
                    if (radkaOriginalni == "[ENTITA_START]")
                    {
                        System.Collections.ArrayList poleRadkuEntity = new System.Collections.ArrayList();
                        string retTyp = "";
                        i++;
                        for (; i < udaje.Count; i++ )
                        {
                            radkaOriginalni = (string)(udaje[i]);
                            // The TYP line supplies the entity type passed to
                            // Entita.EntitaZeSouboru and is not added to the data lines. If
                            // several TYP lines appear, the last one wins.
                            if (radkaOriginalni.StartsWith("TYP\t"))
                            {
                                string[] potr = radkaOriginalni.Split(new char[] { '\t' });
                                if (potr.Length > 1)
                                {
                                    retTyp = potr[1];
                                }
                            }
                            else if (radkaOriginalni == "[ENTITA_KONEC]")
                            {
                                // Returns on the first complete entity, so any later entity in the
                                // same block is ignored. Without a closing marker, the loops
                                // finish and the method returns null.
                                return new SchrankaObjekt(Entita.EntitaZeSouboru(retTyp, poleRadkuEntity), null);
                            }
                            else
                            {
                                poleRadkuEntity.Add(radkaOriginalni);
                            }
                        }
                    }
                }
            }
            else if (proTypSchranky == TypSchranky.eRegiony)
            {
                for (int i = 0; i < udaje.Count; i++)
                {
                    string radkaOriginalni = (string)(udaje[i]);
                    if (radkaOriginalni == "[REGION_START]")
                    {
                        System.Collections.ArrayList poleRadkuEntity = new System.Collections.ArrayList();
                        i++;
                        for (; i < udaje.Count; i++)
                        {
                            radkaOriginalni = (string)(udaje[i]);
                            if (radkaOriginalni == "[REGION_KONEC]")
                            {
                                // Builds a region with an empty name, empty parameters and false
                                // flags, then lets SchemataRegion.NacistZeSouboru fill it from the
                                // collected lines.
                                SchemataRegion sr = new SchemataRegion("", new Parametr(TypParametru.eParametr, "", "", "", false, false), 
                                                                        false, false, false,
                                                 new Parametr(TypParametru.eParametr, "", "", "", false, false), "");
                                sr.NacistZeSouboru(poleRadkuEntity);
                                return new SchrankaObjekt(sr, null);
                            }
                            else
                            {
                                poleRadkuEntity.Add(radkaOriginalni);
                            }
                        }
                    }
                }
            }
            else if (proTypSchranky == TypSchranky.eGrafy)
            {
                for (int i = 0; i < udaje.Count; i++)
                {
                    string radkaOriginalni = (string)(udaje[i]);
                    if (radkaOriginalni == "[GRAF]")
                    {
                        System.Collections.ArrayList poleRadkuEntity = new System.Collections.ArrayList();
                        i++;
                        for (; i < udaje.Count; i++)
                        {
                            radkaOriginalni = (string)(udaje[i]);
                            if (radkaOriginalni == "[KONEC_GRAF]")
                            {
                                // A Graf is created with a null argument and filled by the static
                                // Graf.Nacitani. Only the first [GRAF]…[KONEC_GRAF] pair is used.
                                Graf graf = new Graf(null);
                                Graf.Nacitani(graf, poleRadkuEntity);
                                return new SchrankaObjekt(graf, null);
                            }
                            else
                            {
                                poleRadkuEntity.Add(radkaOriginalni);
                            }
                        }
                    }
                }
            }
            // Reached for an unknown type, or when an entity, region or graph block lacks its
            // start or end marker.
            return null;
        }
    }
}
