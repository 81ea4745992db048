/*
 * Edits one lookup held in a WBLookupMeta: the user picks a tree node, optionally adds filter
 * conditions or function parameters, and Save writes the selection back as a path string. Without
 * EntityMeta, four fixed trees with hard-coded roots are shown. With EntityMeta, one tree is
 * shown, and its root is built locally or fetched from WBWebServiceClient. An existing path is
 * restored by SetNodeFromPath, which fills the static WBLookupPathHelper and then descends one
 * level per child-nodes event until SetConditions or SetParameters rebuild the controls.
 * TreeSelectionChanged keeps one tree selected and sets the lookup type that Save later uses.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Browser;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace WBDesignerProto4 {
    public partial class WBLookupForm : UserControl {
        /// <summary>
        /// Window that shows this form; the remove button closes it through CloseByCancel.
        /// </summary>
        public WBWindow HostWindow { get; private set; }
        /// <summary>
        /// Condition controls shown in FormFieldsArea for a SharePoint lookup. DeleteCondition,
        /// SetConditions and the add-new handler change this list and the panel together, and
        /// TreeSelectionChanged empties it before every redraw.
        /// </summary>
        public WBLookupConditionControlCollection lookupConditionCollection = new WBLookupConditionControlCollection();
        /// <summary>
        /// Parameter controls for a selected function. GenerateParametersList fills it with blank
        /// controls and SetParameters with controls pre-filled from the stored path; both clear it
        /// first.
        /// </summary>
        public WBBoxFunctionParameterControlCollection functionParameterControlCollection = new WBBoxFunctionParameterControlCollection();
        /// <summary>
        /// The lookup being edited. The form reads Type, Path, DisplayName and EntityMeta from it,
        /// TreeSelectionChanged rewrites Type, and Save writes Path, ValueType, DisplayName,
        /// IsReady and IsEdited back into this same object.
        /// </summary>
        private WBLookupMeta _lookupMeta;
        //used for setting node path
        private bool _leafIsSet = false;
        /// <summary>
        /// Last leaf reported by TreeSelectionChanged, from any tree. SetParameters reads the
        /// function attributes from it, and Save takes its title as the display name when the name
        /// box is blank for a non-Custom lookup. Stays null until the first selection event.
        /// </summary>
        private WBTreeLeafControl _selectedLeaf;

        #region //entity selector
        /// <summary>
        /// Copy of lookupMeta.EntityMeta, set only in entity-selector mode; SetNodeFromPath uses
        /// its RootPath to know how many path segments the root already covers.
        /// </summary>
        private WBActivityEntitySelectorMetaDescription _entityMeta;
        /// <summary>
        /// True when the entity tree root comes from the web service rather than the local
        /// WorkflowParameters root; the service callback then also restores conditions after the
        /// path.
        /// </summary>
        private bool _isWSS = false;
        /// <summary>
        /// Single tree used in entity-selector mode. It is created only in the constructor's else
        /// branch and is null otherwise, so the Custom branches in Save and SetNodeFromPath depend
        /// on that mode.
        /// </summary>
        private WBTreeControl _treeControl;
        /// <summary>
        /// Operator found in the stored path; only used to pick the starting item of OperatorField.
        /// </summary>
        private WBLookupConditionLogicalOperator _operator;
        /// <summary>
        /// Add-new control created hidden in the constructor; TreeSelectionChanged toggles its
        /// visibility according to the selected node type.
        /// </summary>
        private WBNewLookupConditionControl _addNewConditionControl;
        /// <summary>
        /// Set once the service callback has matched the last RootPath segment and installed the
        /// root, so later callbacks skip the root search.
        /// </summary>
        private bool _treeControlRootFound = false;
        #endregion //entity selector

 

        #region Initialize component
        /// <summary>
        /// default constructor
        /// </summary>
        public WBLookupForm(WBLookupMeta lookupMeta, WBWindow hostWindow) {
            // Two modes are chosen by lookupMeta.EntityMeta: null gives the four fixed trees, and
            // non-null gives one entity tree under TreeArea. Labels, the operator box and the
            // add-new control are set up before any path restore, since SetConditions inserts new
            // controls just before the last child of FormFieldsArea.
            InitializeComponent();
            _lookupMeta = lookupMeta;
            HostWindow = hostWindow;
            // Set labels

            NameLabel.Text = WBInterfaceCultureVariables.WBICVSLookupEditForm.NameLabel;

            // The remove button uses its icon layout: the icon-less caption is hidden, the text
            // goes into Caption and a 10 by 10 black delete icon is added to IconArea.
            RemoveLookupButton.CaptionWithoutIcon.Visibility = Visibility.Collapsed;
            RemoveLookupButton.Caption.Text = WBInterfaceCultureVariables.WBICVSLookupEditForm.RemoveButtonLabel;
            System.Windows.Controls.ToolTipService.SetToolTip(RemoveLookupButton, WBInterfaceCultureVariables.WBICVToolTips.Lookup_RemoveButton);
            WBDesignerStateIconDelete deleteIconControl = new WBDesignerStateIconDelete();
            deleteIconControl.Height = 10;
            deleteIconControl.Width = 10;
            deleteIconControl.HorizontalAlignment = HorizontalAlignment.Center;
            deleteIconControl.VerticalAlignment = VerticalAlignment.Center;
            deleteIconControl.deletePath.Fill = new SolidColorBrush(Colors.Black);
            RemoveLookupButton.IconArea.Children.Add(deleteIconControl);
            // The mask covers the trees while they are built. Fixed mode hides it once the restore
            // has been started. Entity mode hides it for a WorkflowParameters root or when the
            // service callback runs, and leaves it shown when RootPath is null or empty.
            TreeControlMask.Visibility = Visibility.Visible;
            // Each item carries its enum value in Tag, which Save casts back. Items are added And
            // then Or, so index 0 is And and index 1 is Or, as the switch below assumes.
            ComboBoxItem and = new ComboBoxItem();
            and.Content = WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.And;
            and.Tag = WBLookupConditionLogicalOperator.And;
            ComboBoxItem or = new ComboBoxItem();
            or.Content = WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.Or;
            or.Tag = WBLookupConditionLogicalOperator.Or;
            OperatorField.Items.Add(and);
            OperatorField.Items.Add(or);
            OperatorField.SelectedIndex = 0;

            // The stored path holds its operator tokens HTML-encoded, so the search also uses the
            // encoded form of "&and;" and "&or;". If neither token is found, _operator keeps its
            // default value and the combo box stays on its first item, And.
            if (_lookupMeta.Path.IndexOf(HttpUtility.HtmlEncode(WBGlobals.AND_OPERATOR_ENCODED_CHAR)) > -1) {
                _operator = WBLookupConditionLogicalOperator.And;
            } else if (_lookupMeta.Path.IndexOf(HttpUtility.HtmlEncode(WBGlobals.OR_OPERATOR_ENCODED_CHAR)) > -1) {
                _operator = WBLookupConditionLogicalOperator.Or;
            }//else None
            // A stored path with no operator token leaves _operator at its default and
            // SelectedIndex at 0; a path holding both tokens counts as And because that test comes
            // first.
            switch (_operator) {
                case WBLookupConditionLogicalOperator.And:
                    OperatorField.SelectedIndex = 0;
                    break;
                case WBLookupConditionLogicalOperator.Or:
                    OperatorField.SelectedIndex = 1;
                    break;
            }
            //draw AddNewCondition
            WBNewLookupConditionControl addNewConditionControl = new WBNewLookupConditionControl();
            // Added as the only child of FormFieldsArea, so later inserts at Count - 1 land above
            // it.
            addNewConditionControl.Visibility = Visibility.Collapsed;
            FormFieldsArea.Children.Add(addNewConditionControl);
            addNewConditionControl.MouseLeftButtonDown += new MouseButtonEventHandler(addNewConditionControl_MouseLeftButtonDown);
            _addNewConditionControl = addNewConditionControl;

            // Operator controls stay hidden until TreeSelectionChanged sees a ListItemField leaf.
            OperatorLabel.Visibility = Visibility.Collapsed;
            OperatorField.Visibility = Visibility.Collapsed;
            FilterInformation.Text = WBInterfaceCultureVariables.WBICVSLookupEditForm.ContainerSelectedInformation;
            FilterDescription.Text = WBInterfaceCultureVariables.WBICVSLookupEditForm.FilterableElementSelectedInformation;
            FilterInformation.Visibility = Visibility.Collapsed;
            FilterDescription.Visibility = Visibility.Collapsed;
            // A null EntityMeta selects fixed-tree mode; both branches show the stored
            // DisplayName, or an empty string when it is null.
            if (lookupMeta.EntityMeta == null) {
                // Name
                LookupName.Text = (_lookupMeta.DisplayName != null) ? _lookupMeta.DisplayName : "";
                // Each fixed tree gets this form as parent and the same TreeSelectionChanged
                // handler, so a selection in any of them runs one code path.
                CurrentItemTreeControl.ParentForm = this;
                SharePointTreeControl.ParentForm = this;
                WorkflowParametersTreeControl.ParentForm = this;
                ExternalLookupTreeControl.ParentForm = this;
                CurrentItemTreeControl.TreeSelectionChanged += new EventHandler<WBTreeSelectionChangedEventArgs>(TreeSelectionChanged);
                SharePointTreeControl.TreeSelectionChanged += new EventHandler<WBTreeSelectionChangedEventArgs>(TreeSelectionChanged);
                WorkflowParametersTreeControl.TreeSelectionChanged += new EventHandler<WBTreeSelectionChangedEventArgs>(TreeSelectionChanged);
                ExternalLookupTreeControl.TreeSelectionChanged += new EventHandler<WBTreeSelectionChangedEventArgs>(TreeSelectionChanged);
                #region create roots
                // CurrentItem
                WBTreeLeafMeta currentItemRootLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Root, CurrentItemTreeControl);
                // Roots get fixed titles and internal names and no parent leaf. The path restore
                // starts at the segment after the root, so these names are not compared with the
                // stored path.
                currentItemRootLeafMeta.Title = "CurrentItem";
                currentItemRootLeafMeta.treeNode.Type = WBTreeNodeType.CurrentItem;
                currentItemRootLeafMeta.treeNode.InternalName = "CurrentItem";
                // SharePoint
                WBTreeLeafMeta sharePointRootLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Root, SharePointTreeControl);
                sharePointRootLeafMeta.Title = "SharePoint";
                sharePointRootLeafMeta.treeNode.Type = WBTreeNodeType.SharePoint;
                sharePointRootLeafMeta.treeNode.InternalName = "SharePoint";
                // WorkflowParameters
                WBTreeLeafMeta workflowParametersRootLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Root, WorkflowParametersTreeControl);
                workflowParametersRootLeafMeta.Title = "Workflow Variables";
                workflowParametersRootLeafMeta.treeNode.Type = WBTreeNodeType.WorkflowParameters;
                workflowParametersRootLeafMeta.treeNode.InternalName = "WorkflowParameters";
                // BoxFunctions
                WBTreeLeafMeta functionsRootLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Root, ExternalLookupTreeControl);
                functionsRootLeafMeta.Title = "Box";
                functionsRootLeafMeta.treeNode.Type = WBTreeNodeType.BoxFunctions;
                functionsRootLeafMeta.treeNode.InternalName = "BoxFunctions";
                // Each root control is added to its tree's LeafControls panel and also set as
                // Root, which is where SetNodeFromPath starts walking.
                WBTreeLeafControl currentItemRootTreeLeafControl = new WBTreeLeafControl(currentItemRootLeafMeta, null);
                CurrentItemTreeControl.LeafControls.Children.Add(currentItemRootTreeLeafControl);
                CurrentItemTreeControl.Root = currentItemRootTreeLeafControl;
                WBTreeLeafControl sharePointRootTreeLeafControl = new WBTreeLeafControl(sharePointRootLeafMeta, null);
                SharePointTreeControl.LeafControls.Children.Add(sharePointRootTreeLeafControl);
                SharePointTreeControl.Root = sharePointRootTreeLeafControl;
                WBTreeLeafControl workflowParametersTreeLeafControl = new WBTreeLeafControl(workflowParametersRootLeafMeta, null);
                WorkflowParametersTreeControl.LeafControls.Children.Add(workflowParametersTreeLeafControl);
                WorkflowParametersTreeControl.Root = workflowParametersTreeLeafControl;
                WBTreeLeafControl boxFunctionsRootTreeLeafControl = new WBTreeLeafControl(functionsRootLeafMeta, null);
                ExternalLookupTreeControl.LeafControls.Children.Add(boxFunctionsRootTreeLeafControl);
                ExternalLookupTreeControl.Root = boxFunctionsRootTreeLeafControl;
                #endregion create roots
                // WorkflowDataTreeControl is hidden in both modes but still takes part in the
                // deselect logic of TreeSelectionChanged.
                WorkflowDataTreeControl.Visibility = Visibility.Collapsed;
                // An empty Path means a new lookup, and nothing is restored. The Custom type has
                // no branch here, so a Custom lookup without EntityMeta starts with nothing
                // selected.
                if (_lookupMeta.Type == WBLookupType.WSS) {
                    if (_lookupMeta.Path != "") {
                        SetNodeFromPath();
                        // SetConditions does nothing while _leafIsSet is false; in the usual case
                        // the descent handler calls it again once the last path segment is
                        // selected.
                        SetConditions();
                    }
                } else if (_lookupMeta.Type == WBLookupType.CurrentItem) {
                    if (_lookupMeta.Path != "") {
                        SetNodeFromPath();
                    }
                } else if (_lookupMeta.Type == WBLookupType.External) {
                    if (_lookupMeta.Path != "") {
                        SetNodeFromPath();
                        // Like SetConditions, SetParameters waits for _leafIsSet, which the
                        // descent handler sets.
                        SetParameters();
                    }
                } else if (_lookupMeta.Type == WBLookupType.WorkflowPrameters) {
                    if (_lookupMeta.Path != "") {
                        SetNodeFromPath();
                    }
                }
                // The mask is hidden as soon as the restore has been started; the descent through
                // the tree may still be running.
                TreeControlMask.Visibility = Visibility.Collapsed;
            } else {
                ///*** New behavior [Tree list] ***///
                // Name
                LookupName.Text = (_lookupMeta.DisplayName != null) ? _lookupMeta.DisplayName : "";
                ///*** Old behavior [Fixed options] ***///
                CurrentItemTreeControl.Visibility = Visibility.Collapsed;
                // Entity-selector mode hides every fixed tree and builds its own WBTreeControl in
                // TreeArea.
                SharePointTreeControl.Visibility = Visibility.Collapsed;
                ExternalLookupTreeControl.Visibility = Visibility.Collapsed;
                WorkflowDataTreeControl.Visibility = Visibility.Collapsed;
                WorkflowParametersTreeControl.Visibility = Visibility.Collapsed;
                _treeControl = new WBTreeControl();
                _treeControl.ParentForm = this;
                _entityMeta = lookupMeta.EntityMeta;
                TreeArea.Children.Add(_treeControl);
                // RootPath is stored before any root exists; the service callback later splits it
                // to find which returned node becomes the root.
                _treeControl.RootPath = lookupMeta.EntityMeta.RootPath;
                _treeControl.TreeSelectionChanged += new EventHandler<WBTreeSelectionChangedEventArgs>(TreeSelectionChanged);
                if (lookupMeta.EntityMeta.SelectableTypes != null) {
                    // Entries are separated by ';', so "A;B" gives two types; Save checks the
                    // selected node against the same SelectableTypes string.
                    _treeControl.SelectableTypes = lookupMeta.EntityMeta.SelectableTypes.Split(';');
                }
                if (lookupMeta.EntityMeta.AllowedChildTypes != null) {
                    _treeControl.AllowedChildTypes = lookupMeta.EntityMeta.AllowedChildTypes.Split(';');
                }
                WBLookupPathHelper.Handled = false;
                // Skipped for a null or empty RootPath, which leaves the tree without a root and
                // the mask visible.
                if (lookupMeta.EntityMeta.RootPath != null && lookupMeta.EntityMeta.RootPath != "") {
                    string[] pathNodes = lookupMeta.EntityMeta.RootPath.Split('/');
                    // Strips the last segment but keeps the slash before it. For example,
                    // "/SharePoint/Web" splits into "", "SharePoint" and "Web" and gives
                    // "/SharePoint/", the parent whose children contain the root.
                    string pathToTreeControlParent = lookupMeta.EntityMeta.RootPath.Substring(0, lookupMeta.EntityMeta.RootPath.Length - pathNodes[pathNodes.Length - 1].Length);
                    _treeControlRootFound = false;
                    // ListeningTreeControl is static, so it marks which tree the next
                    // RetrievedLookupChildNodes result belongs to; the callback ignores results
                    // while it points at another tree.
                    WBWebServiceClient.ListeningTreeControl = _treeControl;
                    // Any RootPath that contains the text WorkflowParameters uses a root built
                    // here without a service call.
                    if (lookupMeta.EntityMeta.RootPath.IndexOf("WorkflowParameters") > -1) {
                        _isWSS = false;
                        TreeControlMask.Visibility = Visibility.Collapsed;
                        //custom root
                        WBTreeNode workflowParametersRootTreeNode = new WBTreeNode();
                        // Local root with the same title and internal name as the fixed
                        // WorkflowParameters root; the WBTreeNode built here only supplies the
                        // title.
                        workflowParametersRootTreeNode.InternalName = "WorkflowParameters";
                        workflowParametersRootTreeNode.Path = "/WorkflowParameters";
                        workflowParametersRootTreeNode.Title = "Workflow Variables";
                        workflowParametersRootTreeNode.Type = WBTreeNodeType.WorkflowParameters;
                        WBTreeLeafMeta workflowParametersRootLeafMeta = new WBTreeLeafMeta(WBTreeLeafType.Root, _treeControl);
                        workflowParametersRootLeafMeta.Title = workflowParametersRootTreeNode.Title;
                        workflowParametersRootLeafMeta.treeNode.Type = WBTreeNodeType.WorkflowParameters;
                        workflowParametersRootLeafMeta.treeNode.InternalName = "WorkflowParameters";
                        WBTreeLeafControl workflowParametersRootTreeLeafControl = new WBTreeLeafControl(workflowParametersRootLeafMeta, null);
                        _treeControl.LeafControls.Children.Add(workflowParametersRootTreeLeafControl);
                        _treeControl.Root = workflowParametersRootTreeLeafControl;
                        // The root exists at once here, so the path restore can start immediately;
                        // the service branch restores in its callback instead.
                        if (_lookupMeta.Path != "") {
                            SetNodeFromPath();
                        }
                    } else {
                        _isWSS = true;
                        // Asks for the children of the parent path; the handler attached on the
                        // next line picks the root among them and then restores the stored path.
                        WBWebServiceClient.GetLookupChildrenNodes(pathToTreeControlParent);
                        WBWebServiceClient.RetrievedLookupChildNodes += new EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);
                    }
                }
            }// Entity selector: true
        }

        #endregion Initialize component
        /// <summary>
        /// Handles the child nodes returned for the parent of RootPath. It acts only for an
        /// entity-selector Custom lookup whose tree is the one WBWebServiceClient is listening for
        /// and whose root is not yet found.
        /// </summary>
        private void WBWebServiceClient_RetrievedLookupChildNodes(object sender, WBWebResponse_LookupNodesRetrievedEventArgs e) {
            if (_lookupMeta.EntityMeta != null) {
                if (_lookupMeta.Type == WBLookupType.Custom) {
                    if (WBWebServiceClient.ListeningTreeControl != null && WBWebServiceClient.ListeningTreeControl == _treeControl) {
                        if (!_treeControlRootFound) {
                            if (e.ChildTreeNodes != null && e.ChildTreeNodes.Count > 0) {
                                // Matches on the last RootPath segment: for "/SharePoint/Web", the
                                // child whose InternalName is "Web" becomes the root.
                                string[] rootNodes = _treeControl.RootPath.Split('/');
                                foreach (WBTreeNode childTreeNode in e.ChildTreeNodes) {
                                    if (childTreeNode.InternalName == rootNodes[rootNodes.Length - 1]) {
                                        WBTreeLeafControl treeLeafControl = new WBTreeLeafControl(new WBTreeLeafMeta(WBTreeLeafType.Root, _treeControl) {
                                            treeNode = childTreeNode,
                                            Title = childTreeNode.Title
                                        }, null);
                                        // Unlike the fixed roots, this root is flagged as an
                                        // entity selector and also recorded in
                                        // TreeLeafControlCollection before UpdateTree redraws.
                                        treeLeafControl.IsActivityEntitySelector = true;
                                        _treeControl.LeafControls.Children.Add(treeLeafControl);
                                        _treeControl.TreeLeafControlCollection.Add(treeLeafControl);
                                        _treeControl.Root = treeLeafControl;
                                        _treeControl.UpdateTree();
                                        _treeControlRootFound = true;
                                        // Removing a newly created delegate works because
                                        // delegates for the same method and target compare equal.
                                        // After this and the clearing of ListeningTreeControl,
                                        // later service results no longer reach this form.
                                        WBWebServiceClient.RetrievedLookupChildNodes -= new EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);
                                        WBWebServiceClient.ListeningTreeControl = null;
                                        break;
                                    }
                                }
                                // The path restore runs only when a root exists; if no child
                                // matched, the handler stays attached and the tree stays empty.
                                if (_treeControl.Root != null && _lookupMeta.Type == WBLookupType.Custom) {
                                    if (_lookupMeta.Path != "") {
                                        SetNodeFromPath();
                                        if (_isWSS) {
                                            // _isWSS is true on this path, so conditions are read
                                            // as well; as elsewhere, they only apply once
                                            // _leafIsSet is true.
                                            SetConditions();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs whenever the callback fires, so the mask is hidden even when the guards skip
            // everything or no root matched.
            TreeControlMask.Visibility = Visibility.Collapsed;
        }

        #region User interface methods
        /// <summary>
        /// Public hook to cover or uncover the trees.
        /// </summary>
        public void ToggleTreeMask(bool isVisible) {
            if (isVisible) {
                TreeControlMask.Visibility = Visibility.Visible;
            } else {
                TreeControlMask.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// delete condition
        /// </summary>
        /// <param name="conditionControl"></param>
        public void DeleteCondition(WBLookupConditionControl conditionControl) {
            // Keeps the collection and the panel in step; SetConditions uses this to drop old
            // condition controls.
            lookupConditionCollection.Remove(conditionControl);
            FormFieldsArea.Children.Remove(conditionControl);
        }

        /// <summary>
        /// on Add New LookupFormFieldArea MouseLeftButtonDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addNewConditionControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // The new condition is always tied to the SharePoint tree's selected leaf. Sender and
            // e are not read, which lets RefreshFormFieldsArea call this with nulls to add a
            // default condition.
            WBLookupConditionControl newLookupFieldControl = new WBLookupConditionControl(this.SharePointTreeControl.SelectedLeaf);

            // The following insert at Count - 1 keeps the add-new control as the last child, which
            // requires that control to be in the panel already.
            this.lookupConditionCollection.Add(newLookupFieldControl);
            // draw it into filters area
            FormFieldsArea.Children.Insert(FormFieldsArea.Children.Count - 1, newLookupFieldControl);
        }

        /// <summary>
        /// clears FormFieldsArea and draws new controls from FormFieldControlCollection, also draws AddNewField control at the end if requested
        /// </summary>
        private void RefreshFormFieldsArea(bool drawAddNewConditionControl) {
            //clear Area
            this.FormFieldsArea.Children.Clear();
            // Clearing Children also removes the add-new control made in the constructor; only WSS
            // redraws add a fresh one.
            FilterInformation.Visibility = Visibility.Collapsed;
            FilterDescription.Visibility = Visibility.Collapsed;

           
            // Only WSS and External lookups get fields; other types leave the area empty.
            if (this._lookupMeta.Type == WBLookupType.WSS) {
                // SharePoint entity conditions
                // add controls
                foreach (WBLookupConditionControl lookupFormFieldControl in this.lookupConditionCollection) {
                    // Re-adds existing condition controls; TreeSelectionChanged clears the
                    // collection first, so on that path none are re-added.
                    FormFieldsArea.Children.Add(lookupFormFieldControl);
                }
                //add new control if requested
                if (drawAddNewConditionControl) {
                    // The filter hints are shown only together with the add-new control.
                    FilterInformation.Visibility = Visibility.Visible;
                    FilterDescription.Visibility = Visibility.Visible;
                    //draw AddNewCondition
                    WBNewLookupConditionControl addNewConditionControl = new WBNewLookupConditionControl();
                    FormFieldsArea.Children.Add(addNewConditionControl);
                    // After subscribing, the handler is called once directly, so every WSS redraw
                    // with an add-new control starts with one blank condition placed above it.
                    addNewConditionControl.MouseLeftButtonDown += new MouseButtonEventHandler(addNewConditionControl_MouseLeftButtonDown);
                    //add default new condition
                    addNewConditionControl_MouseLeftButtonDown(null, null);
                }
            } else if (this._lookupMeta.Type == WBLookupType.External) {
                // draw function parameters if function selected
                this.GenerateParametersList();
            }
        }

        /// <summary>
        /// parses path string and sets selected node
        /// </summary>
        private void SetNodeFromPath() {
            // For a path starting with a slash, "/SharePoint/Web/List" splits into "",
            // "SharePoint", "Web" and "List", so index 2 is the first segment below the root.
            WBLookupPathHelper.CurrentNode = 2; // next in path string (first is root)
            // Chooses the tree, and the root to walk from, by lookup type; default shares the WSS
            // case, so other types walk the SharePoint tree.
            switch (this._lookupMeta.Type) {
                case WBLookupType.WorkflowPrameters:
                    WBLookupPathHelper.CurrentTreeLeafControl = this.WorkflowParametersTreeControl.Root;
                    WBLookupPathHelper.TreeControl = this.WorkflowParametersTreeControl;
                    break;
                case WBLookupType.WSS:
                default:
                    WBLookupPathHelper.CurrentTreeLeafControl = this.SharePointTreeControl.Root;
                    WBLookupPathHelper.TreeControl = this.SharePointTreeControl;
                    break;
                case WBLookupType.External:
                    WBLookupPathHelper.CurrentTreeLeafControl = this.ExternalLookupTreeControl.Root;
                    WBLookupPathHelper.TreeControl = this.ExternalLookupTreeControl;
                    break;
                case WBLookupType.CurrentItem:
                    WBLookupPathHelper.CurrentTreeLeafControl = this.CurrentItemTreeControl.Root;
                    WBLookupPathHelper.TreeControl = this.CurrentItemTreeControl;
                    break;
                case WBLookupType.Custom:
                    WBLookupPathHelper.CurrentTreeLeafControl = this._treeControl.Root;
                    if(_entityMeta!=null) {
                        string[] pathNodes = _entityMeta.RootPath.Split('/');
                        // The entity root already covers every RootPath segment, so matching
                        // starts right after them. RootPath "/SharePoint/Web" has 3 segments, so
                        // index 3 of the lookup path is the first one looked for.
                        WBLookupPathHelper.CurrentNode = pathNodes.Length;
                    }
                    WBLookupPathHelper.TreeControl = _treeControl;
                    break;
            }
            // Subscribed before the path is parsed and the root selected, so the first child-nodes
            // event of the root starts the descent.
            WBLookupPathHelper.CurrentTreeLeafControl.TreeLeafRetrievedLookupChildNodes += new EventHandler<WBTreeLeafRetrievedLookupChildNodesEventArgs>(treeLeafControl_TreeLeafRetrievedLookupChildNodes);
            WBLookupPathHelper.Path = _lookupMeta.Path;
            // Fills PathNodes and ConditionsStrings from the copied path; the descent handler,
            // SetConditions and SetParameters read them.
            WBLookupPathHelper.RetrieveNodesFromPathString();
            // The root is selected and outlined as the start of the walk.
            WBLookupPathHelper.CurrentTreeLeafControl.Select();
            WBLookupPathHelper.CurrentTreeLeafControl.Outline();
        }

        /// <summary>
        /// parses path string and sets conditions of selected node
        /// </summary>
        private void SetConditions() {
            // Does nothing until the descent has selected the last path node.
            if (this._leafIsSet) {
                // WSS conditions are split on the spaced &and; and &or; tokens.
                WBLookupPathHelper.ReadLookupConditions(WBLookupType.WSS);
                // Reads the SharePoint tree's selected leaf, which the descent has just selected,
                // and selects it again.
                WBTreeLeafControl treeLeafControl = this.SharePointTreeControl.SelectedLeaf;
                treeLeafControl.Select();
                // With no parsed conditions, the existing condition controls are left as they are.
                if (WBLookupPathHelper.Conditions.Count > 0) {
                    // delete existing conditions
                    List<WBLookupConditionControl> deleteConditionControls = new List<WBLookupConditionControl>();
                    // Targets are gathered first because removing from Children while enumerating
                    // it would invalidate the enumerator.
                    foreach (object o in FormFieldsArea.Children) {
                        if (o is WBLookupConditionControl) {
                            deleteConditionControls.Add((WBLookupConditionControl)o);
                        }
                    }
                    foreach (WBLookupConditionControl conditionControl2Delete in deleteConditionControls) {
                        DeleteCondition(conditionControl2Delete);
                    }
                    foreach (WBLookupConditionHelper lookupCondition in WBLookupPathHelper.Conditions) {
                        // Each parsed condition becomes a pre-filled control bound to the selected
                        // leaf. It is added to the collection and inserted before the last child,
                        // keeping the add-new control last.
                        WBLookupConditionControl lookupConditionControl = new WBLookupConditionControl(treeLeafControl, lookupCondition);
                        this.lookupConditionCollection.Add(lookupConditionControl);
                        FormFieldsArea.Children.Insert(FormFieldsArea.Children.Count - 1, lookupConditionControl);
                    }
                }
            }
        }

        /// <summary>
        /// parses path string and sets parameters of selected node
        /// </summary>
        private void SetParameters() {
            if (this._leafIsSet) {
                // Function parameters are split on commas instead of the logical operators.
                WBLookupPathHelper.ReadLookupConditions(WBLookupType.External);
                WBTreeLeafControl treeLeafControl = this.ExternalLookupTreeControl.SelectedLeaf;
                treeLeafControl.Select();
                // delete existing conditions & parameter controls
                this.FormFieldsArea.Children.Clear();
                this.functionParameterControlCollection.Clear();
                if (WBLookupPathHelper.Conditions.Count > 0) {
                    // Controls follow the order of the selected function's attributes, not the
                    // path. Each attribute takes the first condition whose field name equals its
                    // Name, and attributes without one get no control. The attributes come from
                    // _selectedLeaf, the leaf last reported by TreeSelectionChanged.
                    foreach (WBBoxFunctionsAttribute fa in _selectedLeaf.TreeLeafMeta.treeNode.BoxFunctionsAttributes)                        {
                        // parameters
                        foreach (WBLookupConditionHelper lookupCondition in WBLookupPathHelper.Conditions) {
                            if (lookupCondition.FieldInternalName == fa.Name) {
                                WBBoxFunctionParameterControl functionParameterControl = new WBBoxFunctionParameterControl(fa, lookupCondition);
                                this.functionParameterControlCollection.Add(functionParameterControl);
                                FormFieldsArea.Children.Add(functionParameterControl);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fires when retrieved leaf has child leafs 
        /// as result of calling GetLookupChildrenNodes(string,bool)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeLeafControl_TreeLeafRetrievedLookupChildNodes(object sender, WBTreeLeafRetrievedLookupChildNodesEventArgs e) {
            // Runs each time the current leaf reports its child nodes. It finds the child named by
            // the next path segment, moves CurrentNode past it, selects it and subscribes this
            // handler on it, so the next level is handled when that child reports its own
            // children. The walk ends when CurrentNode reaches the segment count.
            if (WBLookupPathHelper.CurrentNode < WBLookupPathHelper.PathNodes.Length) {
                if (WBLookupPathHelper.CurrentTreeLeafControl.TreeLeafMeta.HasChildNodes()) {
                    foreach (WBTreeLeafMeta childMeta in WBLookupPathHelper.CurrentTreeLeafControl.TreeLeafMeta.ChildLeafs) {
                        // Names are compared exactly and case-sensitively; a segment with no
                        // matching child stops the walk at the current leaf.
                        if (childMeta.treeNode.InternalName == WBLookupPathHelper.PathNodes[WBLookupPathHelper.CurrentNode]) {
                            WBLookupPathHelper.CurrentNode++;
                            WBLookupPathHelper.TreeControl.UpdateTree();
                            childMeta.TreeLeafControl.Select();
                            // The static helper holds the walk position between events, so the
                            // current leaf moves down one level here.
                            WBLookupPathHelper.CurrentTreeLeafControl = childMeta.TreeLeafControl;
                            childMeta.TreeLeafControl.TreeLeafRetrievedLookupChildNodes += 
                                new EventHandler<WBTreeLeafRetrievedLookupChildNodesEventArgs>(treeLeafControl_TreeLeafRetrievedLookupChildNodes);
                            // Only intermediate nodes are outlined; the final target is selected
                            // but not outlined.
                            if (WBLookupPathHelper.CurrentNode < WBLookupPathHelper.PathNodes.Length) {
                                childMeta.TreeLeafControl.Outline();
                            }
                            // Reaching the end unlocks SetConditions and SetParameters, which are
                            // called just below on every step but only act from here on.
                            if (WBLookupPathHelper.CurrentNode == WBLookupPathHelper.PathNodes.Length) {
                                this._leafIsSet = true;
                            }
                            // Conditions or parameters are attempted according to the lookup type.
                            // After this, the stored display name is put back into LookupName,
                            // which TreeSelectionChanged overwrites with the leaf title.
                            if (this._lookupMeta.Type == WBLookupType.WSS) {
                                this.SetConditions();
                            } else if (this._lookupMeta.Type == WBLookupType.External) {
                                this.SetParameters();
                            }

                            // Name
                            LookupName.Text = (_lookupMeta.DisplayName != null) ? _lookupMeta.DisplayName : "";
                            // Stops after the first child that matches the segment.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// parses function attributes & sets parameters of selected node
        /// </summary>
        private void GenerateParametersList() {
            // Builds blank parameter controls for a newly selected function. The collection is
            // cleared here, and the panel is cleared by the caller, RefreshFormFieldsArea.
            functionParameterControlCollection.Clear();
            // Only BoxFunction nodes have parameters; any other node in the external tree leaves
            // the area empty.
            if (ExternalLookupTreeControl.SelectedLeaf.TreeLeafMeta.treeNode.Type == WBTreeNodeType.BoxFunction) {
                // parameters
                foreach (WBBoxFunctionsAttribute fa in ExternalLookupTreeControl.SelectedLeaf.TreeLeafMeta.treeNode.BoxFunctionsAttributes) {
                    WBBoxFunctionParameterControl functionParameterControl = new WBBoxFunctionParameterControl(fa);
                    this.functionParameterControlCollection.Add(functionParameterControl);
                    FormFieldsArea.Children.Add(functionParameterControl);
                }
            }
        }

        /// <summary>
        /// Fires when node is changed on a tree control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeSelectionChanged(object sender, WBTreeSelectionChangedEventArgs e) {
            // Runs for every tree, and events without a leaf are ignored. It records the leaf,
            // deselects the other trees, sets the lookup type from the sender tree, and redraws
            // FormFieldsArea from scratch.
            if (e.TreeLeafControl != null) {
                _selectedLeaf = e.TreeLeafControl;
                // Trees are told apart by reference; this sets _lookupMeta.Type, which Save uses
                // to choose the tree to read.
                if (object.ReferenceEquals(e.TreeControl, SharePointTreeControl)) {
                    this.CurrentItemTreeControl.Deselect();
                    this.WorkflowDataTreeControl.Deselect();
                    this.WorkflowParametersTreeControl.Deselect();
                    this.ExternalLookupTreeControl.Deselect();
                    this._lookupMeta.Type = WBLookupType.WSS;
                } else if (object.ReferenceEquals(e.TreeControl, ExternalLookupTreeControl)) {
                    this.CurrentItemTreeControl.Deselect();
                    this.WorkflowDataTreeControl.Deselect();
                    this.WorkflowParametersTreeControl.Deselect();
                    this.SharePointTreeControl.Deselect();
                    this._lookupMeta.Type = WBLookupType.External;
                } else if (object.ReferenceEquals(e.TreeControl, WorkflowDataTreeControl)) {
                    this.CurrentItemTreeControl.Deselect();
                    this.ExternalLookupTreeControl.Deselect();
                    this.WorkflowParametersTreeControl.Deselect();
                    this.SharePointTreeControl.Deselect();
                } else if (object.ReferenceEquals(e.TreeControl, WorkflowParametersTreeControl)) {
                    this.CurrentItemTreeControl.Deselect();
                    this.ExternalLookupTreeControl.Deselect();
                    this.WorkflowDataTreeControl.Deselect();
                    this.SharePointTreeControl.Deselect();
                    this._lookupMeta.Type = WBLookupType.WorkflowPrameters;
                } else if (object.ReferenceEquals(e.TreeControl, CurrentItemTreeControl)) {
                    this.WorkflowParametersTreeControl.Deselect();
                    this.ExternalLookupTreeControl.Deselect();
                    this.WorkflowDataTreeControl.Deselect();
                    this.SharePointTreeControl.Deselect();
                    this._lookupMeta.Type = WBLookupType.CurrentItem;
                } else if (object.ReferenceEquals(e.TreeControl, _treeControl)) {
                    //Entity tree
                }
                bool drawAddNewConditionControl = true;
                if (_selectedLeaf != null) {
                    // Only ListItemField nodes show the operator box and the add-new control and
                    // ask RefreshFormFieldsArea to draw one; a WSS redraw then also adds a default
                    // condition.
                    if (_selectedLeaf.TreeLeafMeta.treeNode.Type == WBTreeNodeType.ListItemField) {
                        this.OperatorField.Visibility = Visibility.Visible;
                        this.OperatorLabel.Visibility = Visibility.Visible;
                        this._addNewConditionControl.Visibility = Visibility.Visible;
                        drawAddNewConditionControl = true;

                    } else {
                        this.OperatorField.Visibility = Visibility.Collapsed;
                        this.OperatorLabel.Visibility = Visibility.Collapsed;
                        this._addNewConditionControl.Visibility = Visibility.Collapsed;
                        drawAddNewConditionControl = false;
                    }
                } else {
                    this.OperatorField.Visibility = Visibility.Collapsed;
                    this.OperatorLabel.Visibility = Visibility.Collapsed;
                    this._addNewConditionControl.Visibility = Visibility.Collapsed;
                    drawAddNewConditionControl = false;
                }

                // Conditions for the previous leaf are dropped before the redraw, so changing the
                // selection discards them.
                this.lookupConditionCollection.Clear();
                this.RefreshFormFieldsArea(drawAddNewConditionControl);
                // Any name the user typed is replaced with the new leaf's title.
                LookupName.Text = _selectedLeaf.TreeLeafMeta.Title;
            }
        }

        /// <summary>
        /// Generates lookup from selecte leaf
        /// </summary>
        /// <returns>true if the lookup was saved</returns>
        public bool Save() {
            // Resolves the selected leaf for the current lookup type, validates it, builds the
            // path, applies the operator, fills the meta and registers it. Returns false with a
            // visible validation message when nothing is selected or the node type is not
            // selectable.
            string path = "";
            WBTreeLeafControl selectedLeaf = null;
            switch(_lookupMeta.Type) {
                case WBLookupType.Custom:
                    selectedLeaf = _treeControl.SelectedLeaf;
                break;
                case WBLookupType.External:
                selectedLeaf = this.ExternalLookupTreeControl.SelectedLeaf;
                break;
                case WBLookupType.WorkflowPrameters:
                selectedLeaf = this.WorkflowParametersTreeControl.SelectedLeaf;
                break;
                case WBLookupType.WSS:
                selectedLeaf = this.SharePointTreeControl.SelectedLeaf;
                break;
                case WBLookupType.CurrentItem:
                selectedLeaf = this.CurrentItemTreeControl.SelectedLeaf;
                break;
            }
            // Types outside the switch leave the leaf null and fail here too; IsReady is left as
            // it was.
            if (selectedLeaf == null) {
                this.ValidationControl.Message.Text = WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.NoTreeNodeSelectedValidationError;
                this.ValidationControl.Visibility = Visibility.Visible;
                return false;
            }
            //Check for selectable types
            bool isValidSelection = true;
            // The selectable-type check applies only to Custom lookups with a non-empty
            // SelectableTypes; an empty or whitespace list allows any node.
            if (_lookupMeta.Type == WBLookupType.Custom) {
                if (_lookupMeta.EntityMeta != null) {
                    if (_lookupMeta.EntityMeta.SelectableTypes != null && _lookupMeta.EntityMeta.SelectableTypes.Trim() != "") {
                        isValidSelection = false;
                        foreach (string selectableType in _lookupMeta.EntityMeta.SelectableTypes.Split(';')) {
                            // Each ';' entry is converted by WBHelper.TypeFromString to a
                            // WBTreeNodeType and compared with the selected node's type; one match
                            // is enough.
                            if ((WBTreeNodeType)WBHelper.TypeFromString(selectableType, true, typeof(WBTreeNodeType)) == selectedLeaf.TreeLeafMeta.treeNode.Type) {
                                isValidSelection = true;
                                break;
                            }
                        }
                    }
                }
            }
            if (!isValidSelection) {
                this.ValidationControl.Message.Text = WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.InvalidTreeNodeSelectedValidationError;
                this.ValidationControl.Visibility = Visibility.Visible;
                _lookupMeta.IsReady = false;
                return false;
            }
            // IsReady becomes true only after the selection has passed validation.
            _lookupMeta.IsReady = true;

            // SharePoint paths carry their conditions and external paths their parameters; the
            // other types save the bare path.
            if (this._lookupMeta.Type == WBLookupType.WSS) {
                path = this.SharePointTreeControl.SelectedLeaf.GetPathWithConditions();
            }else if (this._lookupMeta.Type == WBLookupType.External) {
                path = this.ExternalLookupTreeControl.SelectedLeaf.GetPathWithParameters();
            } else if (this._lookupMeta.Type == WBLookupType.WorkflowPrameters) {
                path = this.WorkflowParametersTreeControl.SelectedLeaf.GetPath();
            } else if(_lookupMeta.Type == WBLookupType.Custom) {
                path = _treeControl.SelectedLeaf.GetPath();
            } else if (_lookupMeta.Type == WBLookupType.CurrentItem) {
                path = this.CurrentItemTreeControl.SelectedLeaf.GetPath();
            }


            // The path is built with encoded "&and;" joins, so choosing Or replaces every one of
            // them with encoded "&or;". A single operator therefore applies to all conditions.
            WBLookupConditionLogicalOperator selectedOperator = (WBLookupConditionLogicalOperator)((ComboBoxItem)OperatorField.SelectedItem).Tag;
            // Only Or changes the path; And keeps the tokens the leaf produced.
            switch (selectedOperator) {
                case WBLookupConditionLogicalOperator.Or:
                    path = path.Replace(HttpUtility.HtmlEncode(WBGlobals.AND_OPERATOR_ENCODED_CHAR), HttpUtility.HtmlEncode(WBGlobals.OR_OPERATOR_ENCODED_CHAR));
                    break;
            }
            this._lookupMeta.Path = path;
            // ValueType is copied from the selected leaf's tree node.
            this._lookupMeta.ValueType = selectedLeaf.TreeLeafMeta.treeNode.ValueType;
            this._lookupMeta.IsEdited = false;
            // A blank or whitespace name falls back to a leaf title: the entity tree's selected
            // leaf for Custom, otherwise _selectedLeaf.
            if (LookupName.Text != null && LookupName.Text.Trim() != "") {
                this._lookupMeta.DisplayName = LookupName.Text;
            } else {
                if(_lookupMeta.Type == WBLookupType.Custom) {
                    this._lookupMeta.DisplayName = _treeControl.SelectedLeaf.LeafTitle.Text;
                } else {
                    this._lookupMeta.DisplayName = this._selectedLeaf.LeafTitle.Text;
                }
            }
            // Added to WBWorkflowManager.LookupMetaCollection only when no lookup with the same
            // GUID is in it, so saving again does not add a duplicate.
            WBLookupMeta lookupMetaFromCollection = WBWorkflowManager.LookupMetaCollection.FindLookup(this._lookupMeta.GUID);
            if (lookupMetaFromCollection == null) {
                WBWorkflowManager.LookupMetaCollection.Add(this._lookupMeta);
            } else {
                lookupMetaFromCollection = this._lookupMeta;
            }

            // The owning parameter form, if any, is reset and its other controls are turned back
            // on.
            if (this._lookupMeta.ActivityParameterEditForm != null) {
                this._lookupMeta.ActivityParameterEditForm.ResetOtherControls();
                this._lookupMeta.ActivityParameterEditForm.ToggleOtherControls(true);
            }
            return true;
        }

        /// <summary>
        /// Resets the owning parameter form and turns its other controls off, deletes the lookup
        /// when it is bound to a host text box, and closes the window by cancel.
        /// </summary>
        private void RemoveLookupButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (this._lookupMeta.ActivityParameterEditForm != null) {
                this._lookupMeta.ActivityParameterEditForm.ResetOtherControls();
                this._lookupMeta.ActivityParameterEditForm.ToggleOtherControls(false);
            }
            //delete lookup from collection
            if (_lookupMeta != null && _lookupMeta.HostTextBox != null) {
                _lookupMeta.DeleteLookup();
            }
            //close form
            HostWindow.CloseByCancel();
        }

        #endregion User interface methods

        #region struct WBLookupPathHelper
        /// <summary>
        /// All members are static, so one parse state is shared by every WBLookupForm;
        /// SetNodeFromPath overwrites CurrentNode, the walk position, the tree and Path at the
        /// start of each restore.
        /// </summary>
        private struct WBLookupPathHelper {
            public static bool Handled = false;
            public static string Path { get; set; }
            /// <summary>
            /// Path split on '/', with any trailing condition text removed from each segment.
            /// </summary>
            public static string[] PathNodes { get; set; }
            /// <summary>
            /// Index into PathNodes of the next segment the descent handler looks for.
            /// </summary>
            public static int CurrentNode { get; set; }
            public static WBTreeLeafControl CurrentTreeLeafControl { get; set; }
            public static WBTreeControl TreeControl { get; set; }
            /// <summary>
            /// Condition text per segment, keyed by the segment name with the conditions removed.
            /// </summary>
            public static Dictionary<string, string> ConditionsStrings { get; set; }
            /// <summary>
            /// Parsed conditions, rebuilt by ReadLookupConditions on each call.
            /// </summary>
            public static List<WBLookupConditionHelper> Conditions { get; set; }
            public static WBBoxFunctionsAttributeCollection FunctionAttributes { get; set; }
            /// <summary>
            /// Decodes the path, splits it into segments, and moves each segment's bracketed
            /// condition text out of the segment into ConditionsStrings.
            /// </summary>
            public static void RetrieveNodesFromPathString() {
                // After decoding, the operator tokens appear as plain "&and;" and "&or;", which is
                // the form ReadLookupConditions splits on.
                Path = HttpUtility.HtmlDecode(Path);
                // The round trip through the *and: and *or: placeholders leaves each operator
                // token as the WBGlobals constant; any literal *and: or *or: in the path also
                // becomes a token.
                Path = Path.Replace(WBGlobals.AND_OPERATOR_ENCODED_CHAR, "*and:");
                Path = Path.Replace(WBGlobals.OR_OPERATOR_ENCODED_CHAR, "*or:");
                Path = Path.Replace("*and:", WBGlobals.AND_OPERATOR_ENCODED_CHAR);
                Path = Path.Replace("*or:", WBGlobals.OR_OPERATOR_ENCODED_CHAR);
                PathNodes = Path.Split('/');
                ConditionsStrings = new Dictionary<string, string>();
                for (int i = 0; i < PathNodes.Length; i++) {
                    // Matches greedily from the first "[." (optionally followed by @) to the last
                    // "]" in the segment, so several bracketed conditions on one segment form a
                    // single match.
                    Match conditions = Regex.Match(PathNodes[i], @"\[\.@{0,1}.*\]", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                    if (conditions.Success) {
                        // Everything from the match start to the segment end is moved out:
                        // "List[.@Title='a']" leaves "List" as the node and stores "[.@Title='a']"
                        // under it.
                        string condition = PathNodes[i].Substring(conditions.Index, PathNodes[i].Length - conditions.Index);
                        PathNodes[i] = PathNodes[i].Remove(conditions.Index, PathNodes[i].Length - conditions.Index);
                        // Dictionary.Add throws ArgumentException when two segments with
                        // conditions share the same name.
                        ConditionsStrings.Add(PathNodes[i], condition);
                    }
                }
            }
            /// <summary>
            /// removes: "[.", "@", "(" , ")" and "]" around the value
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            private static string CleanUpString(string value) {
                // Each pass strips one "[." prefix, one "(" prefix, a trailing "]", a trailing ")"
                // and a leading "@", in that order, and the method calls itself again until a pass
                // removes nothing. For example, "[.(@Title='x')]" loses all five in the first pass
                // to give "Title='x'", and the second pass finds none and returns it.
                bool cleaned = false;
                bool noDotBracket = false;
                bool noOpenParen = false;
                bool noCloseBracket = false;
                bool noCloseParen = false;
                bool noAt = false;
                // Empty and "[.]" are returned unchanged.
                if (value != "" && value != "[.]") {
                    if (value.IndexOf("[.") == 0) {
                        value = value.Remove(0, 2);
                    } else {
                        noDotBracket = true;
                    }
                    if (value.IndexOf("(") == 0) {
                        value = value.Remove(0, 1);
                    } else {
                        noOpenParen = true;
                    }
                    if (value.LastIndexOf("]") == value.Length - 1) {
                        value = value.Remove(value.Length - 1, 1);
                    } else {
                        noCloseBracket = true;
                    }
                    if (value.LastIndexOf(")") == value.Length - 1) {
                        value = value.Remove(value.Length - 1, 1);
                    } else {
                        noCloseParen = true;
                    }
                    if (value.IndexOf("@") == 0) {
                        value = value.Remove(0, 1);
                    } else {
                        noAt = true;
                    }
                }
                // cleaned is true only when this pass removed nothing; otherwise another pass
                // runs.
                if (noCloseParen) {
                    if (noCloseBracket) {
                        if (noOpenParen) {
                            if (noAt) {
                                if(noDotBracket) {
                                    cleaned = true;
                                }
                            }
                        }
                    }
                }
                if(!cleaned && value != "" && value != "[.]") {
                    value = CleanUpString(value);
                }
                return value;
            }
            /// <summary>
            /// Splits each segment's condition text into single conditions and parses each into
            /// field name, operator and value. External splits on commas, other types on "
            /// &amp;and; " and " &amp;or; " with their spaces; empty pieces are dropped.
            /// </summary>
            public static void ReadLookupConditions(WBLookupType lookupType) {
                Conditions = new List<WBLookupConditionHelper>();
                if (ConditionsStrings.Count > 0) {
                    foreach (string key in ConditionsStrings.Keys) {
                        string OperatorAnd = "";
                        string OperatorOr = "";
                        OperatorAnd = " &and; ";
                        OperatorOr = " &or; ";
                        string[] operators = new string[] { OperatorAnd, OperatorOr };
                        if (lookupType == WBLookupType.External) {
                            string commaRegex = ",";
                            operators = new string[] { commaRegex };
                        }
                        string[] nodeConditions = ConditionsStrings[key].Split(operators, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < nodeConditions.Length; i++) {
                            nodeConditions[i] = nodeConditions[i].Trim();
                            // Trimmed pieces that are empty or just "[.]" are skipped.
                            if (nodeConditions[i] != "" && nodeConditions[i] != "[.]") {
                                nodeConditions[i] = CleanUpString(nodeConditions[i]);
                                WBLookupConditionHelper conditionHelper = new WBLookupConditionHelper();
                                // Three condition strings are alternatives, tried before a
                                // character class built from the LesserThan, GreaterThan and
                                // Equals strings. The regex takes the earliest position where any
                                // of them matches, and the strings are inserted unescaped.
                                string selectedOperator = "=";
                                string regex = WBLookupConditionType.GreaterOrEquals.GetStringValue() + "|" + WBLookupConditionType.LesserOrEquals.GetStringValue() + "|" +
                                                WBLookupConditionType.NotEquals.GetStringValue() + "|" + "[" + WBLookupConditionType.LesserThan.GetStringValue() + WBLookupConditionType.GreaterThan.GetStringValue() + //le before ge
                                                WBLookupConditionType.Equals.GetStringValue() + "]";
                                Match condition = Regex.Match(nodeConditions[i], regex);
                                // A piece with no operator is dropped.
                                if (condition.Success) {
                                    selectedOperator = condition.Value;
                                    string[] fieldNameValue = new string[] { "", "" };
                                    // Text before the operator is the field name, and text after
                                    // it is the value. If the matched operator is =, "Title='Doc'"
                                    // gives Title and 'Doc'.
                                    fieldNameValue[0] = nodeConditions[i].Substring(0, condition.Index);
                                    fieldNameValue[1] = nodeConditions[i].Substring(condition.Index + condition.Length);
                                    // One leading and one trailing single quote are removed, so
                                    // 'Doc' becomes Doc; the Length check keeps an empty value
                                    // from matching -1 against -1.
                                    if (fieldNameValue[1].IndexOf("'") == 0) {
                                        fieldNameValue[1] = fieldNameValue[1].Remove(0, 1);
                                    }
                                    if (fieldNameValue[1].Length > 0 && fieldNameValue[1].IndexOf("'") == fieldNameValue[1].Length - 1) {
                                        fieldNameValue[1] = fieldNameValue[1].Remove(fieldNameValue[1].Length - 1, 1);
                                    }
                                    conditionHelper.FieldInternalName = fieldNameValue[0];
                                    conditionHelper.ConditionType = WBHelper.GetLookupConditionTypeByAttribute(selectedOperator);
                                    // The value is HTML-decoded and then passed through
                                    // WBHelper.DecodeLookupStringValue.
                                    conditionHelper.Value = WBHelper.DecodeLookupStringValue(HttpUtility.HtmlDecode(fieldNameValue[1]));
                                    Conditions.Add(conditionHelper);
                                }
                            }
                        }
                    }
                }
            }
            public static void ReadFunctionParameters() {
                Conditions = new List<WBLookupConditionHelper>();
                if (ConditionsStrings.Count > 0) {
                    foreach (string key in ConditionsStrings.Keys) {
                    }
                }
            }
        }
        #endregion struct WBLookupPathHelper
    }
}
