/*
 * Shows workflow validation results as a list. The workflow is validated once, when the window is
 * built. The results are kept for read-only access through ValidationResults, and a stretched
 * ListBox is built in code inside LayoutRoot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WBDesignerProto4;

namespace WBDesignerProto4
{
    public partial class WBValidationReportWindow : UserControl
    {
        #region PRIVATE FIELDS

        private WBWorkflowValidationResultCollection validationResults;

        #endregion

        #region PROPERTIES
        public WBWorkflowValidationResultCollection ValidationResults
        {
            get { return validationResults; }
        }
        #endregion

        #region CONSTRUCTORS
        
        public WBValidationReportWindow()
        {
            InitializeComponent();

            // The results are a snapshot; changes to the workflow afterwards are not shown unless
            // a new window is created.
            validationResults = WBWorkflowManager.ValidateWorkflow();

            // build list of validation results
            ListBox resultList = new ListBox();
            resultList.VerticalAlignment = VerticalAlignment.Stretch;
            resultList.HorizontalAlignment = HorizontalAlignment.Stretch;
            LayoutRoot.Children.Add(resultList);
            

            foreach (WBWorkflowValidationResult result in validationResults)
            {
                ListBoxItem item = new ListBoxItem();

                // Each line reads "<type display name>: <title> <message>"; for example, a result
                // with Title "Start" and Message "missing" shows as "<name>: Start missing".
                item.Content = WBHelper.GetDisplayNameFromEnumType(result.Type) + ": " + result.Title + " " + result.Message;
                resultList.Items.Add(item);
            }
        }
        #endregion
    }
}
