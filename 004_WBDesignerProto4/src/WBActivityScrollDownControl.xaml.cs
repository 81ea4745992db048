/*
 * Code-behind for a WPF user control; its constructor only loads the markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4 {
  public partial class WBActivityScrollDownControl : UserControl {
    public WBActivityScrollDownControl() {
      InitializeComponent();
    }
  }
}
