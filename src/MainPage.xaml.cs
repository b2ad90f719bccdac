/*
 * Streams the phone camera into a viewfinder brush and, when a picture is captured, reduces its
 * thumbnail to the most frequent web colors, shown in six display controls that can then be
 * mailed. OnNavigatedTo creates the camera and wires its events, and cam_Initialized enables the
 * palette button once the camera reports success. The thumbnail handler counts colors and fills
 * the displays on the UI thread. The orientation handler rotates the viewfinder and moves the
 * palette grid, and the email handler reads the text of the same six displays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Microsoft.Devices;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Media.Animation;
using Microsoft.Phone.Tasks;
using System.Windows.Markup;
using Microsoft.Advertising.Mobile.UI;
using System.Windows.Threading;

namespace PicturePalette
{
    public partial class MainPage : PhoneApplicationPage
    {
        private Microsoft.Devices.PhotoCamera cam = new PhotoCamera();

        // Constructor
        public MainPage()
        {
            InitializeComponent();
            AdControl.TestMode = true;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // A new camera is made on each navigation to the page and replaces the one from the
            // field initializer, so the handlers and brush are tied to this instance.
            cam = new Microsoft.Devices.PhotoCamera();
            cam.Initialized += new EventHandler<CameraOperationCompletedEventArgs>(cam_Initialized);
            cam.CaptureThumbnailAvailable += new EventHandler<ContentReadyEventArgs>(cam_CaptureThumbnailAvailable);
            // The viewfinder starts rotated by the sensor orientation, the same base the
            // orientation handler adjusts from.
            cameraViewBrushTransform.Rotation = cam.Orientation;
            viewFinderBrush.SetSource(cam);
        }

        void cam_Initialized(object sender, CameraOperationCompletedEventArgs e)
        {
            if (e.Succeeded)
            {
                // Camera events can arrive off the UI thread, so the button change is sent through
                // the Dispatcher.
                Dispatcher.BeginInvoke(() =>
                {
                    buttonGetPalette.IsEnabled = true;
                });
            }
        }

        void cam_CaptureThumbnailAvailable(object sender, ContentReadyEventArgs e)
        {
            // Decoding the image and updating the controls are posted to the UI thread, where
            // bitmap and control objects must be used.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var image = new BitmapImage();
                // With no create options the bitmap decodes right away from the stream instead of
                // deferring, so the WriteableBitmap below gets real pixels.
                image.CreateOptions = BitmapCreateOptions.None;
                image.SetSource(e.ImageStream);

                var colorCounts = new Dictionary<System.Windows.Media.Color, uint>();
                var bitmap = new WriteableBitmap(image);
                // Shrinking to 48 by 64 caps the loop at 3072 pixels and averages neighbouring
                // pixels together.
                var resizedBitmap = bitmap.Resize(48, 64, WriteableBitmapExtensions.Interpolation.NearestNeighborWithAveragingForDownsampling);
                foreach (int pixel in resizedBitmap.Pixels)
                {
                    // Pixels holds packed ARGB ints; masking pulls out each channel and alpha is
                    // forced opaque, e.g. 0xFF336699 gives R 0x33, G 0x66, B 0x99.
                    byte A = 255;
                    byte R = (byte)((0xff0000 & pixel) / 0x10000);
                    byte G = (byte)((0x00ff00 & pixel) / 0x100);
                    byte B = (byte)(0x0000ff & pixel);
                    var col = System.Windows.Media.Color.FromArgb(A, R, G, B);
                    // Snapping to the nearest web color makes similar shades share one dictionary
                    // key.
                    col = ColorHelper.GetNearestWebColor(col);
                    // Reading a missing key throws, so the first pixel of a color lands in the
                    // catch and is added with a count of 1; later pixels increment it.
                    try
                    {
                        colorCounts[col] += 1;
                    }
                    catch (Exception)
                    {
                        colorCounts.Add(col,1);
                    }
                }
                // Colors are ordered by pixel count, highest first, and at most six are kept.
                var hexSorted = colorCounts.OrderByDescending(entry => entry.Value).Select(entry => entry.Key).Take(6);
                // Resetting all six to black means that with fewer than six distinct colors the
                // unused slots show black, not the previous capture.
                hexColorDisplay1.HexColor = Colors.Black;
                hexColorDisplay2.HexColor = Colors.Black;
                hexColorDisplay3.HexColor = Colors.Black;
                hexColorDisplay4.HexColor = Colors.Black;
                hexColorDisplay5.HexColor = Colors.Black;
                hexColorDisplay6.HexColor = Colors.Black;
                var i = 0;
                // i maps the n-th most frequent color to the n-th display; Take(6) keeps i from
                // passing 6.
                foreach (var hcol in hexSorted)
                {
                    i++;
                    switch (i)
                    {
                        case 1:
                            hexColorDisplay1.HexColor = hcol;
                            break;
                        case 2:
                            hexColorDisplay2.HexColor = hcol;
                            break;
                        case 3:
                            hexColorDisplay3.HexColor = hcol;
                            break;
                        case 4:
                            hexColorDisplay4.HexColor = hcol;
                            break;
                        case 5:
                            hexColorDisplay5.HexColor = hcol;
                            break;
                        case 6:
                            hexColorDisplay6.HexColor = hcol;
                            break;
                        default:
                            break;
                    }
                }
                buttonGetPalette.IsEnabled = true;
            });
        }
        
        private void buttonGetPalette_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                buttonGetPalette.IsEnabled = true;
                // The picture comes back later through CaptureThumbnailAvailable; an exception
                // from the capture call is caught here.
                cam.CaptureImage();
            }
            catch (Exception)
            {
                Dispatcher.BeginInvoke(() =>
                {
                });
            }
        }

        private void PhoneApplicationPage_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            // LandscapeLeft takes 90 from the sensor orientation and LandscapeRight adds 90, e.g.
            // a sensor orientation of 90 gives 0 and 180.
            if (e.Orientation == PageOrientation.LandscapeLeft)
            {
                cameraViewBrushTransform.Rotation = cam.Orientation - 90;
            }
            else if (e.Orientation == PageOrientation.LandscapeRight)
            {
                cameraViewBrushTransform.Rotation = cam.Orientation + 90;
            }
            else
            {
                cameraViewBrushTransform.Rotation = cam.Orientation;
            }

            // Masking with the Portrait flag matches both portrait orientations, putting the
            // palette below the preview; landscape puts it in the column beside a smaller preview.
            if ((e.Orientation & PageOrientation.Portrait) == PageOrientation.Portrait)
            {
                Grid.SetRow(PaletteGrid, 1);
                Grid.SetColumn(PaletteGrid, 0);
                rectangleImage.Height = 288.0;
                rectangleImage.Width = 384.0;
                primaryColumn.Width = new GridLength(450);
            }
            else
            {
                Grid.SetRow(PaletteGrid, 0);
                Grid.SetColumn(PaletteGrid, 1);
                rectangleImage.Height = 150.0;
                rectangleImage.Width = 210.0;
                primaryColumn.Width = new GridLength(240);
            }
        }

        private void sendPalette_Click(object sender, EventArgs e)
        {
            // The body is a fixed line followed by each display's hex text on its own line; Show
            // opens the mail composer for the user.
            EmailComposeTask emailcomposer = new EmailComposeTask();
            emailcomposer.Body = "I generated this palette using PicturePalette by PelteNex." + "\n" + hexColorDisplay1.textBlockColor.Text + "\n" + hexColorDisplay2.textBlockColor.Text + "\n" + hexColorDisplay3.textBlockColor.Text + "\n" +
                                                                                                         hexColorDisplay4.textBlockColor.Text + "\n" + hexColorDisplay5.textBlockColor.Text + "\n" + hexColorDisplay6.textBlockColor.Text + "\n";
            emailcomposer.Show();
        }

    }
}
