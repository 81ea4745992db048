/*
 * Shows colour samples for a state edit form and marks the current choice with a frame. The
 * selector shares its state with the parent form by reading and writing the form's ColorSchema.
 * The constructor must store the form before DrawSelectedFrame, which reads that schema. Clicking
 * a sample canvas maps the canvas name to a schema value and then redraws the frame. The samples
 * sit in three columns at left 5, 34 and 63 and two rows at top 6 and 34; for example, Gray is
 * placed at (63, 34).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WBDesignerProto4;

namespace WBDesignerProto4
{
    public partial class WBStateColorSelector : UserControl
    {
        #region PRIVATE_FIELDS
        private WBStateEditForm _parentForm;
        #endregion

        #region CONSTRUCTORS
        public WBStateColorSelector(WBStateEditForm parentForm)
        {
            InitializeComponent();

            _parentForm = parentForm;

            this.DrawSelectedFrame();
        }
        #endregion

        #region METHODS
        #region PRIVATE
        private void DrawSelectedFrame()
        {
            this.SelectedItemFrame.Visibility = Visibility.Visible;
            // Default and Turkuse share the top-left slot at (5, 6). Any other value leaves the
            // frame visible at its previous position.
            switch (_parentForm.ColorSchema)
            {
                case WBStateColorSchema.Blue:
                    this.SelectedItemFrame.SetValue(Canvas.LeftProperty, 34.0);
                    this.SelectedItemFrame.SetValue(Canvas.TopProperty, 6.0);
                    break;
                case WBStateColorSchema.Default:
                case WBStateColorSchema.Turkuse:
                    this.SelectedItemFrame.SetValue(Canvas.LeftProperty, 5.0);
                    this.SelectedItemFrame.SetValue(Canvas.TopProperty, 6.0);
                    break;
                case WBStateColorSchema.Gold:
                    this.SelectedItemFrame.SetValue(Canvas.LeftProperty, 5.0);
                    this.SelectedItemFrame.SetValue(Canvas.TopProperty, 34.0);
                    break;
                case WBStateColorSchema.Lazure:
                    this.SelectedItemFrame.SetValue(Canvas.LeftProperty, 34.0);
                    this.SelectedItemFrame.SetValue(Canvas.TopProperty, 34.0);
                    break;
                case WBStateColorSchema.Burgundy:
                    this.SelectedItemFrame.SetValue(Canvas.LeftProperty, 63.0);
                    this.SelectedItemFrame.SetValue(Canvas.TopProperty, 6.0);
                    break;
                case WBStateColorSchema.Gray:
                    this.SelectedItemFrame.SetValue(Canvas.LeftProperty, 63.0);
                    this.SelectedItemFrame.SetValue(Canvas.TopProperty, 34.0);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region EVENT_HANDLING
        #region COLORSAMPLE_EVENT_HANDLERS
        /// <summary>
        /// Handles the click on the color samples
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorSample_Click(object sender, MouseButtonEventArgs e)
        {
            // The handler must only be attached to Canvas elements; any other sender makes item
            // null, and reading its Name throws.
            Canvas item = sender as Canvas;
            // Canvas names do not all match the enum names: "Beige" selects Gold and "GrayBlue"
            // selects Turkuse. An unknown name leaves the schema unchanged.
            switch (item.Name)
            {
                case "Blue":
                    _parentForm.ColorSchema = WBStateColorSchema.Blue;
                    break;
                case "Gray":
                    _parentForm.ColorSchema = WBStateColorSchema.Gray;
                    break;
                case "Beige":
                    _parentForm.ColorSchema = WBStateColorSchema.Gold;
                    break;
                case "Lazure":
                    _parentForm.ColorSchema = WBStateColorSchema.Lazure;
                    break;
                case "Burgundy":
                    _parentForm.ColorSchema = WBStateColorSchema.Burgundy;
                    break;
                case "GrayBlue":
                    _parentForm.ColorSchema = WBStateColorSchema.Turkuse;
                    break;

            }

            // The frame is redrawn from the form's schema after every click, including clicks that
            // did not change it.
            this.DrawSelectedFrame();
        }
        #endregion

        #endregion
        #endregion
    }
}
