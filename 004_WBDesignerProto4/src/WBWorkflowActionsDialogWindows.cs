/*
 * Keeps one shared dialog window per message kind (information, question, error and success) and
 * shows or hides them on request. The static constructor builds all four through InitiateWindows:
 * each is 400 by 220, centered, created collapsed and added to the root Page's WindowsPlane. Each
 * Show method blocks the designer through SetEditorMode, puts the text in the window's Message and
 * makes the window visible, while each Hide method calls Close on the same instance.
 * UpdateCultureInfo sets the button captions from the current culture strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

/*--------------------------------------------------------------------------*/

namespace WBDesignerProto4
{
    /*--------------------------------------------------------------------------*/

    public static class WBWorkflowActionsDialogWindows
    {
        /*--------------------------------------------------------------------------*/

        static WBDialogWindow _informationDialogWindow;
        static WBDialogWindow _questionDialogWindow;
        static WBDialogWindow _warningDialogWindow;
        static WBDialogWindow _errorDialogWindow;
        static WBDialogWindow _successDialogWindow;

        /*--------------------------------------------------------------------------*/

        static WBWorkflowActionsDialogWindows()
        {
            // Runs once, before the first use of any member of this class, so
            // App.Current.RootVisual must be a Page with its WindowsPlane by then. If the cast
            // fails, the exception surfaces as a TypeInitializationException and the class cannot
            // be used afterwards.
            InitiateWindows();
        }

        /*--------------------------------------------------------------------------*/

        public static void InitiateWindows()
        {
            // Each call builds new windows and adds them to the plane; calling it again replaces
            // the fields but leaves the earlier windows among the plane's children.
            WBDialogWindowMetaDescription informationDialogMeta = new WBDialogWindowMetaDescription();
            informationDialogMeta.BlockDesigner = true;
            informationDialogMeta.DisplayCancelButton = false;
            // OK and Cancel are both hidden for the information dialog; HideInformation closes it
            // from code.
            informationDialogMeta.DisplayOkButton = false;
            informationDialogMeta.Height = 220;
            informationDialogMeta.Width = 400;
            // The centered position is computed once, here, from the height and width in that
            // order; it is not recomputed when a dialog is shown later.
            Point informationPosition = WBHelper.CalculateControlCentralPosition(informationDialogMeta.Height, informationDialogMeta.Width);
            informationDialogMeta.PositionX = informationPosition.X;
            informationDialogMeta.PositionY = informationPosition.Y;
            informationDialogMeta.WindowType = WBDialogWindowType.Information;
            _informationDialogWindow = new WBDialogWindow(informationDialogMeta);
            // Created collapsed, it stays hidden until a Show method makes it visible.
            _informationDialogWindow.Visibility = Visibility.Collapsed;
            (((Page)App.Current.RootVisual).WindowsPlane.Children).Add(_informationDialogWindow);

            WBDialogWindowMetaDescription questionDialogMeta = new WBDialogWindowMetaDescription();
            questionDialogMeta.BlockDesigner = true;
            // Only the question dialog offers both OK and Cancel.
            questionDialogMeta.DisplayCancelButton = true;
            questionDialogMeta.DisplayOkButton = true;
            questionDialogMeta.Height = 220;
            questionDialogMeta.Width = 400;
            Point questionPosition = WBHelper.CalculateControlCentralPosition(questionDialogMeta.Height, questionDialogMeta.Width);
            questionDialogMeta.PositionX = questionPosition.X;
            questionDialogMeta.PositionY = questionPosition.Y;
            questionDialogMeta.WindowType = WBDialogWindowType.Question;
            _questionDialogWindow = new WBDialogWindow(questionDialogMeta);
            _questionDialogWindow.Visibility = Visibility.Collapsed;
            (((Page)App.Current.RootVisual).WindowsPlane.Children).Add(_questionDialogWindow);

            WBDialogWindowMetaDescription errorDialogMeta = new WBDialogWindowMetaDescription();
            errorDialogMeta.BlockDesigner = true;
            errorDialogMeta.DisplayCancelButton = false;
            // The error and success dialogs show OK only.
            errorDialogMeta.DisplayOkButton = true;
            errorDialogMeta.Height = 220;
            errorDialogMeta.Width = 400;
            Point errorPosition = WBHelper.CalculateControlCentralPosition(errorDialogMeta.Height, errorDialogMeta.Width);
            errorDialogMeta.PositionX = errorPosition.X;
            errorDialogMeta.PositionY = errorPosition.Y;
            errorDialogMeta.WindowType = WBDialogWindowType.Error;
            _errorDialogWindow = new WBDialogWindow(errorDialogMeta);
            _errorDialogWindow.Visibility = Visibility.Collapsed;
            (((Page)App.Current.RootVisual).WindowsPlane.Children).Add(_errorDialogWindow);

            WBDialogWindowMetaDescription successDialogMeta = new WBDialogWindowMetaDescription();
            successDialogMeta.BlockDesigner = true;
            successDialogMeta.DisplayCancelButton = false;
            successDialogMeta.DisplayOkButton = true;
            successDialogMeta.Height = 220;
            successDialogMeta.Width = 400;
            Point successPosition = WBHelper.CalculateControlCentralPosition(successDialogMeta.Height, successDialogMeta.Width);
            successDialogMeta.PositionX = successPosition.X;
            successDialogMeta.PositionY = successPosition.Y;
            successDialogMeta.WindowType = WBDialogWindowType.Success;
            _successDialogWindow = new WBDialogWindow(successDialogMeta);
            _successDialogWindow.Visibility = Visibility.Collapsed;
            (((Page)App.Current.RootVisual).WindowsPlane.Children).Add(_successDialogWindow);
        }

        /*--------------------------------------------------------------------------*/

        public static void UpdateCultureInfo()
        {
            // Captions are set on both buttons of every dialog, including hidden buttons, so a
            // button shown later already carries the current text. The error dialog also gets its
            // Details caption.
            _informationDialogWindow.ButtonCancel.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.CancelButtonLabel;
            _informationDialogWindow.ButtonOk.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.OkButtonLabel;


            _questionDialogWindow.ButtonCancel.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.CancelButtonLabel;
            _questionDialogWindow.ButtonOk.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.OkButtonLabel;



            _errorDialogWindow.ButtonCancel.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.CancelButtonLabel;
            _errorDialogWindow.ButtonOk.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.OkButtonLabel;
            _errorDialogWindow.ButtonDetails.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.WBICVMessages.DetailsButtonLabel;

            _successDialogWindow.ButtonCancel.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.CancelButtonLabel;
            _successDialogWindow.ButtonOk.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.OkButtonLabel;
        }

        /*--------------------------------------------------------------------------*/

        public static void ShowInformation(string messageText)
        {
            // There is a single instance per kind, so a second call while the dialog is visible
            // replaces its text instead of opening another window.
            _informationDialogWindow.SetEditorMode(WBEditorMode.DesignerBlocked);
            _informationDialogWindow.Message.Text = messageText;
            _informationDialogWindow.Visibility = Visibility.Visible;
        }

        /*--------------------------------------------------------------------------*/

        public static void HideInformation()
        {
            _informationDialogWindow.Close();
        }

        /*--------------------------------------------------------------------------*/

        public static void ShowQuestion(string messageText)
        {
            _questionDialogWindow.SetEditorMode(WBEditorMode.DesignerBlocked);
            _questionDialogWindow.Message.Text = messageText;
            _questionDialogWindow.Visibility = Visibility.Visible;
        }

        /*--------------------------------------------------------------------------*/

        public static void HideQuestion()
        {
            _questionDialogWindow.Close();
        }

        /*--------------------------------------------------------------------------*/

        public static void ShowError(string messageText)
        {
            // Shows the message text as given, unlike the overload that takes two texts and
            // appends the details.
            _errorDialogWindow.SetEditorMode(WBEditorMode.DesignerBlocked);
            _errorDialogWindow.Message.Text = messageText;
            _errorDialogWindow.Visibility = Visibility.Visible;
            _errorDialogWindow.Message.IsEnabled = true;            
            // Every ShowError overload shows the Details button and enables the message element.
            _errorDialogWindow.ButtonDetails.Visibility = Visibility.Visible;
        }

        /*--------------------------------------------------------------------------*/

        public static void ShowError(string messageText, string detailsText)
        {            
            _errorDialogWindow.SetEditorMode(WBEditorMode.DesignerBlocked);
            // The two texts are joined with no separator: "Save failed." and "Timeout" give "Save
            // failed.Timeout".
            _errorDialogWindow.Message.Text = messageText + detailsText;
            _errorDialogWindow.Visibility = Visibility.Visible;
            _errorDialogWindow.Message.IsEnabled = true;
            _errorDialogWindow.ButtonDetails.Visibility = Visibility.Visible;
        }

        /*--------------------------------------------------------------------------*/

        public static void ShowError(string messageText, bool showButton)
        {
            _errorDialogWindow.SetEditorMode(WBEditorMode.DesignerBlocked);
            _errorDialogWindow.Message.Text = messageText;
            _errorDialogWindow.Visibility = Visibility.Visible;
            _errorDialogWindow.Message.IsEnabled = true;
            // Only this overload sets the OK button's visibility. The other overloads leave it as
            // it was, so after ShowError("a", false), a later ShowError("b") still has OK
            // collapsed.
            _errorDialogWindow.ButtonOk.Visibility = showButton == true ? Visibility.Visible : Visibility.Collapsed;
            _errorDialogWindow.ButtonDetails.Visibility = Visibility.Visible;
        }

        /*--------------------------------------------------------------------------*/

        public static void HideError()
        {
            _errorDialogWindow.Close();
        }

        /*--------------------------------------------------------------------------*/

        public static void ShowSuccess(string messageText)
        {
            // Same steps as ShowInformation, applied to the success dialog, which offers only OK.
            _successDialogWindow.SetEditorMode(WBEditorMode.DesignerBlocked);
            _successDialogWindow.Message.Text = messageText;
            _successDialogWindow.Visibility = Visibility.Visible;
        }

        /*--------------------------------------------------------------------------*/

        public static void HideSuccess()
        {
            _successDialogWindow.Close();
        }

        /*--------------------------------------------------------------------------*/
    }

    /*--------------------------------------------------------------------------*/
}
