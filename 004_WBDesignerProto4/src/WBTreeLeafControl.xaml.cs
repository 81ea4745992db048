/*
 * Each instance is one node row of a tree, driven by a WBTreeLeafMeta. The constructor registers
 * the row in the parent tree's flat TreeLeafControlCollection and restores its expanded or
 * collapsed state from the tree's GUID-keyed dictionary. It then builds child rows recursively
 * from the meta's ChildLeafs. Expanding a node fills ChildLeafs, either from the workflow
 * parameter list or from an asynchronous WBWebServiceClient lookup that at most one row at a time
 * claims. After that it calls UpdateTree and raises TreeLeafRetrievedLookupChildNodes. Paths built
 * from InternalName segments feed the lookups, and row position in the flat collection places the
 * selection bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Browser;





namespace WBDesignerProto4
{
    public partial class WBTreeLeafControl : UserControl
    {
        /// <summary>
        /// Node data shared with the tree; the constructor writes this control back into its
        /// TreeLeafControl, so code holding only the meta can reach the row.
        /// </summary>
        private WBTreeLeafMeta _treeLeafMeta;
        /// <summary>
        /// Starts as Collapsed, but the constructor overwrites it with any state already recorded
        /// for the node's GUID.
        /// </summary>
        private WBTreeLeafControlState _controlState = WBTreeLeafControlState.Collapsed;
        /// <summary>
        /// Null for the top row; GetPath recurses through this field to prefix ancestor segments.
        /// </summary>
        private WBTreeLeafControl _parentTreeLeafControl;

        public int Level;
        /// <summary>
        /// Changes only how this row builds its own path segment in GetPath; RedrawControl does not
        /// copy it to the child rows it creates.
        /// </summary>
        public bool IsActivityEntitySelector;

        #region Properties

        public WBTreeLeafControlState ControlState
        {
            get { return _controlState; }
        }

        public WBTreeLeafMeta TreeLeafMeta
        {
            get { return _treeLeafMeta; }
        }

        public WBTreeLeafControl ParentTreeLeafControl
        {
            get { return _parentTreeLeafControl; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs after tree node have been added from web service server
        /// </summary>
        public event EventHandler<WBTreeLeafRetrievedLookupChildNodesEventArgs> TreeLeafRetrievedLookupChildNodes;

        #endregion


        /// <summary>
        /// The order matters: the row is appended to the flat collection before RedrawControl
        /// builds its children, so the collection ends up in depth-first, parent-before-child order
        /// that matches the rows top to bottom.
        /// </summary>
        public WBTreeLeafControl(WBTreeLeafMeta treeLeafMeta, WBTreeLeafControl parentLeafControl)
        {
            InitializeComponent();

            _treeLeafMeta = treeLeafMeta;
            _treeLeafMeta.TreeLeafControl = this;
            _parentTreeLeafControl = parentLeafControl;

            

            // Every constructed row appends itself here; AddToChildren depends on this and moves
            // the entry afterwards.
            _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.Add(this);            

            // get control state from the parent tree control
            WBTreeLeafControlState controlState;

            // A missing GUID throws KeyNotFoundException, which is mapped to None so a first-time
            // node is told apart from a known one.
            try
            {
                controlState = _treeLeafMeta.ParentTreeControl.TreeLeafsSelectionStates[_treeLeafMeta.GUID];
            }
            catch (System.Collections.Generic.KeyNotFoundException) // no state was recorded for this node
            {
                controlState = WBTreeLeafControlState.None;
            }

            // A known node gets its recorded state back, so a row rebuilt for the same GUID
            // reopens the way it was left.
            if (controlState != WBTreeLeafControlState.None)
            {
                _controlState = _treeLeafMeta.ParentTreeControl.TreeLeafsSelectionStates[_treeLeafMeta.GUID];
            }
            else
            {
                // A first-time node is recorded as Collapsed, which matches the field's default
                // used by ChangeState just below.
                _treeLeafMeta.ParentTreeControl.TreeLeafsSelectionStates.Add(_treeLeafMeta.GUID, WBTreeLeafControlState.Collapsed);            
            }          

            // Sets the icon and ChildStack visibility for the restored state and writes that state
            // back to the dictionary.
            ChangeState(_controlState);

            UpdateControl();
            // Creates one child row per entry in ChildLeafs, and each child does the same, so the
            // whole known subtree is built here.
            RedrawControl();

            // add event handlers
            this.MouseLeftButtonDown += new MouseButtonEventHandler(WBTreeLeafControl_MouseLeftButtonDown);
            this.StateIcon_Collapsed.MouseLeftButtonDown += new MouseButtonEventHandler(StateIcon_Collapsed_MouseLeftButtonDown);
            this.StateIcon_Outlined.MouseLeftButtonDown += new MouseButtonEventHandler(StateIcon_Outlined_MouseLeftButtonDown);

            // hide ability to expand outline on children end nodes            
            if (_treeLeafMeta.treeNode.Type == WBTreeNodeType.BoxFunction ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.ListColumn ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.ListContentType ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.ListItemField ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.ListParameter ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.WorkflowParameter ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.WebParameter)
            {
                // This must come after ChangeState, because ChangeState makes one of the two state
                // icons visible again.
                StateIcon_Collapsed.Visibility = Visibility.Collapsed;
                StateIcon_Outlined.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Two paths: WorkflowParameters children are built at once from WBObjectManager and the
        /// event fires immediately; most other types send a web service request and finish later in
        /// WBWebServiceClient_RetrievedLookupChildNodes. ListColumn and ListItemField do neither.
        /// </summary>
        public void GetChildNodes(WBTreeLeafControl leafControl)
        {        
            if (_treeLeafMeta.treeNode.Type == WBTreeNodeType.WorkflowParameters)
            {
                foreach (WBWorkflowParameterMeta parameter in WBObjectManager.wbWorkflowParameterMetaCollection)
                {                                                                     
                    WBTreeNode newTreeNode = new WBTreeNode();
                    // The parameter GUID becomes this child's InternalName, so it is the segment
                    // GetPath uses for the child.
                    newTreeNode.InternalName = parameter.GUID.ToString();
                    newTreeNode.Title = parameter.ParameterName;
                    newTreeNode.Type = WBTreeNodeType.WorkflowParameter;
                    newTreeNode.ValueType = parameter.Type;
                    WBTreeLeafMeta parameterNode = new WBTreeLeafMeta(WBTreeLeafType.Folder, _treeLeafMeta.ParentTreeControl);
                    parameterNode.treeNode = newTreeNode;
                    parameterNode.Title = parameter.ParameterName;
                    _treeLeafMeta.ChildLeafs.Add(parameterNode);
                    // UpdateTree runs once per parameter, not once after the loop.
                    _treeLeafMeta.ParentTreeControl.UpdateTree();
                }

                //
                // Fire event, couldn't think of a good way to organize the client code flow in here for functions.
                //
                if (TreeLeafRetrievedLookupChildNodes != null)
                {
                    // The sender is null; handlers must take the row and the tree from the event
                    // args.
                    TreeLeafRetrievedLookupChildNodes(null, new WBTreeLeafRetrievedLookupChildNodesEventArgs(this, this.TreeLeafMeta.ParentTreeControl));
                }
                return;
            }


            // These types return with no request and no event, so listeners waiting on
            // TreeLeafRetrievedLookupChildNodes are not notified.
            if (_treeLeafMeta.treeNode.Type == WBTreeNodeType.ListColumn ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.ListItemField)
            {
                return;
            }

            // show mask if necessary
            if (_treeLeafMeta.ParentTreeControl.ParentForm != null)
            {
                // The mask stays up until the response handler turns it off.
                _treeLeafMeta.ParentTreeControl.ParentForm.ToggleTreeMask(true);
            }

            // register this tree leaf control for the WS retrieval
            if (WBWebServiceClient.ListeningTreeLeafControl == null)
            {
                // Only the first requester claims the shared listener slot; a second request made
                // while the slot is held does not replace it, and its response handler will skip
                // adding nodes.
                WBWebServiceClient.ListeningTreeLeafControl = leafControl;
            }

            // request child nodes
            WBWebServiceClient.GetLookupChildrenNodes(leafControl.GetPath());
            // add event listener to continue processing after nodes have been retrieved
            WBWebServiceClient.RetrievedLookupChildNodes -= new EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);
            // Removing before adding keeps at most one subscription of this handler per instance,
            // even if the node is expanded repeatedly.
            WBWebServiceClient.RetrievedLookupChildNodes += new EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);
        }


        #region Event Handlers

        /// <summary>
        /// The client event is static, so every subscribed row receives every response. Only the
        /// row stored in ListeningTreeLeafControl adds children, then releases the slot. The local
        /// event is raised whether or not this row processed the response.
        /// </summary>
        private void WBWebServiceClient_RetrievedLookupChildNodes(object sender, WBWebResponse_LookupNodesRetrievedEventArgs e)
        {
            // The handler detaches itself first, so one response is handled once per subscription,
            // and a later GetChildNodes must subscribe again.
            WBWebServiceClient.RetrievedLookupChildNodes -= new EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);

            // hide mask
            if (_treeLeafMeta.ParentTreeControl.ParentForm != null)
            {
                _treeLeafMeta.ParentTreeControl.ParentForm.ToggleTreeMask(false);
            }

            // make sure it's still listenning as we don't want to process every node's requests
            if (WBWebServiceClient.ListeningTreeLeafControl != null && WBWebServiceClient.ListeningTreeLeafControl == this)
            {
                // add nodes to tree
                if (e != null && e.ChildTreeNodes != null)
                {
                    // Each returned node is added at most once. If the tree has an
                    // AllowedChildTypes list, a node is added only when its type matches one of
                    // those strings after conversion to WBTreeNodeType. Otherwise every node is
                    // added.
                    foreach (WBTreeNode nodeItem in e.ChildTreeNodes)
                    {
                        if (_treeLeafMeta.ParentTreeControl.AllowedChildTypes != null && _treeLeafMeta.ParentTreeControl.AllowedChildTypes.Length > 0)
                        {
                            // check if node type is in the allowed list
                            for (int index = 0; index < _treeLeafMeta.ParentTreeControl.AllowedChildTypes.Length; index++)
                            {
                                // if type is allowed add to the search tree
                                if (nodeItem.Type == (WBTreeNodeType)WBHelper.TypeFromString(_treeLeafMeta.ParentTreeControl.AllowedChildTypes[index], true, typeof(WBTreeNodeType)))
                                {
                                    // the return node already exists, do not double up - this is a work around
                                    if (LeafExists(nodeItem.InternalName))
                                    {
                                        // A node already present by InternalName is skipped, and
                                        // the scan of allowed types stops for it.
                                        break;
                                    }

                                    // add to tree                          
                                    WBTreeLeafMeta tempLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Folder, _treeLeafMeta.ParentTreeControl);
                                    tempLeafMeta.treeNode = nodeItem;
                                    tempLeafMeta.Title = nodeItem.Title;
                                    _treeLeafMeta.ChildLeafs.Add(tempLeafMeta);
                                    // Breaking after the first match keeps a node from being added
                                    // twice when its type appears more than once in
                                    // AllowedChildTypes.
                                    break;
                                }
                            }
                        }
                        else // otherwise add all children                        
                        {
                            // the return node already exists, do not double up - this is a work around
                            if (LeafExists(nodeItem.InternalName))
                            {
                                // Same duplicate check as the filtered branch: repeated expansions
                                // do not stack copies of the same InternalName.
                                continue;
                            }

                            // add to tree                          
                            WBTreeLeafMeta tempLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Folder, _treeLeafMeta.ParentTreeControl);
                            tempLeafMeta.treeNode = nodeItem;
                            tempLeafMeta.Title = nodeItem.Title;
                            _treeLeafMeta.ChildLeafs.Add(tempLeafMeta);
                        }
                    }
                }
                                               
                // UpdateTree runs once, after all children have been added to ChildLeafs.
                _treeLeafMeta.ParentTreeControl.UpdateTree();                               

                // Clearing the slot lets the next GetChildNodes call claim it.
                WBWebServiceClient.ListeningTreeLeafControl = null;       
                
                // if this is a list we need to get all child nodes recursively to all list items
                // this is so we can mark selected list items in the future for the GetItemById method in SPServices
                if (this.TreeLeafMeta.treeNode.Type == WBTreeNodeType.List && TreeLeafMeta.HasChildNodes())
                {
                    // For a List, each ListItem child is expanded in turn;
                    // leafMeta.TreeLeafControl must already be set, which only happens when a row
                    // is constructed for that meta. Because the slot was just cleared, the first
                    // of these calls claims it.
                    foreach (WBTreeLeafMeta leafMeta in this.TreeLeafMeta.ChildLeafs)
                    {
                        if (leafMeta.treeNode.Type == WBTreeNodeType.ListItem)
                        {
                            leafMeta.TreeLeafControl.GetChildNodes(leafMeta.TreeLeafControl);
                        }
                    }
                    // Selects the list row again after its items have been requested.
                    this.Select();
                }
            }

            //
            // Fire event, couldn't think of a good way to organize the client code flow in here for functions.
            //
            if (TreeLeafRetrievedLookupChildNodes != null)
            {                
                // Raised for every response this instance receives, including ones where it was
                // not the listener and added nothing.
                TreeLeafRetrievedLookupChildNodes(null, new WBTreeLeafRetrievedLookupChildNodesEventArgs(this, this.TreeLeafMeta.ParentTreeControl));
            }                       
        }

        /// <summary>
        /// Linear scan of direct children only, comparing InternalName exactly; it returns false
        /// when ChildLeafs is empty.
        /// </summary>
        private bool LeafExists(string internalName)
        {
            foreach (WBTreeLeafMeta leafMeta in _treeLeafMeta.ChildLeafs)
            {
                if (leafMeta.treeNode.InternalName == internalName)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Expands the row from code. It does nothing for BoxFunction and WorkflowParameter nodes,
        /// or when the row is not Collapsed. Unlike the click handler, a row that is already
        /// Outlined is not fetched again.
        /// </summary>
        public void Outline()
        {
            if (!(_treeLeafMeta.treeNode.Type == WBTreeNodeType.BoxFunction ||
                _treeLeafMeta.treeNode.Type == WBTreeNodeType.WorkflowParameter))
            {
                if (_controlState == WBTreeLeafControlState.Collapsed)
                {
                    GetChildNodes(this);
                    ChangeState(WBTreeLeafControlState.Outlined);
                }
            }
        }
        

        /// <summary>
        /// In normal mode each row contributes "/" plus its InternalName, prefixed by its
        /// ancestors: root "web", child "Lists", grandchild "Tasks" gives "/web/Lists/Tasks".
        /// </summary>
        public string GetPath()
        {
            string path = "";

            // if not activity return regular path without considering website address            
            if (IsActivityEntitySelector == false)
            {
                path = path + "/" + _treeLeafMeta.treeNode.InternalName;
            }
            else // consider the root path only in the top control!
            {
                // In activity mode only the top row starts from the tree's RootPath; lower rows
                // start empty.
                if (this.ParentTreeLeafControl == null)
                {
                    path = path + this._treeLeafMeta.ParentTreeControl.RootPath;
                }

                // The node's name is appended unless RootPath already ends with it: RootPath
                // "/sites/a" with InternalName "a" stays "/sites/a", while InternalName "b" gives
                // "/sites/a/b".
                string[] brokenUp = path.Split('/');
                if (brokenUp != null)
                {
                    if (brokenUp[brokenUp.Length - 1] != _treeLeafMeta.treeNode.InternalName)
                    {
                        path = path + "/" + _treeLeafMeta.treeNode.InternalName;
                    }
                }
                else 
                {
                    path = path + "/" + _treeLeafMeta.treeNode.InternalName;
                }
            }                                   

            // tree to top call
            if (_parentTreeLeafControl != null)
            {
                // Recursion ends at the row with no parent; each ancestor builds its segment from
                // its own IsActivityEntitySelector.
                return _parentTreeLeafControl.GetPath() + path;
            }

            return path;
        }


        /// <summary>
        /// For Child search nodes the last path segment is moved after the conditions. For ListItem
        /// and ListItemField nodes the form's lookup conditions are spliced in. Example:
        /// "/web/Lists/Tasks" on a Child ListItem gives "/web/Lists" + conditions + "/Tasks".
        /// </summary>
        public string GetPathWithConditions()
        {
            string path = "";
            
            string tempPath = "";

            string tempCondition = "";           

            string listItemTitle = "";

            //
            // Build top part of the path
            //
            path = GetPath();
            
            if (TreeLeafMeta.treeNode.SearchType == WBSearchType.Child)
            {
                string[] brokenUp = path.Split('/');

                if (brokenUp.Length > 0)
                {
                    // Walks backwards from the second-to-last segment down to index 1. This drops
                    // the empty segment before the leading slash and the last segment, and
                    // rebuilds "/web/Lists" from ["", "web", "Lists", "Tasks"].
                    for (int i = brokenUp.Length - 2; i > 0; i--)
                    {
                        if (tempPath != null)
                        {
                            tempPath = "/" + brokenUp[i] + tempPath;
                        }
                        else
                        {
                            tempPath = "/" + brokenUp[i];
                        }
                        
                    }

                    // The last segment, "Tasks" in the example, is held back and appended after
                    // the conditions.
                    listItemTitle = brokenUp[brokenUp.Length-1];
                }            
            }
            else
            {                
                tempPath = path;
            }


            //
            // Build condition part of the path
            //            
            if (TreeLeafMeta.treeNode.Type == WBTreeNodeType.ListItem || TreeLeafMeta.treeNode.Type == WBTreeNodeType.ListItemField)
            {
                // ParentForm is dereferenced here without the null check used in GetChildNodes.
                tempCondition = tempPath + TreeLeafMeta.ParentTreeControl.ParentForm.lookupConditionCollection.GetConditions();
            }
            else
            {
                tempCondition = tempPath;
            }

            if (TreeLeafMeta.treeNode.SearchType == WBSearchType.Child)
            {
                // Non-Child nodes keep their full path, so nothing is appended for them.
                tempCondition = tempCondition + "/" + listItemTitle;
            }

            return tempCondition;
        }


        /// <summary>
        /// Works the same way as GetPathWithConditions, but splices in the form's function
        /// parameters for BoxFunction nodes instead of lookup conditions.
        /// </summary>
        public string GetPathWithParameters()
        {
            string path = "";

            string tempPath = "";

            string tempParameters = "";

            string listItemTitle = "";

            //
            // Build top part of the path
            //
            path = GetPath();

            if (TreeLeafMeta.treeNode.SearchType == WBSearchType.Child)
            {
                string[] brokenUp = path.Split('/');

                if (brokenUp.Length > 0)
                {
                    for (int i = brokenUp.Length - 2; i > 0; i--)
                    {
                        if (tempPath != null)
                        {
                            tempPath = "/" + brokenUp[i] + tempPath;
                        }
                        else
                        {
                            tempPath = "/" + brokenUp[i];
                        }

                    }

                    listItemTitle = brokenUp[brokenUp.Length - 1];
                }
            }
            else
            {
                tempPath = path;
            }


            //
            // Build parameter part of the path
            //            
            if (TreeLeafMeta.treeNode.Type == WBTreeNodeType.BoxFunction)
            {
                // Only BoxFunction nodes get parameters; every other type returns the path,
                // reshaped only by the Child handling.
                tempParameters = tempPath + TreeLeafMeta.ParentTreeControl.ParentForm.functionParameterControlCollection.GetParameters();
            }
            else
            {
                tempParameters = tempPath;
            }

            if (TreeLeafMeta.treeNode.SearchType == WBSearchType.Child)
            {
                tempParameters = tempParameters + "/" + listItemTitle;
            }

            return tempParameters;
        }


        /// <summary>
        /// Rebuilds the child rows from ChildLeafs and adds an icon chosen by node type. Each call
        /// adds another icon to IconArea, since IconArea is not cleared.
        /// </summary>
        public void RedrawControl()
        {
            // clear all content of the content holder
            ChildStack.Children.Clear();
            // Forces layout after clearing, before the new children are measured into the stack's
            // size.
            ChildStack.UpdateLayout();

            // update node icon
            switch (_treeLeafMeta.treeNode.Type)
            {
                // Types without a case, such as BoxFunction and ListItemCollection's siblings not
                // listed here, get no icon.
                case WBTreeNodeType.SharePoint:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_SharePoint());
                        break;
                    }
                case WBTreeNodeType.BoxFunctions:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_Box());
                        break;
                    }
                case WBTreeNodeType.WorkflowParameters:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_WorkflowParameters());
                        break;
                    }
                case WBTreeNodeType.WorkflowParameter:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_WorkflowParameter());
                        break;
                    }
                case WBTreeNodeType.WebCollection:
                case WBTreeNodeType.SiteCollection:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_SiteCollection());
                        break;
                    }
                case WBTreeNodeType.Web:
                case WBTreeNodeType.Site:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_Site());
                        break;
                    }
                case WBTreeNodeType.ListCollection:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_ListCollection());
                        break;
                    }
                case WBTreeNodeType.List:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_List());
                        break;
                    }
                case WBTreeNodeType.ListItemCollection:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_ItemCollection());
                        break;
                    }
                case WBTreeNodeType.ListItem:
                case WBTreeNodeType.CurrentItem:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_Item());
                        break;
                    }
                case WBTreeNodeType.ListColumnCollection:
                case WBTreeNodeType.ListParameterCollection:
                case WBTreeNodeType.WebParameterCollection:
                case WBTreeNodeType.ListContentTypeCollection:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_ColumnCollection());
                        break;
                    }
                case WBTreeNodeType.ListColumn:
                case WBTreeNodeType.ListParameter:
                case WBTreeNodeType.WebParameter:
                case WBTreeNodeType.ListContentType:
                case WBTreeNodeType.ListItemField:
                    {
                        IconArea.Children.Add(new WBTreeLeafIcon_Column());
                        break;
                    }
            }            

            // root element has to be added into the tree control leaf collection
            if (_treeLeafMeta.ParentTreeControl.Root == this && _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.Count == 0)
            {
                // Adds the root only while the collection is still empty.
                _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.Add(this);
            }

            // go over all child leafs and add them
            foreach (WBTreeLeafMeta child in _treeLeafMeta.ChildLeafs)
            {
                // The child constructor registers itself in the flat collection, restores its
                // state and recursively builds its own children.
                WBTreeLeafControl childControl = new WBTreeLeafControl(child, this);
                childControl.Level = Level + 1;
                
                // set indent
                childControl.Margin = new Thickness(30, 0, 0, 0);
                                
                // increase total height/width required         
                ChildStack.Children.Add(childControl);
                // Both height and width are summed over the children.
                ChildStack.Height += childControl.Height;
                ChildStack.Width += childControl.Width;
            }

            // increase for the title
            this.Height += ChildStack.Height;
            // The row grows by the size of its whole child stack, even when ChildStack is
            // collapsed and hidden.
            this.Width += ChildStack.Width;
        }


        /// <summary>
        /// Places a new row right after this one in the flat collection, which affects selection
        /// bar placement. It does not add leafMeta to ChildLeafs or put the row into ChildStack.
        /// Example: [A,B,C] with this=A gives [A,N,B,C]; with this=C it gives [A,B,C,N].
        /// </summary>
        public void AddToChildren(WBTreeLeafMeta leafMeta)
        {
            WBTreeLeafControl newControl = new WBTreeLeafControl(leafMeta, this);
            // The constructor has just appended the new row at the end; removing it lets it be
            // reinserted in the right slot.
            _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.Remove(newControl);

            int currentLeafIndex = _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.IndexOf(this);

            // check if it's within the range
            if (currentLeafIndex < _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.Count - 1)
            {
                // If this row is not in the collection, IndexOf gives -1 and the new row is
                // inserted at index 0.
                _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.Insert(currentLeafIndex + 1, newControl);
            }
            else // it isn't add as last
            {
                _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.Add(newControl);
            }
        }


        /// <summary>
        /// Positions the shared selector bar at 20 pixels per flat-collection index, so index 3
        /// gives a top margin of 60. This assumes every row above, at any depth, is 20 high and
        /// that the collection order matches screen order.
        /// </summary>
        public void Select()
        {            
            Thickness selectorBarMargin = new Thickness();
            selectorBarMargin.Bottom = 0;
            selectorBarMargin.Left = 0;
            selectorBarMargin.Right = 0;

            // set bar poition on the top
            int selectedLeafIndex = _treeLeafMeta.ParentTreeControl.TreeLeafControlCollection.IndexOf(this);
            // An unregistered row has index -1, which puts the bar at -20.
            selectorBarMargin.Top = selectedLeafIndex * 20;

            _treeLeafMeta.ParentTreeControl.LeafSelectorBar.SetValue(FrameworkElement.MarginProperty, selectorBarMargin);
            

            // set selected node in the parent
            _treeLeafMeta.ParentTreeControl.SelectedLeaf = this;

            // display and position the bar
            _treeLeafMeta.ParentTreeControl.LeafSelectorBar.Visibility = Visibility.Visible;

            // Notifies the tree after SelectedLeaf is already set to this row.
            _treeLeafMeta.ParentTreeControl.RaiseEvent(this);           
        }


        /// <summary>
        /// Only Collapsed and Outlined change the visuals; any other state is stored without
        /// touching icons or ChildStack. The new state is always written to the tree's dictionary
        /// under the node's GUID.
        /// </summary>
        public void ChangeState(WBTreeLeafControlState state)
        {
            _controlState = state;

            // show/hide/distinguish appropriate icons
            switch (_controlState)
            {
                case WBTreeLeafControlState.Collapsed:
                    {
                        StateIcon_Collapsed.Visibility = Visibility.Visible;
                        StateIcon_Outlined.Visibility = Visibility.Collapsed;
                        ChildStack.Visibility = Visibility.Collapsed;
                        break;
                    }
                case WBTreeLeafControlState.Outlined:
                    {
                        StateIcon_Collapsed.Visibility = Visibility.Collapsed;
                        StateIcon_Outlined.Visibility = Visibility.Visible;
                        ChildStack.Visibility = Visibility.Visible;
                        break;
                    }
            }

            // update the dictionary of the extra editor form to have this node recorded
            try
            {
                // The read exists only to detect a missing key; adding in the catch keeps the
                // indexer write below from needing the key to already exist.
                WBTreeLeafControlState temps = _treeLeafMeta.ParentTreeControl.TreeLeafsSelectionStates[_treeLeafMeta.GUID];
            }
            catch (System.Collections.Generic.KeyNotFoundException) // this leaf was not recorded in the dictionary, adding it
            {
                _treeLeafMeta.ParentTreeControl.TreeLeafsSelectionStates.Add(_treeLeafMeta.GUID, _controlState);
            }

            // This keeps the stored state in step with the row, so a later constructor for the
            // same GUID restores it.
            _treeLeafMeta.ParentTreeControl.TreeLeafsSelectionStates[_treeLeafMeta.GUID] = _controlState;
        }


        public void UpdateControl()
        {
            LeafTitle.Text = _treeLeafMeta.Title;
        }

        #endregion



        #region Event handlers

        /// <summary>
        /// Event handler for the state collapsed button's click
        /// </summary>        
        void StateIcon_Collapsed_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The state switches to Outlined at once; for web service nodes the children arrive
            // later through the response handler. Clicking again calls GetChildNodes again, and
            // LeafExists prevents duplicate lookup children.
            GetChildNodes(this);
            ChangeState(WBTreeLeafControlState.Outlined);
        }

        /// <summary>
        /// Event handler for the state outlined button click
        /// </summary>        
        void StateIcon_Outlined_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Collapsing throws away the fetched children, replacing ChildLeafs with an empty
            // collection and rebuilding the tree. Expanding again therefore fetches them anew.
            ChangeState(WBTreeLeafControlState.Collapsed);

            if (_treeLeafMeta.HasChildNodes())
            {
                _treeLeafMeta.ChildLeafs = new WBTreeLeafMetaCollection();
                _treeLeafMeta.ParentTreeControl.UpdateTree();

                Select();
            }
        }

        /// <summary>
        /// Eventhandler for the mouse left click event - repositions the selector bar
        /// </summary>
        void WBTreeLeafControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops it bubbling to enclosing leaf rows, which would
            // otherwise each select themselves over this one.
            this.Select();
            e.Handled = true;
        }

        #endregion



        /// <summary>
        /// Sums the Height of the WBTreeLeafControl rows directly in ChildStack, ignoring other
        /// elements; it returns 0 when the stack is empty.
        /// </summary>
        private double CalculateChildsTotalHeight()
        {
            double totalHeight = 0;

            foreach (UIElement element in ChildStack.Children)
            {
                // add up child count
                if (element is WBTreeLeafControl)
                {                    
                    totalHeight += (element as WBTreeLeafControl).Height;
                }
            }

            return totalHeight;
        }
    }
}
