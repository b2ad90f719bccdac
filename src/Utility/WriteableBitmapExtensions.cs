/*
 * Scales a bitmap to a new size. Each output pixel averages the block of source pixels it covers,
 * or copies the single nearest source pixel when the image grows. Pixel positions map to source
 * spans by integer division, and each channel is summed on its own and then truncated.
 */
using System;
using System.Windows.Media.Imaging;

namespace PicturePalette
{
    public static class WriteableBitmapExtensions
    {
        public enum Interpolation
        {
            NearestNeighborWithAveragingForDownsampling
        }

        public static WriteableBitmap Resize(this WriteableBitmap bmp, int width, int height, Interpolation interpolation)
        {
            WriteableBitmap output = new WriteableBitmap(width, height);
            int src_width = bmp.PixelWidth;
            int src_height = bmp.PixelHeight;

            for (int y = 0; y < height; y++)
            {
                // Rows of the source that fall on this row; the nearest one when it grows.
                int y_start = y * src_height / height;
                // The Max keeps the span from being empty when enlarging: growing 2 rows to 4, y=0
                // gives an end of 2/4=0, which is raised to 1.
                int y_end = Math.Max((y + 1) * src_height / height, y_start + 1);

                for (int x = 0; x < width; x++)
                {
                    int x_start = x * src_width / width;
                    int x_end = Math.Max((x + 1) * src_width / width, x_start + 1);

                    int a = 0, r = 0, g = 0, b = 0;
                    for (int src_y = y_start; src_y < y_end; src_y++)
                    {
                        for (int src_x = x_start; src_x < x_end; src_x++)
                        {
                            int pixel = bmp.Pixels[src_y * src_width + src_x];
                            // Masking after each shift keeps the sign of a high alpha byte out of
                            // the sums.
                            a += (pixel >> 24) & 0xff;
                            r += (pixel >> 16) & 0xff;
                            g += (pixel >> 8) & 0xff;
                            b += pixel & 0xff;
                        }
                    }

                    int count = (y_end - y_start) * (x_end - x_start);
                    // Integer division truncates each channel's average; alphas of 255, 128, 128
                    // and 255 give 766/4 = 191.
                    output.Pixels[y * width + x] = (a / count << 24) | (r / count << 16) | (g / count << 8) | (b / count);
                }
            }

            return output;
        }
    }
}
