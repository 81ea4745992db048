namespace Sysabex.WorkBoxTest.Pages.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Sysabex_WorkBox_Pages_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Sysabex_WorkBox_Pages_Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sysabex.WorkBoxTest.Pages.Resources.Sysabex.WorkBox.Pages.Resources", typeof(Sysabex_WorkBox_Pages_Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string WBActionDoesNotExist {
            get {
                return ResourceManager.GetString("WBActionDoesNotExist", resourceCulture);
            }
        }
        
        internal static string WBActionFillFields {
            get {
                return ResourceManager.GetString("WBActionFillFields", resourceCulture);
            }
        }
        
        internal static string WBActionMade {
            get {
                return ResourceManager.GetString("WBActionMade", resourceCulture);
            }
        }
        
        internal static string WBActionNotEnoughPriviliges {
            get {
                return ResourceManager.GetString("WBActionNotEnoughPriviliges", resourceCulture);
            }
        }
        
        internal static string WBActionsChooseStart {
            get {
                return ResourceManager.GetString("WBActionsChooseStart", resourceCulture);
            }
        }
        
        internal static string WBActionsStart {
            get {
                return ResourceManager.GetString("WBActionsStart", resourceCulture);
            }
        }
        
        internal static string WBActionsToStartWorkflow {
            get {
                return ResourceManager.GetString("WBActionsToStartWorkflow", resourceCulture);
            }
        }
        
        internal static string WBActionsWorkflowOperations {
            get {
                return ResourceManager.GetString("WBActionsWorkflowOperations", resourceCulture);
            }
        }
        
        internal static string WBAddIncorrectChars {
            get {
                return ResourceManager.GetString("WBAddIncorrectChars", resourceCulture);
            }
        }
        
        internal static string WBAddNameExist {
            get {
                return ResourceManager.GetString("WBAddNameExist", resourceCulture);
            }
        }
        
        internal static string WBAddWorkflowDescription {
            get {
                return ResourceManager.GetString("WBAddWorkflowDescription", resourceCulture);
            }
        }
        
        internal static string WBAddWorkflowName {
            get {
                return ResourceManager.GetString("WBAddWorkflowName", resourceCulture);
            }
        }
        
        internal static string WBAddWorkflowNameAndDescription {
            get {
                return ResourceManager.GetString("WBAddWorkflowNameAndDescription", resourceCulture);
            }
        }
        
        internal static string WBAddWorkflowWriteNameAndDescription {
            get {
                return ResourceManager.GetString("WBAddWorkflowWriteNameAndDescription", resourceCulture);
            }
        }
        
        internal static string WBAssociated {
            get {
                return ResourceManager.GetString("WBAssociated", resourceCulture);
            }
        }
        
        internal static string WBBackToList {
            get {
                return ResourceManager.GetString("WBBackToList", resourceCulture);
            }
        }
        
        internal static string WBCancel {
            get {
                return ResourceManager.GetString("WBCancel", resourceCulture);
            }
        }
        
        internal static string WBCreateNewWorkflow {
            get {
                return ResourceManager.GetString("WBCreateNewWorkflow", resourceCulture);
            }
        }
        
        internal static string WBCreateWorkBoxWorkflow {
            get {
                return ResourceManager.GetString("WBCreateWorkBoxWorkflow", resourceCulture);
            }
        }
        
        internal static string WBCreateWorkflow {
            get {
                return ResourceManager.GetString("WBCreateWorkflow", resourceCulture);
            }
        }
        
        internal static string WBCurrentWorkBoxWorkflows {
            get {
                return ResourceManager.GetString("WBCurrentWorkBoxWorkflows", resourceCulture);
            }
        }
        
        internal static string WBDevelopAdministrate {
            get {
                return ResourceManager.GetString("WBDevelopAdministrate", resourceCulture);
            }
        }
        
        internal static string WBFieldControlErrorDateTime {
            get {
                return ResourceManager.GetString("WBFieldControlErrorDateTime", resourceCulture);
            }
        }
        
        internal static string WBFieldControlErrorDouble {
            get {
                return ResourceManager.GetString("WBFieldControlErrorDouble", resourceCulture);
            }
        }
        
        internal static string WBFieldControlErrorGuid {
            get {
                return ResourceManager.GetString("WBFieldControlErrorGuid", resourceCulture);
            }
        }
        
        internal static string WBFieldControlErrorInt {
            get {
                return ResourceManager.GetString("WBFieldControlErrorInt", resourceCulture);
            }
        }
        
        internal static string WBFor {
            get {
                return ResourceManager.GetString("WBFor", resourceCulture);
            }
        }
        
        internal static string WBHistoryDate {
            get {
                return ResourceManager.GetString("WBHistoryDate", resourceCulture);
            }
        }
        
        internal static string WBHistoryMadeBy {
            get {
                return ResourceManager.GetString("WBHistoryMadeBy", resourceCulture);
            }
        }
        
        internal static string WBListDescription {
            get {
                return ResourceManager.GetString("WBListDescription", resourceCulture);
            }
        }
        
        internal static string WBListInformation {
            get {
                return ResourceManager.GetString("WBListInformation", resourceCulture);
            }
        }
        
        internal static string WBListName {
            get {
                return ResourceManager.GetString("WBListName", resourceCulture);
            }
        }
        
        internal static string WBListWebAddress {
            get {
                return ResourceManager.GetString("WBListWebAddress", resourceCulture);
            }
        }
        
        internal static string WBMakeAction {
            get {
                return ResourceManager.GetString("WBMakeAction", resourceCulture);
            }
        }
        
        internal static string WBMenuItemDescription {
            get {
                return ResourceManager.GetString("WBMenuItemDescription", resourceCulture);
            }
        }
        
        internal static string WBMenuItemTitle {
            get {
                return ResourceManager.GetString("WBMenuItemTitle", resourceCulture);
            }
        }
        
        internal static string WBSettings {
            get {
                return ResourceManager.GetString("WBSettings", resourceCulture);
            }
        }
        
        internal static string WBSureToDelete {
            get {
                return ResourceManager.GetString("WBSureToDelete", resourceCulture);
            }
        }
        
        internal static string WBWorkBoxAdministration {
            get {
                return ResourceManager.GetString("WBWorkBoxAdministration", resourceCulture);
            }
        }
        
        internal static string WBWorkBoxMakeAction {
            get {
                return ResourceManager.GetString("WBWorkBoxMakeAction", resourceCulture);
            }
        }
        
        internal static string WBWorkBoxWorkflowHistory {
            get {
                return ResourceManager.GetString("WBWorkBoxWorkflowHistory", resourceCulture);
            }
        }
        
        internal static string WBWorkBoxWorkflows {
            get {
                return ResourceManager.GetString("WBWorkBoxWorkflows", resourceCulture);
            }
        }
        
        internal static string WBWorkflowClickToEdit {
            get {
                return ResourceManager.GetString("WBWorkflowClickToEdit", resourceCulture);
            }
        }
        
        internal static string WBWorkflowDescription {
            get {
                return ResourceManager.GetString("WBWorkflowDescription", resourceCulture);
            }
        }
        
        internal static string WBWorkflowError {
            get {
                return ResourceManager.GetString("WBWorkflowError", resourceCulture);
            }
        }
        
        internal static string WBWorkflowHistory {
            get {
                return ResourceManager.GetString("WBWorkflowHistory", resourceCulture);
            }
        }
    }
}
