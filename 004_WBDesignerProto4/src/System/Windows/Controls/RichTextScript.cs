/*
 * An empty internal class; its only constructor does nothing.
 */
#region Usings

using System.Windows;
using System.Windows.Controls;

#endregion

namespace System.Windows.Controls
{
    internal class RichTextScript
    {
        public RichTextScript()
        {

        }
    }

}
