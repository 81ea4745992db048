using System;

namespace Sysabex.WorkBox.Common
{
    /// <summary>
    /// The licence check of workflow associations. No licence data exists in this product's files
    /// and none is made, so the check stays in force: there is no licence, and no workflow can be
    /// added to one.
    /// </summary>
    public static class WBLicense
    {
        public static bool CheckLicense()
        {
            return false;
        }

        public static bool AddWorkflow(Guid siteId, Guid webId, Guid listId, Guid workflowId)
        {
            return false;
        }
    }
}
