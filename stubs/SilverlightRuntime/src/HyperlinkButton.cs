// Stand-in for Silverlight's HyperlinkButton (the designer uses its content and Click), mapped into
// the XAML presentation namespace as Silverlight maps it.
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls")]

namespace System.Windows.Controls
{
    public class HyperlinkButton : ButtonBase
    {
    }
}
