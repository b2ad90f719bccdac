using System.Windows.Media.Imaging;
using Xunit;

namespace PicturePalette.Tests
{
    public class WriteableBitmapExtensionsTests
    {
        [Fact]
        public void Resize_AveragesEachBlock_AndTakesTheNearestPixelWhenGrowing()
        {
            // 4x2 source: a plain red 2x2 block on the left, a block of two colours on the right.
            WriteableBitmap source = new WriteableBitmap(4, 2);
            // unchecked turns ARGB literals above int.MaxValue into negative ints.
            int red = unchecked((int)0xFFFF0000);
            int first = unchecked((int)0xFF204060);
            int second = unchecked((int)0x80406080);
            source.Pixels[0] = red; source.Pixels[1] = red; source.Pixels[2] = first; source.Pixels[3] = second;
            source.Pixels[4] = red; source.Pixels[5] = red; source.Pixels[6] = second; source.Pixels[7] = first;

            WriteableBitmap resized = source.Resize(2, 1, WriteableBitmapExtensions.Interpolation.NearestNeighborWithAveragingForDownsampling);

            // The right block averages with truncation: alpha (255+128)/2 = 191 = 0xBF, and red
            // (0x20+0x40)/2 = 0x30.
            Assert.Equal(new[] { red, unchecked((int)0xBF305070) }, resized.Pixels);

            // Growing has no block to average: each new pixel is the nearest source pixel.
            WriteableBitmap grown = source.Resize(8, 2, WriteableBitmapExtensions.Interpolation.NearestNeighborWithAveragingForDownsampling);
            // The first output row, where each source column fills two pixels.
            Assert.Equal(new[] { red, red, red, red, first, first, second, second }, grown.Pixels[0..8]);
        }
    }
}
