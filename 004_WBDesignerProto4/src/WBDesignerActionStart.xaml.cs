using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// Klasa określająca właściowści i zachowanie dla startowego punktu edycji
    /// action'a (dla ActionHandler nie dla break pointa)
    /// </summary>       
    public partial class WBDesignerActionStart : UserControl
    {
        public WBActionControl ParentActionControl;

        public WBDesignerActionStart()
        {
            InitializeComponent();
            // A z-index of 115 places the marker above elements with lower z-index on the same
            // canvas.
            this.SetValue(Canvas.ZIndexProperty, 115);
        }

        //po wciśnięciu przycisku myszy (lewy przycisk) wywołujemy metodę wbDesigner.StartActionMove
        //zaczynamy "przesuwać" action
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts moving the start point of the parent action; ParentActionControl must be set
            // before the first click.
            WBObjectManager.wbDesigner.StartActionMove(this.ParentActionControl, WBActionMoveType.MoveStart);
            // Marking the event handled keeps the press from reaching the elements underneath.
            e.Handled = true;
        }
    }
}
