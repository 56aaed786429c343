/*
 * Tests unit conversion and rounding, with each IJednotky fetched from the jednotky factory by its
 * quantity key, as callers fetch it. VratHodnotu takes the target unit first, then the source
 * unit, then the value. The checks cover factor conversions both ways, temperature conversion by
 * offset, unit keys that differ from their display names, the -9999 result for unknown units, and
 * per-unit rounding in BRADELIX mode compared against Global.Zaokrouhleni in the other cases.
 */
using evriVan;
using Xunit;

namespace Tests
{
    public class JednotkyTests
    {
        // Jednotky as the callers get them: by factory key from jednotky.VratJednotky.
        [Theory]
        [InlineData("PRUTOK", "m3h", "l/s", 36, 10)]
        [InlineData("OBSAH", "sqft", "m2", 1, 0.09290304)]
        [InlineData("TLAK", "mmH2O", "Pa", 1, 9.80665)]
        public void FaktorovyPrevodATamAZpet(string typ, string z, string na, double hodnota, double ocekavano)
        {
            IJednotky j = jednotky.VratJednotky(typ);
            // For example, 36 m3/h becomes 10 l/s because 36000 l / 3600 s = 10. Converting back
            // with the units swapped must restore 36 to nine decimals.
            double prevedeno = j.VratHodnotu(na, z, hodnota);
            Assert.Equal(ocekavano, prevedeno, 9);
            Assert.Equal(hodnota, j.VratHodnotu(z, na, prevedeno), 9);
        }

        [Fact]
        public void KodHlavnihoProgramuAZobrazenyKlicJsouTataJednotka()
        {
            // The same number comes back unchanged, which shows that the display form and its key
            // name the same unit.
            Assert.Equal(36, jednotky.VratJednotky("PRUTOK").VratHodnotu("m3/h", "m3h", 36));
            Assert.Equal(5, jednotky.VratJednotky("TLAK").VratHodnotu("mm H2O", "mmH2O", 5));
            Assert.Equal(5, jednotky.VratJednotky("OBSAH").VratHodnotu("sq in", "sqin", 5));
        }

        [Fact]
        public void TeplotaSePrevadiPosunem()
        {
            IJednotky t = jednotky.VratJednotky("TEPLOTA");
            // 100 °C × 9/5 + 32 = 212 °F. At -40 the two scales agree, and the last line checks
            // the round trip through °F.
            Assert.Equal(212, t.VratHodnotu("°F", "°C", 100), 9);
            Assert.Equal(273.15, t.VratHodnotu("K", "°C", 0), 9);
            Assert.Equal(-40, t.VratHodnotu("°C", "°F", -40), 9);
            Assert.Equal(37, t.VratHodnotu("°C", "°F", t.VratHodnotu("°F", "°C", 37)), 9);
        }

        [Theory]
        [InlineData("PRUTOK", "m3h", "furlong")]
        public void NeznamaJednotkaDava9999(string typ, string a, string b)
        {
            IJednotky j = jednotky.VratJednotky(typ);
            // -9999 is returned whichever argument holds the unknown unit.
            Assert.Equal(-9999, j.VratHodnotu(a, b, 1));
            Assert.Equal(-9999, j.VratHodnotu(b, a, 1));
        }

        [Fact]
        public void ZaokrouhleniBradelixPodleJednotky()
        {
            IJednotky p = jednotky.VratJednotky("PRUTOK");
            // Rounding depends on the unit: m3/h keeps one decimal whether passed as display name
            // or key, while m3/s keeps four.
            Assert.Equal(123.5, p.Zaokrouhleni(123.456789, "m3/h", ZpusobZaokrouhlovaniUzivVstupy.BRADELIX));
            Assert.Equal(123.5, p.Zaokrouhleni(123.456789, "m3h", ZpusobZaokrouhlovaniUzivVstupy.BRADELIX));
            Assert.Equal(0.1235, p.Zaokrouhleni(0.123456789, "m3/s", ZpusobZaokrouhlovaniUzivVstupy.BRADELIX));
            Assert.Equal(1.2, jednotky.VratJednotky("TLAK").Zaokrouhleni(1.2345, "mmH2O", ZpusobZaokrouhlovaniUzivVstupy.BRADELIX));
            // Unknown unit and the other mode go through Global.Zaokrouhleni.
            Assert.Equal(Global.Zaokrouhleni(123.456789), p.Zaokrouhleni(123.456789, "xx", ZpusobZaokrouhlovaniUzivVstupy.BRADELIX));
            Assert.Equal(Global.Zaokrouhleni(123.456789), p.Zaokrouhleni(123.456789, "m3/h", JinyRezim()));
        }

        private static ZpusobZaokrouhlovaniUzivVstupy JinyRezim()
        {
            // Picks a mode other than BRADELIX whatever its numeric value: 1 when BRADELIX is 0,
            // and 0 otherwise.
            return ZpusobZaokrouhlovaniUzivVstupy.BRADELIX == 0 ? (ZpusobZaokrouhlovaniUzivVstupy)1 : 0;
        }
    }
}
