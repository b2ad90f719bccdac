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
        private SolidColorBrush b;

        public HexColorDisplay()
        {
            InitializeComponent();

            HexColor = Colors.Black;
        }

        private void UpdateColor()
        {
            rectangleColor.SetValue(Rectangle.FillProperty, b);
            textBlockColor.Text = "#" + b.Color.R.ToString("X2") + b.Color.G.ToString("X2") + b.Color.B.ToString("X2");
        }

        public Color HexColor
        {
            get
            {
                return b.Color;
            }
            set
            {
                b = new SolidColorBrush(value);
                UpdateColor();
            }
        }
    }
}
