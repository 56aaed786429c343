// STAND-IN: a local replacement for the vendor's web service that bradelix (webKomunikace) posts to.
// It is not the vendor's service. It listens on 127.0.0.1 only and answers the three requests:
//   akce:noveverze      -> the rows of its own version list (file of "number<TAB>description" lines)
//                          whose number is greater than verzeod, as "number<TAB>description" lines;
//   akce:existenceuctu,
//   akce:novaregistrace -> licence-server requests: always refused with "ERROR<TAB>key".
// Start: mono SluzbaDodavatele.exe [port=8089] [version list=verze.txt beside the exe]
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace SluzbaDodavatele
{
    public class Sluzba
    {
        public const string E_ODMITNUTO = "E_REGISTRACE_ODMITNUTA";

        HttpListener m_listener = new HttpListener();
        string m_cestaVerzi;

        public Sluzba(int port, string cestaVerzi)
        {
            m_cestaVerzi = cestaVerzi;
            m_listener.Prefixes.Add(String.Format("http://127.0.0.1:{0}/", port));
        }

        public void Spustit()
        {
            m_listener.Start();
            Thread vlakno = new Thread(Obsluha);
            vlakno.IsBackground = true;
            vlakno.Start();
        }

        public void Zastavit()
        {
            m_listener.Close();
        }

        void Obsluha()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext kontext;
                try
                {
                    kontext = m_listener.GetContext();
                }
                catch
                {
                    return;
                }
                string odpoved;
                using (StreamReader sr = new StreamReader(kontext.Request.InputStream, Encoding.UTF8))
                {
                    odpoved = Odpovez(sr.ReadToEnd());
                }
                byte[] data = Encoding.UTF8.GetBytes(odpoved);
                kontext.Response.ContentType = "text/plain; charset=utf-8";
                kontext.Response.ContentLength64 = data.Length;
                kontext.Response.OutputStream.Write(data, 0, data.Length);
                kontext.Response.Close();
            }
        }

        /// <summary>
        /// Tělo požadavku jsou řádky "klic:hodnota".
        /// </summary>
        string Odpovez(string pozadavek)
        {
            Hashtable hodnoty = new Hashtable();
            foreach (string radek in pozadavek.Split('\n'))
            {
                int i = radek.IndexOf(':');
                if (i > 0)
                    hodnoty[radek.Substring(0, i)] = radek.Substring(i + 1).TrimEnd('\r');
            }

            string akce = (string)hodnoty["akce"];
            if (akce != "noveverze")
                return "ERROR\t" + E_ODMITNUTO;

            int verzeOd = CisloVerze((string)hodnoty["verzeod"]);
            StringBuilder sb = new StringBuilder();
            foreach (string radek in File.ReadAllLines(m_cestaVerzi))
            {
                string[] sloupce = radek.Split('\t');
                if (sloupce.Length >= 2 && CisloVerze(sloupce[0]) > verzeOd)
                    sb.Append(sloupce[0] + "\t" + sloupce[1] + "\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// "16", "016" i "v016.01.10" dávají 16; nečíselný text 0.
        /// </summary>
        static int CisloVerze(string text)
        {
            string s = (text ?? "").Trim().TrimStart('v').Split('.')[0];
            int cislo;
            return Int32.TryParse(s, out cislo) ? cislo : 0;
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? Int32.Parse(args[0]) : 8089;
            string cesta = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "verze.txt");
            Sluzba sluzba = new Sluzba(port, cesta);
            sluzba.Spustit();
            Console.WriteLine("Stand-in vendor service on http://127.0.0.1:{0}/ (versions: {1})", port, cesta);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
