/*
 * Builds an activity icon by choosing an inner control from the activity type's ChildNumber: the
 * if/else control for Two, the standard control for None or any other value. It adds that control
 * to LayoutRoot, passes it the type's title and copies the control's Width and Height to this
 * wrapper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBActivityIcon : UserControl
    {
        private WBActivityIconBase _control;

        public WBActivityIcon(WBActivityType activityType)
        {
            InitializeComponent();

            #region criando o controle do icone
            switch (activityType.ChildNumber)
            {
                case WBActivityChildNumbers.None:
                default:
                    _control = new WBActivityIconStandard();
                    break;
                case WBActivityChildNumbers.Two:
                    _control = new WBActivityIconIfElse();
                    break;
            }
            LayoutRoot.Children.Add(_control);
            #endregion

            _control.Title = activityType.Title;
            Width = _control.Width;
            Height = _control.Height;
        }
    }

}
