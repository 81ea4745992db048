/*
 * Code-behind for a WPF user control; its constructor only builds the element tree declared in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
  {
  public partial class WBTreeLeafIcon_SharePoint : UserControl
    {
    public WBTreeLeafIcon_SharePoint()
      {
      InitializeComponent();
      }
    }
  }
