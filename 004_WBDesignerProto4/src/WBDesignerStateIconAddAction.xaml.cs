/*
 * Code-behind for a WPF user control whose visuals and behavior come entirely from its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
  {
  public partial class WBDesignerStateIconAddAction : UserControl
    {
    public WBDesignerStateIconAddAction()
      {
      InitializeComponent();
      }
    }
  }
