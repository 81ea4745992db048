/*
 * Holds workflow validation results and copies the errors into a separate collection, leaving this
 * one unchanged.
 */
namespace WBDesignerProto4
{
    using System.Collections.Generic;

    /// <summary>
    /// Collection containing WBWorkflowValidationResult.
    /// </summary>
    public class WBWorkflowValidationResultCollection : List<WBWorkflowValidationResult>
    {
        /// <summary>
        /// The results of type Error.
        /// </summary>
        public WBWorkflowValidationResultCollection GetErrors()
        {
            WBWorkflowValidationResultCollection errors = new WBWorkflowValidationResultCollection();
            // Errors keep their original order; with no errors the result is empty, not null.
            errors.AddRange(this.FindAll(result => result.Type == WBWorkflowValidationResultType.Error));
            return errors;
        }
    }
}
