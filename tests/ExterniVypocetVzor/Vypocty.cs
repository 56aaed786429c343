// Test-only external calculation DLL: public static methods marked with the vklExterniFunkce attributes.
using vklExterniFunkce;

namespace ExterniVypocetVzor
{
    public class Vypocty
    {
        [vklFunkce(Nazev = "PLOCHA", Popis = "Plocha obdélníku", Autor = "test")]
        [return: vklReturn(Nazev = "S", Popis = "Plocha")]
        public static double Plocha([vklParametr(Nazev = "A", Popis = "Šířka")] double a, [vklParametr(Nazev = "B", Popis = "Výška")] double b)
        {
            return a * b;
        }

        [vklFunkce(Nazev = "PI", Popis = "Konstanta bez parametrů", Autor = "test")]
        public static double Pi()
        {
            return 3.5;
        }

        // Bez atributu: není funkcí externího výpočtu.
        public static double Obvod(double a, double b)
        {
            return 2 * (a + b);
        }
    }
}
