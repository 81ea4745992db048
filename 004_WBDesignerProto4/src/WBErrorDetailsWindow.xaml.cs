using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// <para xml:lang="sl">Okno s detajli napake.</para>
    /// </summary>
    public partial class WBErrorDetailsWindow : UserControl
    {
        /// <summary>
        /// <para xml:lang="sl">Okno s detajli napake.</para>
        /// </summary>
        public WBErrorDetailsWindow()
        {
            InitializeComponent();

            // The close button shows only its text caption; the icon, separator and icon caption
            // are hidden.
            CloseButton.Caption.Visibility = Visibility.Collapsed;
			CloseButton.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.WBICVMessages.CloseButtonLabel;

            CloseButton.Separator.Visibility = Visibility.Collapsed;
            CloseButton.IconArea.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// <para xml:lang="sl">Namestitev besedila detajlov.</para>
        /// </summary>
        /// <param name="text">
        /// <para xml:lang="sl">Besedilo detajlov.</para>
        /// </param>
        public void SetText(string text)
        {
            DetailsTextBox.Text = text;
        }

		private void CloseButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Collapses rather than removes the panel, so the same instance can be shown again
			// after SetText.
			this.Visibility = System.Windows.Visibility.Collapsed;
		}
    }
}
