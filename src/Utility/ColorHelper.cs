/*
 * Maps any color to the closest entry of a fixed palette of 216 opaque colors by straight-line
 * distance in RGB space. GetNearestWebColor fills the static WebColors list from GetWebColors on
 * first use, or whenever it is empty, and then scans every entry, keeping the one with the
 * smallest distance. The palette is every combination of the channel levels 0, 51, 102, 153, 204
 * and 255, so the lookup in effect rounds each channel to the nearest multiple of 51. The input's
 * alpha is ignored and the result always has alpha 255.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace PicturePalette
{
    public static class ColorHelper
    {
        /// <summary>
        /// Built lazily by GetNearestWebColor and shared by every later call, so the palette is
        /// created once rather than on each lookup.
        /// </summary>
        private static List<Color> WebColors;

        /// <summary>
        /// Returns the palette entry nearest to input_color, comparing only R, G and B. Because the
        /// palette levels sit 51 apart on each channel and the distance adds the channels' squared
        /// differences independently, the winner is the per-channel nearest level; e.g. (130, 20,
        /// 240) gives (153, 0, 255), since 130 is 23 from 153 but 28 from 102, 20 is 20 from 0 but
        /// 31 from 51, and 240 is 15 from 255 but 36 from 204.
        /// </summary>
        public static Color GetNearestWebColor(Color input_color)
        {
            // The Count check also repopulates the list if it ever ends up empty, so the loop
            // below always has entries to compare.
            if (WebColors == null || WebColors.Count == 0)
            {
                // GetWebColors returns a new list each time, so this assignment replaces the
                // field's reference rather than filling an existing list.
                WebColors = GetWebColors();
            }

            // Channels are bytes, so they are widened to double before subtraction to keep
            // negative differences and to feed Math.Pow and Math.Sqrt.
            double c_r = Convert.ToDouble(input_color.R);
            double c_g = Convert.ToDouble(input_color.G);
            double c_b = Convert.ToDouble(input_color.B);

            // Starting bound that every palette entry beats: the largest possible scaled distance,
            // black to white, is sqrt(3 × 255²) × 100 ≈ 44167, under 50000, so the first entry is
            // always taken and later ones replace it only when strictly closer.
            double closest_distance = 50000;
            double temp_distance = 0;
            double red_diff = 0, green_diff = 0, blue_diff = 0;
            
            // Placeholder result; with a non-empty palette and the bound above it is always
            // overwritten, so Transparent is never returned.
            Color closest_log_color = Colors.Transparent;

            // Linear scan over all 216 entries on every call; results are not remembered per input
            // color, so repeated lookups of the same color redo the full scan.
            foreach (Color check_color in WebColors)
            {
                // Squared per-channel differences, e.g. check R 153 against input R 130 gives 23²
                // = 529.
                red_diff = Math.Pow((Convert.ToDouble(check_color.R) - c_r), 2);
                green_diff = Math.Pow((Convert.ToDouble(check_color.G) - c_g), 2);
                blue_diff = Math.Pow((Convert.ToDouble(check_color.B) - c_b), 2);

                // Euclidean RGB distance; the ×100 scaling multiplies every candidate equally, so
                // it changes the numbers compared against 50000 but not which entry wins. For
                // (130, 20, 240) against (153, 0, 255): sqrt(529 + 400 + 225) ≈ 33.97, scaled to
                // about 3397.
                temp_distance = Math.Sqrt(blue_diff + green_diff + red_diff) * 100;
                
                // Strict comparison, so on an exact tie the entry met earlier in list order is
                // kept.
                if (temp_distance < closest_distance)
                {
                    // The bound and the candidate are updated together so every later entry is
                    // measured against the best seen so far.
                    closest_distance = temp_distance;
                    closest_log_color = check_color;
                }
            }

            // Alpha comes from the palette entry, which is 255, not from input_color.
            return closest_log_color;
        }

        /// <summary>
        /// Builds a fresh list of the 216 palette colors, all fully opaque. Entries are ordered
        /// with red as the slowest-changing channel and blue the fastest, each stepping through 0,
        /// 51, 102, 153, 204 and 255; that order decides which entry the strict comparison in
        /// GetNearestWebColor keeps on a tie.
        /// </summary>
        private static List<Color> GetWebColors()
        {
            // A new list on each call; GetNearestWebColor stores the one it gets in WebColors.
            List<Color> output = new List<Color>();

            // Red 0 block: 36 entries, green stepping through the six levels in the outer position
            // and blue cycling through all six levels for each green.
            output.Add(Color.FromArgb(255, 0, 0, 0));
            // Within a block blue varies fastest: this entry differs from the one above only in
            // blue, 0 to 51.
            output.Add(Color.FromArgb(255, 0, 0, 51));
            output.Add(Color.FromArgb(255, 0, 0, 102));
            output.Add(Color.FromArgb(255, 0, 0, 153));
            output.Add(Color.FromArgb(255, 0, 0, 204));
            output.Add(Color.FromArgb(255, 0, 0, 255));
            output.Add(Color.FromArgb(255, 0, 51, 0));
            output.Add(Color.FromArgb(255, 0, 51, 51));
            output.Add(Color.FromArgb(255, 0, 51, 102));
            output.Add(Color.FromArgb(255, 0, 51, 153));
            output.Add(Color.FromArgb(255, 0, 51, 204));
            output.Add(Color.FromArgb(255, 0, 51, 255));
            output.Add(Color.FromArgb(255, 0, 102, 0));
            output.Add(Color.FromArgb(255, 0, 102, 51));
            output.Add(Color.FromArgb(255, 0, 102, 102));
            output.Add(Color.FromArgb(255, 0, 102, 153));
            output.Add(Color.FromArgb(255, 0, 102, 204));
            output.Add(Color.FromArgb(255, 0, 102, 255));
            output.Add(Color.FromArgb(255, 0, 153, 0));
            output.Add(Color.FromArgb(255, 0, 153, 51));
            output.Add(Color.FromArgb(255, 0, 153, 102));
            output.Add(Color.FromArgb(255, 0, 153, 153));
            output.Add(Color.FromArgb(255, 0, 153, 204));
            output.Add(Color.FromArgb(255, 0, 153, 255));
            output.Add(Color.FromArgb(255, 0, 204, 0));
            output.Add(Color.FromArgb(255, 0, 204, 51));
            output.Add(Color.FromArgb(255, 0, 204, 102));
            output.Add(Color.FromArgb(255, 0, 204, 153));
            output.Add(Color.FromArgb(255, 0, 204, 204));
            output.Add(Color.FromArgb(255, 0, 204, 255));
            output.Add(Color.FromArgb(255, 0, 255, 0));
            output.Add(Color.FromArgb(255, 0, 255, 51));
            output.Add(Color.FromArgb(255, 0, 255, 102));
            output.Add(Color.FromArgb(255, 0, 255, 153));
            output.Add(Color.FromArgb(255, 0, 255, 204));
            output.Add(Color.FromArgb(255, 0, 255, 255));
            // Red 51 block, the same 36-entry green-then-blue pattern as the red 0 block.
            output.Add(Color.FromArgb(255, 51, 0, 0));
            output.Add(Color.FromArgb(255, 51, 0, 51));
            output.Add(Color.FromArgb(255, 51, 0, 102));
            output.Add(Color.FromArgb(255, 51, 0, 153));
            output.Add(Color.FromArgb(255, 51, 0, 204));
            output.Add(Color.FromArgb(255, 51, 0, 255));
            output.Add(Color.FromArgb(255, 51, 51, 0));
            output.Add(Color.FromArgb(255, 51, 51, 51));
            output.Add(Color.FromArgb(255, 51, 51, 102));
            output.Add(Color.FromArgb(255, 51, 51, 153));
            output.Add(Color.FromArgb(255, 51, 51, 204));
            output.Add(Color.FromArgb(255, 51, 51, 255));
            output.Add(Color.FromArgb(255, 51, 102, 0));
            output.Add(Color.FromArgb(255, 51, 102, 51));
            output.Add(Color.FromArgb(255, 51, 102, 102));
            output.Add(Color.FromArgb(255, 51, 102, 153));
            output.Add(Color.FromArgb(255, 51, 102, 204));
            output.Add(Color.FromArgb(255, 51, 102, 255));
            output.Add(Color.FromArgb(255, 51, 153, 0));
            output.Add(Color.FromArgb(255, 51, 153, 51));
            output.Add(Color.FromArgb(255, 51, 153, 102));
            output.Add(Color.FromArgb(255, 51, 153, 153));
            output.Add(Color.FromArgb(255, 51, 153, 204));
            output.Add(Color.FromArgb(255, 51, 153, 255));
            output.Add(Color.FromArgb(255, 51, 204, 0));
            output.Add(Color.FromArgb(255, 51, 204, 51));
            output.Add(Color.FromArgb(255, 51, 204, 102));
            output.Add(Color.FromArgb(255, 51, 204, 153));
            output.Add(Color.FromArgb(255, 51, 204, 204));
            output.Add(Color.FromArgb(255, 51, 204, 255));
            output.Add(Color.FromArgb(255, 51, 255, 0));
            output.Add(Color.FromArgb(255, 51, 255, 51));
            output.Add(Color.FromArgb(255, 51, 255, 102));
            output.Add(Color.FromArgb(255, 51, 255, 153));
            output.Add(Color.FromArgb(255, 51, 255, 204));
            output.Add(Color.FromArgb(255, 51, 255, 255));
            // Red 102 block; each red block starts 36 entries after the previous one.
            output.Add(Color.FromArgb(255, 102, 0, 0));
            output.Add(Color.FromArgb(255, 102, 0, 51));
            output.Add(Color.FromArgb(255, 102, 0, 102));
            output.Add(Color.FromArgb(255, 102, 0, 153));
            output.Add(Color.FromArgb(255, 102, 0, 204));
            output.Add(Color.FromArgb(255, 102, 0, 255));
            output.Add(Color.FromArgb(255, 102, 51, 0));
            output.Add(Color.FromArgb(255, 102, 51, 51));
            output.Add(Color.FromArgb(255, 102, 51, 102));
            output.Add(Color.FromArgb(255, 102, 51, 153));
            output.Add(Color.FromArgb(255, 102, 51, 204));
            output.Add(Color.FromArgb(255, 102, 51, 255));
            output.Add(Color.FromArgb(255, 102, 102, 0));
            output.Add(Color.FromArgb(255, 102, 102, 51));
            output.Add(Color.FromArgb(255, 102, 102, 102));
            output.Add(Color.FromArgb(255, 102, 102, 153));
            output.Add(Color.FromArgb(255, 102, 102, 204));
            output.Add(Color.FromArgb(255, 102, 102, 255));
            output.Add(Color.FromArgb(255, 102, 153, 0));
            output.Add(Color.FromArgb(255, 102, 153, 51));
            output.Add(Color.FromArgb(255, 102, 153, 102));
            output.Add(Color.FromArgb(255, 102, 153, 153));
            output.Add(Color.FromArgb(255, 102, 153, 204));
            output.Add(Color.FromArgb(255, 102, 153, 255));
            output.Add(Color.FromArgb(255, 102, 204, 0));
            output.Add(Color.FromArgb(255, 102, 204, 51));
            output.Add(Color.FromArgb(255, 102, 204, 102));
            output.Add(Color.FromArgb(255, 102, 204, 153));
            output.Add(Color.FromArgb(255, 102, 204, 204));
            output.Add(Color.FromArgb(255, 102, 204, 255));
            output.Add(Color.FromArgb(255, 102, 255, 0));
            output.Add(Color.FromArgb(255, 102, 255, 51));
            output.Add(Color.FromArgb(255, 102, 255, 102));
            output.Add(Color.FromArgb(255, 102, 255, 153));
            output.Add(Color.FromArgb(255, 102, 255, 204));
            output.Add(Color.FromArgb(255, 102, 255, 255));
            // Red 153 block, again six green levels by six blue levels.
            output.Add(Color.FromArgb(255, 153, 0, 0));
            output.Add(Color.FromArgb(255, 153, 0, 51));
            output.Add(Color.FromArgb(255, 153, 0, 102));
            output.Add(Color.FromArgb(255, 153, 0, 153));
            output.Add(Color.FromArgb(255, 153, 0, 204));
            output.Add(Color.FromArgb(255, 153, 0, 255));
            output.Add(Color.FromArgb(255, 153, 51, 0));
            output.Add(Color.FromArgb(255, 153, 51, 51));
            output.Add(Color.FromArgb(255, 153, 51, 102));
            output.Add(Color.FromArgb(255, 153, 51, 153));
            output.Add(Color.FromArgb(255, 153, 51, 204));
            output.Add(Color.FromArgb(255, 153, 51, 255));
            output.Add(Color.FromArgb(255, 153, 102, 0));
            output.Add(Color.FromArgb(255, 153, 102, 51));
            output.Add(Color.FromArgb(255, 153, 102, 102));
            output.Add(Color.FromArgb(255, 153, 102, 153));
            output.Add(Color.FromArgb(255, 153, 102, 204));
            output.Add(Color.FromArgb(255, 153, 102, 255));
            output.Add(Color.FromArgb(255, 153, 153, 0));
            output.Add(Color.FromArgb(255, 153, 153, 51));
            output.Add(Color.FromArgb(255, 153, 153, 102));
            output.Add(Color.FromArgb(255, 153, 153, 153));
            output.Add(Color.FromArgb(255, 153, 153, 204));
            output.Add(Color.FromArgb(255, 153, 153, 255));
            output.Add(Color.FromArgb(255, 153, 204, 0));
            output.Add(Color.FromArgb(255, 153, 204, 51));
            output.Add(Color.FromArgb(255, 153, 204, 102));
            output.Add(Color.FromArgb(255, 153, 204, 153));
            output.Add(Color.FromArgb(255, 153, 204, 204));
            output.Add(Color.FromArgb(255, 153, 204, 255));
            output.Add(Color.FromArgb(255, 153, 255, 0));
            output.Add(Color.FromArgb(255, 153, 255, 51));
            output.Add(Color.FromArgb(255, 153, 255, 102));
            output.Add(Color.FromArgb(255, 153, 255, 153));
            output.Add(Color.FromArgb(255, 153, 255, 204));
            output.Add(Color.FromArgb(255, 153, 255, 255));
            // Red 204 block, the second-to-last group of 36.
            output.Add(Color.FromArgb(255, 204, 0, 0));
            output.Add(Color.FromArgb(255, 204, 0, 51));
            output.Add(Color.FromArgb(255, 204, 0, 102));
            output.Add(Color.FromArgb(255, 204, 0, 153));
            output.Add(Color.FromArgb(255, 204, 0, 204));
            output.Add(Color.FromArgb(255, 204, 0, 255));
            output.Add(Color.FromArgb(255, 204, 51, 0));
            output.Add(Color.FromArgb(255, 204, 51, 51));
            output.Add(Color.FromArgb(255, 204, 51, 102));
            output.Add(Color.FromArgb(255, 204, 51, 153));
            output.Add(Color.FromArgb(255, 204, 51, 204));
            output.Add(Color.FromArgb(255, 204, 51, 255));
            output.Add(Color.FromArgb(255, 204, 102, 0));
            output.Add(Color.FromArgb(255, 204, 102, 51));
            output.Add(Color.FromArgb(255, 204, 102, 102));
            output.Add(Color.FromArgb(255, 204, 102, 153));
            output.Add(Color.FromArgb(255, 204, 102, 204));
            output.Add(Color.FromArgb(255, 204, 102, 255));
            output.Add(Color.FromArgb(255, 204, 153, 0));
            output.Add(Color.FromArgb(255, 204, 153, 51));
            output.Add(Color.FromArgb(255, 204, 153, 102));
            output.Add(Color.FromArgb(255, 204, 153, 153));
            output.Add(Color.FromArgb(255, 204, 153, 204));
            output.Add(Color.FromArgb(255, 204, 153, 255));
            output.Add(Color.FromArgb(255, 204, 204, 0));
            output.Add(Color.FromArgb(255, 204, 204, 51));
            output.Add(Color.FromArgb(255, 204, 204, 102));
            output.Add(Color.FromArgb(255, 204, 204, 153));
            output.Add(Color.FromArgb(255, 204, 204, 204));
            output.Add(Color.FromArgb(255, 204, 204, 255));
            output.Add(Color.FromArgb(255, 204, 255, 0));
            output.Add(Color.FromArgb(255, 204, 255, 51));
            output.Add(Color.FromArgb(255, 204, 255, 102));
            output.Add(Color.FromArgb(255, 204, 255, 153));
            output.Add(Color.FromArgb(255, 204, 255, 204));
            output.Add(Color.FromArgb(255, 204, 255, 255));
            // Red 255 block, the last group of 36, closing the palette.
            output.Add(Color.FromArgb(255, 255, 0, 0));
            output.Add(Color.FromArgb(255, 255, 0, 51));
            output.Add(Color.FromArgb(255, 255, 0, 102));
            output.Add(Color.FromArgb(255, 255, 0, 153));
            output.Add(Color.FromArgb(255, 255, 0, 204));
            output.Add(Color.FromArgb(255, 255, 0, 255));
            output.Add(Color.FromArgb(255, 255, 51, 0));
            output.Add(Color.FromArgb(255, 255, 51, 51));
            output.Add(Color.FromArgb(255, 255, 51, 102));
            output.Add(Color.FromArgb(255, 255, 51, 153));
            output.Add(Color.FromArgb(255, 255, 51, 204));
            output.Add(Color.FromArgb(255, 255, 51, 255));
            output.Add(Color.FromArgb(255, 255, 102, 0));
            output.Add(Color.FromArgb(255, 255, 102, 51));
            output.Add(Color.FromArgb(255, 255, 102, 102));
            output.Add(Color.FromArgb(255, 255, 102, 153));
            output.Add(Color.FromArgb(255, 255, 102, 204));
            output.Add(Color.FromArgb(255, 255, 102, 255));
            output.Add(Color.FromArgb(255, 255, 153, 0));
            output.Add(Color.FromArgb(255, 255, 153, 51));
            output.Add(Color.FromArgb(255, 255, 153, 102));
            output.Add(Color.FromArgb(255, 255, 153, 153));
            output.Add(Color.FromArgb(255, 255, 153, 204));
            output.Add(Color.FromArgb(255, 255, 153, 255));
            output.Add(Color.FromArgb(255, 255, 204, 0));
            output.Add(Color.FromArgb(255, 255, 204, 51));
            output.Add(Color.FromArgb(255, 255, 204, 102));
            output.Add(Color.FromArgb(255, 255, 204, 153));
            output.Add(Color.FromArgb(255, 255, 204, 204));
            output.Add(Color.FromArgb(255, 255, 204, 255));
            output.Add(Color.FromArgb(255, 255, 255, 0));
            output.Add(Color.FromArgb(255, 255, 255, 51));
            output.Add(Color.FromArgb(255, 255, 255, 102));
            output.Add(Color.FromArgb(255, 255, 255, 153));
            output.Add(Color.FromArgb(255, 255, 255, 204));
            // Last of the 216 entries, white; the nearest match for any input whose channels are
            // all 230 or more, since 230 is 25 from 255 but 26 from 204.
            output.Add(Color.FromArgb(255, 255, 255, 255));

            // Returned to GetNearestWebColor, which keeps it in the static WebColors field so
            // later calls skip rebuilding it.
            return output;
        }
    }
}
