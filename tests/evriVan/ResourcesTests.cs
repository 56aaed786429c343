using evriVan;
using Xunit;

namespace Tests
{
    public class ResourcesTests
    {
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
