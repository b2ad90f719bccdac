/*
 * Shows a color as a filled rectangle plus its #RRGGBB text; setting HexColor swaps in a new brush
 * and refreshes both.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace PicturePalette
{
    public partial class HexColorDisplay : UserControl
    {
        private SolidColorBrush brush;

        public HexColorDisplay()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the named elements exist, and leaves brush
            // non-null for the getter.
            HexColor = Colors.Black;
        }

        private void UpdateColor()
        {
            rectangleColor.SetValue(Rectangle.FillProperty, brush);
            // Alpha is dropped; for example (255, 128, 0) becomes #FF8000.
            textBlockColor.Text = "#" + brush.Color.R.ToString("X2") + brush.Color.G.ToString("X2") + brush.Color.B.ToString("X2");
        }

        public Color HexColor
        {
            get
            {
                return brush.Color;
            }
            set
            {
                brush = new SolidColorBrush(value);
                UpdateColor();
            }
        }
    }
}
