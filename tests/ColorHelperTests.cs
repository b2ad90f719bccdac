/*
 * Checks that GetNearestWebColor moves each channel to its nearest multiple of 51, so 25, 26, 128
 * become 0, 51, 153, and leaves a colour already on that grid unchanged.
 */
using System.Windows.Media;
using Xunit;

namespace PicturePalette.Tests
{
    public class ColorHelperTests
    {
        [Fact]
        public void GetNearestWebColor_SnapsToTheNearestWebColor()
        {
            Color nearest = ColorHelper.GetNearestWebColor(Color.FromArgb(255, 25, 26, 128));
            Assert.Equal(Color.FromArgb(255, 0, 51, 153), nearest);

            Color web = Color.FromArgb(255, 204, 102, 255);
            Assert.Equal(web, ColorHelper.GetNearestWebColor(web));
        }
    }
}
