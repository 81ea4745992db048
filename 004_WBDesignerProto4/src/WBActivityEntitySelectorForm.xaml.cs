/*
 * A user control that shows a lookup tree rooted at a path from its meta description. The
 * constructor stores that path in static helper state, splits it into nodes and sets the tree's
 * selectable and allowed child types. It then requests the children of the path from the web
 * service client and subscribes to the response. The response handler takes the first returned
 * node whose type matches and installs it as the tree's root leaf.
 */
using System.Windows.Browser;
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBActivityEntitySelectorForm : UserControl
    {
        private string[] selectableTypesArray;
        private string[] allowedChildrenTypesArray;

        /// <summary>
        /// All members are static, so every form instance shares one path, node list and tree
        /// reference; a second form overwrites what the first stored.
        /// </summary>
        private struct WBActivityEntityPathHelper
        {
            public static string Path { get; set; }
            public static string[] PathNodes { get; set; }
            public static int CurrentNode { get; set; }
            public static WBTreeLeafControl CurrentTreeLeafControl { get; set; }
            public static WBTreeControl TreeControl { get; set; }
            
            public static void RetrieveNodesFromPathString()
            {
                // necessary because sometimes data retrieved from the server might have not been unescaped
                Path = HttpUtility.HtmlDecode(Path);

                // Split always returns at least one element, so PathNodes is never empty once this
                // runs; for example "a/b" gives ["a","b"].
                PathNodes = Path.Split('/');
            }            
        }

        public WBActivityEntitySelectorForm(WBActivityEntitySelectorMetaDescription meta)
        {
            InitializeComponent();
            
            tree.RootPath = WBActivityEntityPathHelper.Path = meta.RootPath;

            WBActivityEntityPathHelper.RetrieveNodesFromPathString();

            // Both type lists are semicolon-separated, for example "A;B" becomes ["A","B"], and
            // each array is handed to the tree and also kept locally.
            tree.SelectableTypes = selectableTypesArray = meta.SelectableTypes.Split(';');
            tree.AllowedChildTypes = allowedChildrenTypesArray = meta.AllowedChildTypes.Split(';');

            // Because the split always yields at least one node, this check passes whenever the
            // path was split.
            if (WBActivityEntityPathHelper.PathNodes != null && WBActivityEntityPathHelper.PathNodes.Length > 0)
            {
                WBWebServiceClient.GetLookupChildrenNodes(WBActivityEntityPathHelper.Path);
                WBWebServiceClient.RetrievedLookupChildNodes += new System.EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);
            }
        }

        private void WBWebServiceClient_RetrievedLookupChildNodes(object sender, WBWebResponse_LookupNodesRetrievedEventArgs e)
        {
            // The handler removes itself on the first response, so later lookups raised by other
            // code do not rebuild this tree. Removing with a new delegate works because delegates
            // compare equal by target and method.
            WBWebServiceClient.RetrievedLookupChildNodes -= new System.EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);

            if (e.ChildTreeNodes != null && e.ChildTreeNodes.Count > 0)
            {
                bool found = false;
                foreach (WBTreeNode childTreeNode in e.ChildTreeNodes)
                {
                    if (found)
                        break;

                    // The loop runs only for i = 0, so only the first allowed child type is
                    // compared.
                    for (int i = 0; i < 1; i++)
                    {
                        // A node matches when its type equals the parent type of the first allowed
                        // child type. With allowed types "A;B", only nodes of A's parent type
                        // qualify.
                        if (childTreeNode.Type == WBHelper.GetParentType((WBTreeNodeType)WBHelper.TypeFromString(allowedChildrenTypesArray[i], true, typeof(WBTreeNodeType))))
                        {
                            WBTreeLeafControl leafControl;

                            // The matching node becomes a root leaf. It is added both to the
                            // visual children and to the leaf collection, and then set as the
                            // tree's root before the tree is refreshed.
                            WBTreeLeafMeta treeLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Root, tree);
                            treeLeafMeta.treeNode = childTreeNode;
                            treeLeafMeta.Title = treeLeafMeta.treeNode.Title;

                            leafControl = new WBTreeLeafControl(treeLeafMeta, null);

                            leafControl.IsActivityEntitySelector = true;

                            tree.LeafControls.Children.Add(leafControl);
                            tree.TreeLeafControlCollection.Add(leafControl);
                            tree.Root = leafControl;
                            tree.UpdateTree();

                            // Setting found stops the outer loop, so at most one root leaf is
                            // created per response.
                            found = true;
                            break;
                        }
                    }
                }
            }
        }

        public void Save()
        { }
    }
}
