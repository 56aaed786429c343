using System.IO;
using bradelix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings' init file: written beside the program with -modinstal, read into the registry on a normal start.
    /// </summary>
    public class PodporaTests
    {
        [Fact]
        public void Nastaveni_InitSouborTamIZpet()
        {
            string hodnota = "", puvodniJazyk = "";
            Nastaveni.NactiUdaj("jazyk", ref puvodniJazyk);

            // -modinstal: each stored value also goes into the init file, one line per key.
            string init = Path.Combine(Path.GetDirectoryName(typeof(Nastaveni).Assembly.Location), "bradelix_init.txt");
            File.Delete(init);
            Nastaveni.bUkladatRegDoInit = true;
            try
            {
                Nastaveni.UlozUdaj("jazyk", "NJ");
                Nastaveni.UlozUdaj("jazyk", "CJ");
            }
            finally
            {
                Nastaveni.bUkladatRegDoInit = false;
            }
            Assert.Equal(new[] { "jazyk\tCJ" }, File.ReadAllLines(init));

            // Normal start: the init file's values go back into the registry, licence values never.
            try
            {
                Nastaveni.UlozUdaj("jazyk", "AJ");
                File.AppendAllText(init, "kod\t636000000000000000\n");
                Nastaveni.NacistInitSoubor();
                Nastaveni.NactiUdaj("jazyk", ref hodnota);
                Assert.Equal("CJ", hodnota);
                string kod = "";
                Nastaveni.NactiUdaj("kod", ref kod);
                Assert.Equal("", kod);
            }
            finally
            {
                File.Delete(init);
                Nastaveni.UlozUdaj("jazyk", puvodniJazyk);
            }
        }
    }
}
