/*
 * Shows a text label turned a quarter turn, with one colour scheme for the active state and
 * another for the inactive state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GigaTouch.Editors {
    /// <summary>
    /// Interaction logic for VerticalLabel.xaml
    /// </summary>
    public partial class VerticalLabel : UserControl {
        public VerticalLabel() {
            InitializeComponent();
            // As a LayoutTransform the rotation is applied before layout, so the label is measured
            // with its width and height swapped.
            RotateTransform transform = new RotateTransform(90,
                                            this.ActualWidth / 2,
                                                this.ActualHeight / 2);
            innerLabel.LayoutTransform = transform;
        }

        public string Text {
            get {
                return (string)innerLabel.Content;
            }
            set {
                innerLabel.Content = value;
            }
        }

        /// <summary>
        /// Write-only; true gives snow text on steel blue, false midnight blue text on lavender,
        /// with new brushes each time.
        /// </summary>
        public bool Active {
            set {
                if (value) {
                    innerLabel.Foreground = new SolidColorBrush(Colors.Snow);
                    this.Background = new SolidColorBrush(Colors.SteelBlue);
                }
                else {
                    innerLabel.Foreground = new SolidColorBrush(Colors.MidnightBlue);
                    this.Background = new SolidColorBrush(Colors.Lavender);
                }
            }
        }
    }
}
