using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using bradelix;

namespace Tests
{
    static class SluzbaVTestu
    {
        /// <summary>
        /// Starts the vendor service's stand-in on a free loopback port with the given version list and points the
        /// program's setting at it.
        /// </summary>
        public static SluzbaDodavatele.Sluzba Spustit(string seznamVerzi)
        {
            string cesta = Path.GetTempFileName();
            File.WriteAllText(cesta, seznamVerzi);
            TcpListener volny = new TcpListener(IPAddress.Loopback, 0);
            volny.Start();
            int port = ((IPEndPoint)volny.LocalEndpoint).Port;
            volny.Stop();
            SluzbaDodavatele.Sluzba sluzba = new SluzbaDodavatele.Sluzba(port, cesta);
            sluzba.Spustit();

            ApplicationSettingsBase nastaveni = (ApplicationSettingsBase)typeof(webKomunikace).Assembly
                .GetType("bradelix.Properties.Settings").GetProperty("Default").GetValue(null);
            nastaveni["UrlWeb"] = String.Format("http://127.0.0.1:{0}/service_https.php", port);
            return sluzba;
        }
    }
}
