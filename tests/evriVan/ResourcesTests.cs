using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using evriVan;
using Xunit;

namespace Tests
{
    public class ResourcesTests
    {
        // Seznamy obrázků, které InitializeComponent čte a kód indexuje.
        [Theory]
        [InlineData("uiDxfObrazek", "imageList1.ImageStream", 14)]
        [InlineData("frmExportPriloh", "ilIkony.ImageStream", 4)]
        public void ZdrojFormulareSeNacte(string trida, string klic, int pocetObrazku)
        {
            Type typ = typeof(uiDxfObrazek).Assembly.GetType("evriVan." + trida, true);
            object hodnota = new ComponentResourceManager(typ).GetObject(klic);

            ImageList seznam = new ImageList();
            seznam.ImageStream = (ImageListStreamer)hodnota;
            Assert.Equal(pocetObrazku, seznam.Images.Count);
        }

        [Fact]
        public void ProhlizecDxfSeVytvori()
        {
            // InitializeComponent čte jak vlastní .resx, tak evriVan.Properties.Resources
            using (uiDxfObrazek obrazek = new uiDxfObrazek())
            {
                Assert.NotNull(obrazek);
            }
        }
    }
}
