// Stand-in for the SharePoint host (see SPContent.cs): the base of a feature's receiver, whose
// methods SharePoint calls when the feature is installed, activated, deactivated or uninstalled.
namespace Microsoft.SharePoint
{
    public abstract partial class SPFeatureReceiver
    {
        public abstract void FeatureInstalled(SPFeatureReceiverProperties properties);
        public abstract void FeatureActivated(SPFeatureReceiverProperties properties);
        public abstract void FeatureDeactivating(SPFeatureReceiverProperties properties);
        public abstract void FeatureUninstalling(SPFeatureReceiverProperties properties);
    }

    /// <summary>What SharePoint hands a feature receiver; the project's receiver reads none of it.</summary>
    public partial class SPFeatureReceiverProperties
    {
    }
}
