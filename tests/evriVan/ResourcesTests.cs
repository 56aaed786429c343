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
        // Každé GetObject, které volá InitializeComponent formulářů a ovládacích prvků evriVan.
        [Theory]
        [InlineData("uiDxfObrazek", "imageList1.ImageStream", 14)]
        [InlineData("frmExportPriloh", "ilIkony.ImageStream", 4)]
        [InlineData("uiDxfObrazek", "printPreviewDialog1.Icon", 0)]
        [InlineData("frmPrehledNacitanychKonstant", "$this.Icon", 0)]
        [InlineData("frmExportPriloh", "tslVarovani.Image", 0)]
        [InlineData("uiUzivVstupInfoBarva", "pbDetail.Image", 0)]
        [InlineData("uiUzivVstupMMInput", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupSeznamCheckbox", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupCheckbox", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupDescr", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupDescrPole", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupInfo", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupInput", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupInputPoleCisla", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupInputPoleTexty", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupRozbSeznam", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupSeznam", "btnNapoveda.Image", 0)]
        [InlineData("uiUzivVstupTab", "btnNapoveda.Image", 0)]
        public void ZdrojFormulareSeNacte(string trida, string klic, int pocetObrazku)
        {
            Type typ = typeof(uiDxfObrazek).Assembly.GetType("evriVan." + trida, true);
            object hodnota = new ComponentResourceManager(typ).GetObject(klic);

            if (pocetObrazku > 0)
            {
                // kód indexuje seznam obrázků (SetKeyName, ImageIndex), počet musí sedět
                ImageList seznam = new ImageList();
                seznam.ImageStream = (ImageListStreamer)hodnota;
                Assert.Equal(pocetObrazku, seznam.Images.Count);
            }
            else if (klic.EndsWith(".Icon"))
            {
                Assert.IsType<Icon>(hodnota);
            }
            else
            {
                Assert.IsAssignableFrom<Image>(hodnota);
            }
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
