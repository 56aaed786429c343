/*
 * Keeps a list of distinct calculation type names and formats a drawing number according to one of
 * them. UrciCeleCislo lower-cases the type first, so matching ignores case. One type gives an S or
 * V prefix by node kind, the number, a space and a check character; another gives K plus the
 * number; any other gives the bare number.
 */
using System;
using System.Collections;

namespace evriVan
{
  public class SeznamTypuVypoctuCiselVdb
	{
	  ArrayList m_poleTypuVypoctu = new ArrayList();
      
    public SeznamTypuVypoctuCiselVdb()
    {    }

    public void NovyVypocet(string jmenoVypoctu)
    {
      // Empty names are ignored, and a name already in the list is not added a second time.
      if (jmenoVypoctu.Length == 0) return;

      for (int i = 0; i < m_poleTypuVypoctu.Count; i++)
      {
        if (m_poleTypuVypoctu[i].ToString() == jmenoVypoctu) return;
      }
      m_poleTypuVypoctu.Add(jmenoVypoctu);
    }

    public ArrayList TypyVypoctu
    {
      get
      {
        return m_poleTypuVypoctu;
      }
    }

    public string UrciCeleCislo(int cislo, string typVypoctu, TypUzlu typUzlu)
    {

      typVypoctu = typVypoctu.ToLower();
      if (typVypoctu == "teltaria")
      {
        string prefix = "";
        if (typUzlu == TypUzlu.eSestava)
        {
          prefix = "S";
        }
        else if (typUzlu == TypUzlu.eDil)
        {
          prefix = "V";
        }
        return prefix + cislo + " " + KodCislaVykresuDleTELTARIA(cislo.ToString());
      }
      else if (typVypoctu == "sylavio1")
      {
        return "K" + cislo;
      }
      return cislo.ToString();
    }




    private string KodCislaVykresuDleTELTARIA(string zakladCisla)
    {
        int dlzka_cisla, i, suma, n, s, m, pomn;
        string kod;

        dlzka_cisla = zakladCisla.Length;
        // Digits are read right to left with weights 2, 4, 8 and so on. For "12" the sum is 2*2 +
        // 1*4 = 8, and 8 mod 11 is 8, so the code is 11 - 8 = 3; a remainder of 0 gives "0" and 1
        // gives "&".
        for (i = dlzka_cisla - 1, suma = 0, pomn = 2; i >= 0; i--)
        {
            n = Convert.ToInt32(zakladCisla.Substring(i, 1), 10);
            suma = suma + (pomn * n);
            pomn = 2 * pomn;
        }

        m = suma % 11;
        switch (m)
        {
            case 0:
                kod = "0";
                break;
            case 1:
                kod = "&";
                break;
            default:
                kod = (11 - m).ToString();
                break;
        }

        return kod;
    }
    }
}
