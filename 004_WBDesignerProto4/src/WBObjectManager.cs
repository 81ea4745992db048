/*
 * Acts as the designer's shared global hub: static fields hold the state, action, parameter and
 * activity-type collections, the active WBDesigner, layout and z-index constants, and zoom bounds
 * that other code reads and writes directly. New states and actions are built as a meta object
 * first, then a control is built from it, and then the control goes onto the designer canvas.
 * LoadXAML clears the canvas and every collection, rebuilds metas and controls from a WBWorkflow
 * XAML tree, attaches attributes found by Guid, and restores Start/End states when none exist.
 * SaveXAML writes the same collections back into a WBWorkflow string in the order LoadXAML needs
 * to resolve references.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Markup;
using System.Windows.Browser;
using WBDesignerProto4;

namespace WBDesignerProto4
{
    /// <summary>
    /// Every member is static, so all callers share one set of collections and one designer; the
    /// collections and wbDesigner are never created here and must be assigned before any method
    /// below runs.
    /// </summary>
    public class WBObjectManager
    {
        /// <summary>
        /// Start-up size; FitWindow overwrites both fields with the size it is given.
        /// </summary>
        public static double windowWidth = 800;
        public static double windowHeight = 483;

		public const double jumpX = 30.0;
		public const double jumpY = 30.0;
        /// <summary>
        /// Z-index ladder, low to high: states 100, a state being moved 101, action handlers 110,
        /// actions 120, an action being moved 121, the action helper 150, so any action always
        /// draws above every state.
        /// </summary>
        public const int designerZIndexStateMove = 101;
        public const int designerZIndexStateNormal = 100;
        public const int designerZIndexActionMove = 121;
        public const int designerZIndexActionNormal = 120;
        public const int designerZIndexActionHandlerNormal = 110;

        public const double designerXStdTrans = -2.0;
        public const double designerYStdTrans = -1.0;
        public static int initialStateWidth = 4;
        public static int initialStateHeight = 2;
        public const int designerAnimationSpeed = 100; //pixels per second

        public const double designerBaseActionStartEndWidth = 13;
        public const double designerBaseActionStartEndHeight = 13;
        public const double designerBaseActionMiddleWidth = 13;
        public const double designerBaseActionMiddleHeight = 13;
        public const double designerBaseActionWidth = 0.4;

        public const int designerZIndexActionHelper = 150;

        public static TimeSpan duration = TimeSpan.FromSeconds(0.2);

        /// <summary>
        /// The collections are indexed by Guid (LoadXAML looks up states, actions and parameters
        /// with Guid keys) and LoadXAML empties all of them before reloading.
        /// </summary>
        public static WBStateControlCollection wbStateControlCollection;
        public static WBStateMetaCollection wbStateMetaCollection;
        public static bool designerStateWasMoved = false;

        public static WBActionControlCollection wbActionControlCollection;
        public static WBActionMetaCollection wbActionMetaCollection;

        public static WBWorkflowParameterMetaCollection wbWorkflowParameterMetaCollection;

        public static WBActivityTypeCollection wbActivityTypeCollection;

        /// <summary>
        /// FitWindow, the Add methods and LoadXAML all use this designer and its cnvMain canvas, so
        /// it must be set before they run.
        /// </summary>
        public static WBDesigner wbDesigner;
        public static WBEditorMode wbEditorMode = WBEditorMode.Normal;

        public static MouseButtonEventArgs CurrentMouseButtonEventArgs { get; set; }

        /// <summary>
        /// Zoom bounds 50 to 200 with 100 between them; the slider steps by zoomSliderPercentJump.
        /// </summary>
        public const int zoomMax = 200;
        public  const int zoomMiddle = 100;
        public const int zoomMin = 50;

        public const double zoomSliderPercentJump = 0.05; //5%

        /// <summary>
        /// Walks every state control so exactly one ends up raised: the given control gets 101 and
        /// all others drop back to 100, which also lowers whichever state was raised before. If the
        /// given control is not in the collection, all states end at 100.
        /// </summary>
        public static void MakeZIndexTop(WBStateControl topStateControl)
        {
            foreach (WBStateControl s in WBObjectManager.wbStateControlCollection)
            {
                if (s.Equals(topStateControl))
                {
                    Canvas.SetZIndex(s, WBObjectManager.designerZIndexStateMove);
                }
                else
                {
                    Canvas.SetZIndex(s, WBObjectManager.designerZIndexStateNormal);
                }
            }
        }

        /// <summary>
        /// Same pattern for actions: the given control gets 121, every other action 120, so at most
        /// one action is raised at a time.
        /// </summary>
        public static void MakeZIndexTop(WBActionControl topActionControl)
        {
            foreach (WBActionControl a in WBObjectManager.wbActionControlCollection)
            {
                if (a.Equals(topActionControl))
                {
                    Canvas.SetZIndex(a, WBObjectManager.designerZIndexActionMove);
                }
                else
                {
                    Canvas.SetZIndex(a, WBObjectManager.designerZIndexActionNormal);
                }
            }
        }

        /// <summary>
        /// Applies one size to each layer in turn: the root Page and its LayoutRoot, the designer,
        /// its LayoutRoot and cnvMain, then the clip geometry and the rec rectangle, so no layer is
        /// left at the old size. Example: FitWindow(1024, 600) sets every width to 1024 and every
        /// height to 600 and stores both in windowWidth and windowHeight.
        /// </summary>
        public static void FitWindow(double width, double heigth)
        {
            ((Page)App.Current.RootVisual).Width = width;
            ((Page)App.Current.RootVisual).LayoutRoot.Width = width;
            wbDesigner.Width = width;
            wbDesigner.LayoutRoot.Width = width;
            wbDesigner.cnvMain.Width = width;
            ((Page)App.Current.RootVisual).Height = heigth;
            ((Page)App.Current.RootVisual).LayoutRoot.Height = heigth;
            wbDesigner.Height = heigth;
            wbDesigner.LayoutRoot.Height = heigth;
            wbDesigner.cnvMain.Height = heigth;
            // The clip rectangle always starts at the origin and covers the full new size.
            wbDesigner.recGeo.Rect = new Rect(0, 0, width, heigth);
            wbDesigner.rec.Width = width;
            wbDesigner.rec.Height = heigth;
            // The static size fields are updated before either Render call, so anything that reads
            // them while rendering sees the new size.
            windowWidth = width;
            windowHeight = heigth;
            // The designer is redrawn at offset 0,0, then the background is redrawn with the
            // designer's current ViewX, ViewY and ViewZ.
            wbDesigner.Render(0, 0);
            wbDesigner.designerBackground.Render(wbDesigner.ViewX, wbDesigner.ViewY, wbDesigner.ViewZ, 0, 0);
        }

        /// <summary>
        /// Creates one Start and one End state, each 2 by 2, at fixed positions -10,1 and 15,1.
        /// Each meta is added to wbStateMetaCollection before its control is built, and the handler
        /// controls are built from the meta's handler metas and attached to the control before it
        /// reaches the canvas. Nothing here checks for existing border states, so a second call
        /// adds a second pair; LoadXAML calls it only when neither type exists.
        /// </summary>
        public static void AddBorderStates()
        {
            WBStateMeta stateMetaStart = new WBStateMeta(WBStateType.Start);
            stateMetaStart.PositionX = -10; //no grid adjustment yet, so exact position is ok
            stateMetaStart.PositionY = 1;
            stateMetaStart.StateHeight = 2;
            stateMetaStart.StateWidth = 2;
            WBObjectManager.wbStateMetaCollection.Add(stateMetaStart);
            WBStateControl stateControlStart = new WBStateControl(stateMetaStart, true);
            WBActionHandlerControlCollection wbActionHandlerControlCollection = stateMetaStart.ActionHandlerMetaCollection.NewActionHandlerControlCollection();
            stateControlStart.ActionHandlerControlCollection = wbActionHandlerControlCollection;

            WBStateMeta stateMetaEnd = new WBStateMeta(WBStateType.End);
            stateMetaEnd.PositionX = 15; //no grid adjustment yet, so exact position is ok
            stateMetaEnd.PositionY = 1;
            stateMetaEnd.StateHeight = 2;
            stateMetaEnd.StateWidth = 2;
            WBObjectManager.wbStateMetaCollection.Add(stateMetaEnd);
            WBStateControl stateControlEnd = new WBStateControl(stateMetaEnd, true);
            WBActionHandlerControlCollection wbActionHandlerControlCollectionEnd = stateMetaEnd.ActionHandlerMetaCollection.NewActionHandlerControlCollection();
            stateControlEnd.ActionHandlerControlCollection = wbActionHandlerControlCollectionEnd;

            // Both controls are put on the canvas only after both are fully built.
            stateControlStart.AddThisToCanvas(wbDesigner.cnvMain);
            stateControlEnd.AddThisToCanvas(wbDesigner.cnvMain);
        }

        /// <summary>
        /// Follows the same meta-then-control-then-canvas sequence as AddBorderStates, but with the
        /// parameterless WBStateMeta constructor and the culture-specific default name. x and y are
        /// stored unchanged, and width and height are left at whatever the constructor sets.
        /// </summary>
        public static void AddNewEmptyState(int x, int y)
        {
            WBStateMeta stateNew = new WBStateMeta();
            stateNew.PositionX = x; //no grid adjustment yet, so exact position is ok
            stateNew.PositionY = y;
            stateNew.StateName = WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewStateName;
            WBObjectManager.wbStateMetaCollection.Add(stateNew);
            WBStateControl stateNewControl = new WBStateControl(stateNew, true);
            WBActionHandlerControlCollection wbActionHandlerControlCollection = stateNew.ActionHandlerMetaCollection.NewActionHandlerControlCollection();

            stateNewControl.ActionHandlerControlCollection = wbActionHandlerControlCollection;

            stateNewControl.AddThisToCanvas(wbDesigner.cnvMain);
        }

        /// <summary>
        /// Both endpoints and their handler IDs are read from wbDesigner.NewActionDefinition, so
        /// that definition must be filled in before this runs.
        /// </summary>
        public static void AddNewEmptyAction(WBStateControl firstState, WBStateControl secondState)
        {
            WBActionMeta actionNewMeta = new WBActionMeta(); //This Guid will be overwritten, because connector needs one
            actionNewMeta.FirstStateGuid = wbDesigner.NewActionDefinition.FirstState.wbStateMeta.GUID;
            actionNewMeta.FirstStateActionHandlerID = wbDesigner.NewActionDefinition.FirstStateActionHandlerID;
            actionNewMeta.SecondStateGuid = wbDesigner.NewActionDefinition.SecondState.wbStateMeta.GUID;
            actionNewMeta.SecondStateActionHandlerID = wbDesigner.NewActionDefinition.SecondStateActionHandlerID;
            actionNewMeta.GUID = Guid.NewGuid();
            actionNewMeta.ActionName = WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewActionName;
            actionNewMeta.Description = "";
            // The control's GUID is set to the meta's GUID and the meta points back to the
            // control, so either one can find the other.
            WBActionControl actionNewControl = new WBActionControl(actionNewMeta, true);

            actionNewControl.GUID = actionNewMeta.GUID;
            actionNewControl.FirstState = wbDesigner.NewActionDefinition.FirstState;
            actionNewControl.SecondState = wbDesigner.NewActionDefinition.SecondState;
            actionNewMeta.ParentActionControl = actionNewControl;
            // The meta goes into wbActionMetaCollection, while the control is placed straight onto
            // the canvas at the normal action z-index of 120.
            wbActionMetaCollection.Add(actionNewMeta);
            wbDesigner.cnvMain.Children.Add(actionNewControl);
            Canvas.SetZIndex(actionNewControl, WBObjectManager.designerZIndexActionNormal);
        }

        #region General Methods
        public static void Initiate()
        {
        }

        public static void LoadFromServer()
        {
        }

        public static void SaveToServer()
        {
            SaveXAML();
        }

        public static void AssociateWorkflow()
        {
        }
        #endregion

        #region Load & Save XAML
        /// <summary>
        /// Clears everything first and then parses, so if parsing fails the designer is left empty
        /// apart from the border states added at the end. It returns false only when
        /// XamlReader.Load throws; a root that is not a WBWorkflow gives null, loads nothing and
        /// still returns true.
        /// </summary>
        public static bool LoadXAML(string xaml)
        {
            bool returnValue = true;
            WBWorkflow workflow = null;

            // Controls are removed from the canvas while the collections still hold them; after
            // the Clear calls below, these references would be gone.
            foreach (WBActionControl a in WBObjectManager.wbActionControlCollection)
            {
                wbDesigner.cnvMain.Children.Remove(a);
            }

            foreach (WBStateControl s in WBObjectManager.wbStateControlCollection)
            {
                wbDesigner.cnvMain.Children.Remove(s);
            }
            wbActionControlCollection.Clear();
            wbActionMetaCollection.Clear();
            wbStateControlCollection.Clear();
            wbStateMetaCollection.Clear();
            wbWorkflowParameterMetaCollection.Clear();
            // The lookup collection lives on WBWorkflowManager but is reset here as part of the
            // same reload.
            WBWorkflowManager.LookupMetaCollection.Clear();

            try
            {
                // The as cast gives null when the root element is some other type, and no
                // exception is raised for that case.
                workflow = XamlReader.Load(xaml) as WBDesignerProto4.WBWorkflow;
            }
            catch (Exception)
            {
                returnValue = false;
            }

            if (returnValue && workflow != null)
            {
                // Builds the flags from the three text attributes. Example: StartManually="true",
                // StartOnChange="false", StartOnCreate="true" gives Manual combined with
                // OnNewItem. bool.Parse ignores case and trims spaces, but it throws on a missing
                // or non-boolean value; the empty catch then keeps the flags set so far, so a
                // missing StartOnChange after StartManually="true" leaves Manual only, and
                // StartOnCreate is never read.
                WBWorkflowInitiationMethod initMethod = WBWorkflowInitiationMethod.None;
               try{
                if(bool.Parse(workflow.StartManually)){
                    if(initMethod == WBWorkflowInitiationMethod.None){
                        initMethod = WBWorkflowInitiationMethod.Manual;
                    }else{
                        initMethod |= WBWorkflowInitiationMethod.Manual;
                    }
                } 
                if(bool.Parse(workflow.StartOnChange)){
                    if(initMethod == WBWorkflowInitiationMethod.None){
                        initMethod = WBWorkflowInitiationMethod.OnItemChanged;
                    }else{
                        initMethod |= WBWorkflowInitiationMethod.OnItemChanged;
                    }
                } 
                if(bool.Parse(workflow.StartOnCreate)){
                    if(initMethod == WBWorkflowInitiationMethod.None){
                        initMethod = WBWorkflowInitiationMethod.OnNewItem;
                    }else{
                        initMethod |= WBWorkflowInitiationMethod.OnNewItem;
                    }
                } 
                }catch{}
                // Assigned even when parsing stopped part way, so a partial result replaces the
                // previous initiation method.
                WBWorkflowManager.WorkflowProperties.InitiationMethod = initMethod;
                // Children are handled in document order, and the order matters: actions look up
                // state controls by Guid, and the attribute collection looks up actions and
                // workflow parameters. SaveXAML writes states, parameters, actions, attributes and
                // lookups in that order.
                foreach (object o in workflow.Children)
                {
                    if (o is WBDesignerProto4.WBStateCollection)
                    {
                        WBStateCollection wbStateCollectionXAML = o as WBDesignerProto4.WBStateCollection;
                        foreach (WBState wbStateXAML in wbStateCollectionXAML.Children)
                        {
                            // Nothing here adds this meta or a control to a collection, yet
                            // ParentStateControl is used right away, and later code finds both by
                            // Guid in wbStateMetaCollection and wbStateControlCollection.
                            WBStateMeta wbStateMeta = new WBStateMeta(wbStateXAML, true);
                            wbStateMeta.ParentStateControl.UpdateControl();
                        }
                    }
                    if (o is WBDesignerProto4.WBWorkflowParameterCollection)
                    {
                        WBWorkflowParameterCollection wbWorkflowParameterCollectionXAML = o as WBDesignerProto4.WBWorkflowParameterCollection;
                        foreach (WBWorkflowParameter p in wbWorkflowParameterCollectionXAML.Children)
                        {
                            // The new instance is not stored here; the attribute section later
                            // looks parameters up by Guid in wbWorkflowParameterMetaCollection.
                            WBWorkflowParameterMeta wbWorkflowParameterMeta = new WBWorkflowParameterMeta(p, true);
                        }
                    }
                    if (o is WBDesignerProto4.WBActionCollection)
                    {
                        WBActionCollection wbActionCollectionXAML = o as WBDesignerProto4.WBActionCollection;
                        foreach (WBAction wbActionXAML in wbActionCollectionXAML.Children)
                        {
                            // Only the X and Y of each breakpoint are kept, gathered from every
                            // breakpoint collection under the action, and handed to the action
                            // meta's constructor.
                            WBActionBreakPointMetaCollection breakPointMetaCollection = new WBActionBreakPointMetaCollection();
                            foreach(object b in wbActionXAML.Children){
                                if (b is WBActionBreakPointCollection)
                                {
                                    WBActionBreakPointCollection breakPointCollection = b as WBDesignerProto4.WBActionBreakPointCollection;
                                    foreach (WBActionBreakPoint breakPoint in breakPointCollection.Children)
                                    {
                                        breakPointMetaCollection.Add(new WBActionBreakPointMeta(breakPoint.PositionX, breakPoint.PositionY));
                                    }
                                }
                            }
                            WBActionMeta wbActionMeta = new WBActionMeta(wbActionXAML, true, breakPointMetaCollection);
                            // The endpoint state GUID strings go through
                            // WBHelper.CreateGuidFromString and then through the state control
                            // collection's Guid indexer, so every state has to be loaded before
                            // this point.
                            wbActionMeta.ParentActionControl.FirstState = wbStateControlCollection[WBHelper.CreateGuidFromString(wbActionXAML.FirstStateGUID)];
                            wbActionMeta.ParentActionControl.SecondState = wbStateControlCollection[WBHelper.CreateGuidFromString(wbActionXAML.SecondStateGUID)];
                            // The control is updated only after both endpoints are assigned.
                            wbActionMeta.ParentActionControl.UpdateControl();
                        }
                    }
                    if (o is WBDesignerProto4.WBLookupCollection)
                    {
                        WBLookupCollection wbLookupCollectionXAML = o as WBDesignerProto4.WBLookupCollection;
                        foreach (WBLookup wbLookupXAML in wbLookupCollectionXAML.Children)
                        {
                            WBLookupMeta wbLookupMeta = new WBLookupMeta(wbLookupXAML);
                            // The path is HTML-encoded after construction and before it joins
                            // LookupMetaCollection.
                            wbLookupMeta.Path = HttpUtility.HtmlEncode(wbLookupMeta.Path);
                            WBWorkflowManager.LookupMetaCollection.Add(wbLookupMeta);
                        }
                    }
                    if (o is WBDesignerProto4.WBAttributeCollection)
                    {
                        // This wrapper groups four kinds of data that refer to actions or states
                        // by Guid: action parameter links, activities, action permissions and
                        // state field permissions.
                        WBAttributeCollection wbPermissionCollectionXAML = o as WBDesignerProto4.WBAttributeCollection;
                        foreach (object oo in wbPermissionCollectionXAML.Children)
                        {
                            if (oo is WBDesignerProto4.WBActionWorkflowParameterCollection)
                            {
                                WBActionWorkflowParameterCollection wbActionWorkflowParameterCollectionXAML = oo as WBDesignerProto4.WBActionWorkflowParameterCollection;
                                foreach (WBActionWorkflowParameter p in wbActionWorkflowParameterCollectionXAML.Children)
                                {
                                    // A link whose action or parameter lookup gives null is
                                    // skipped without any error.
                                    WBActionMeta actionMeta = wbActionMetaCollection[WBHelper.CreateGuidFromString(p.ActionGUID)];
                                    WBWorkflowParameterMeta wbWorkflowParameterMeta = wbWorkflowParameterMetaCollection[WBHelper.CreateGuidFromString(p.WorkflowParameterGUID)];
                                    if (actionMeta != null && wbWorkflowParameterMeta != null)
                                    {
                                        // Each action gets its own clone, tied back to it through
                                        // AssociatedActionMeta, so changing one action's copy does
                                        // not change the global parameter or another action's
                                        // copy.
                                        WBWorkflowParameterMeta clone = wbWorkflowParameterMeta.Clone();
                                        clone.AssociatedActionMeta = actionMeta;
                                        actionMeta.WorkflowParameters.Add(clone);
                                    }
                                }
                            }
                            if (oo is WBDesignerProto4.WBActivityCollection)
                            {
                                WBActivityCollection wbActivityCollectionXAML = oo as WBDesignerProto4.WBActivityCollection;
                                // Activities from all actions are first gathered into one
                                // temporary collection and then shared out by parent Guid below.
                                WBActivityMetaCollection wbActivityMetaCollection = new WBActivityMetaCollection();
                                foreach (WBActivity wbActivityXAML in wbActivityCollectionXAML.Children)
                                {
                                    // Child Guid and parameter entries are kept as the XAML
                                    // objects themselves, gathered from any matching nested
                                    // collections.
                                    List<WBActivityChildGuid> wbActivityChildGuidCollection = new List<WBActivityChildGuid>();
                                    List<WBActivityParameter> wbActivityParameterCollection = new List<WBActivityParameter>();
                                    foreach (object oooo in wbActivityXAML.Children)
                                    {
                                        if (oooo is WBDesignerProto4.WBActivityChildGuidCollection)
                                        {
                                            WBActivityChildGuidCollection wbActivityChildGuidCollectionXAML = oooo as WBDesignerProto4.WBActivityChildGuidCollection;
                                            foreach (WBActivityChildGuid a in wbActivityChildGuidCollectionXAML.Children)
                                            {
                                                wbActivityChildGuidCollection.Add(a);
                                            }
                                        }
                                        if (oooo is WBDesignerProto4.WBActivityParameterCollection)
                                        {
                                            WBActivityParameterCollection wbActivityParamterCollectionXAML = oooo as WBDesignerProto4.WBActivityParameterCollection;
                                            foreach (WBActivityParameter a in wbActivityParamterCollectionXAML.Children)
                                            {
                                                wbActivityParameterCollection.Add(a);
                                            }
                                        }
                                    }
                                    WBActivityMeta wbActivityMeta = new WBActivityMeta(wbActivityXAML, wbActivityChildGuidCollection, wbActivityParameterCollection);
                                    wbActivityMetaCollection.Add(wbActivityMeta);
                                }
                                // Every action gets a new activity collection, possibly empty,
                                // which replaces the one it had. An activity goes to the action
                                // whose GUID equals its ParentObjectGUID, and it becomes
                                // FirstActivity when its GUID equals the action's
                                // FirstActivityGUID. Example: with actions A and B and activities
                                // a1 and a2 parented to A, A gets both, B gets an empty
                                // collection, and an activity parented to neither is dropped.
                                foreach (WBActionMeta actionMeta in wbActionMetaCollection)
                                {
                                    WBActivityMetaCollection actionsRelatedActivityMetaCollection = new WBActivityMetaCollection();
                                    foreach (WBActivityMeta activityMeta in wbActivityMetaCollection)
                                    {
                                        if (activityMeta.ParentObjectGUID == actionMeta.GUID)
                                        {
                                            actionsRelatedActivityMetaCollection.Add(activityMeta);
                                            if (activityMeta.GUID == actionMeta.FirstActivityGUID)
                                            {
                                                actionsRelatedActivityMetaCollection.FirstActivity = activityMeta;
                                            }
                                        }
                                    }
                                    actionMeta.ActivityMetaCollection = actionsRelatedActivityMetaCollection;
                                }
                            }
                            if (oo is WBDesignerProto4.WBActionPermissionCollection)
                            {
                                WBActionPermissionCollection wbActionPermissionCollctionXAML = oo as WBDesignerProto4.WBActionPermissionCollection;
                                foreach (WBActionPermission p in wbActionPermissionCollctionXAML.Children)
                                {
                                    // The permission meta is built for every entry but attached
                                    // only when the action lookup does not give null.
                                    WBActionMeta actionMeta = wbActionMetaCollection[WBHelper.CreateGuidFromString(p.ActionGUID)];
                                    WBPermissionMeta wbPermissionMeta = new WBPermissionMeta(p);
                                    if (actionMeta != null)
                                    {
                                        actionMeta.Permissions.Add(wbPermissionMeta);
                                    }
                                }
                            }
                            if (oo is WBDesignerProto4.WBStateFieldPermissionCollection)
                            {
                                WBStateFieldPermissionCollection wbStateFieldPermissionCollecationXAML = oo as WBDesignerProto4.WBStateFieldPermissionCollection;
                                foreach (WBStateFieldPermission p in wbStateFieldPermissionCollecationXAML.Children)
                                {
                                    // Field permissions follow the same rule, keyed by state Guid;
                                    // entries for an unknown state are dropped.
                                    WBStateMeta stateMeta = wbStateMetaCollection[WBHelper.CreateGuidFromString(p.StateGUID)];
                                    WBFieldPermissionMeta wbFieldPermissionMeta = new WBFieldPermissionMeta(p);
                                    if (stateMeta != null)
                                    {
                                        stateMeta.FieldPermissions.Add(wbFieldPermissionMeta);
                                    }
                                }
                            }
                        }
                    }
                }

                
            }

            //Check for Borders
            bool addBorderStates = true;
            // Border states are added only when neither a Start nor an End state exists. If just
            // one of them was loaded, nothing is added; an empty or failed load always gets both.
            if (WBObjectManager.wbStateMetaCollection.Count > 0)
            {
                foreach (WBStateMeta s in WBObjectManager.wbStateMetaCollection)
                {
                    if (s.Type == WBStateType.Start || s.Type == WBStateType.End)
                    {
                        addBorderStates = false;
                        break;
                    }
                }
            }
            if (addBorderStates)
            {
                AddBorderStates();
            }
            // The designer is redrawn at 0,0 whether or not the load succeeded.
            wbDesigner.Render(0, 0);
            return returnValue;
        }

        /// <summary>
        /// Builds the workflow XAML by string concatenation. States, workflow parameters, actions
        /// and lookups come from their collections' own GetXAML, while per-action and per-state
        /// data is gathered here into wrapper elements inside one WBAttributeCollection that
        /// LoadXAML reads back.
        /// </summary>
        public static string SaveXAML()
        {
            string serializedString = "";
            string stateStrings = "";
            string wfParameterStrings = "";
            string actionStrings = "";
            string attributeStrings = "";
            string actionPermissionStrings = "";
            string actionWorkflowParameterStrings = "";
            string activityStrings = "";
            string activityCollectionStrings = "";
            string stateFieldPermissionStrings = "";
            string lookupStrings = "";

            // These fragments are appended to the root as they are, without wrappers added here.
            stateStrings += wbStateMetaCollection.GetXAML();
            wfParameterStrings += wbWorkflowParameterMetaCollection.GetXAML(true);
            actionStrings += wbActionMetaCollection.GetXAML();
            lookupStrings += WBWorkflowManager.LookupMetaCollection.GetXAML();

            // Fragments from all actions are joined, so each kind ends up in one wrapper no matter
            // how many actions exist; with no actions, the wrappers are still written, empty.
            foreach (WBActionMeta a in wbActionMetaCollection)
            {
                actionPermissionStrings += a.Permissions.GetXAML();
                actionWorkflowParameterStrings += a.WorkflowParameters.GetXAML(false);
                activityStrings += a.ActivityMetaCollection.GetXAML();
            }
            actionPermissionStrings = "<WBDesignerProto4:WBActionPermissionCollection>" + actionPermissionStrings + "</WBDesignerProto4:WBActionPermissionCollection>";
            actionWorkflowParameterStrings = "<WBDesignerProto4:WBActionWorkflowParameterCollection>" + actionWorkflowParameterStrings + "</WBDesignerProto4:WBActionWorkflowParameterCollection>";
            activityStrings = "<WBDesignerProto4:WBActivityCollection>" + activityStrings + "</WBDesignerProto4:WBActivityCollection>";

            // State field permissions are gathered the same way, one wrapper covering all states.
            foreach (WBStateMeta s in wbStateMetaCollection)
            {
                stateFieldPermissionStrings += s.FieldPermissions.GetXAML();
            }
            stateFieldPermissionStrings = "<WBDesignerProto4:WBStateFieldPermissionCollection>" + stateFieldPermissionStrings + "</WBDesignerProto4:WBStateFieldPermissionCollection>";

            activityCollectionStrings += activityStrings;
            attributeStrings += actionPermissionStrings;
            attributeStrings += actionWorkflowParameterStrings;
            attributeStrings += stateFieldPermissionStrings;
            attributeStrings += activityCollectionStrings;
            attributeStrings = "<WBDesignerProto4:WBAttributeCollection>" + attributeStrings + "</WBDesignerProto4:WBAttributeCollection>";

            // The clr-namespace mapping lets XamlReader.Load in LoadXAML turn the WBDesignerProto4
            // prefixed elements back into those types.
            serializedString = "<WBDesignerProto4:WBWorkflow";
            serializedString += " xmlns=\"http://schemas.microsoft.com/client/2007\"";
            serializedString += " xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"";
            serializedString += " xmlns:WBDesignerProto4=\"clr-namespace:WBDesignerProto4;assembly=WBDesignerProto4\"";
            serializedString += " WorkBoxVersion=\"1.0.0.10\"";
            // Newlines are encoded first and the result is then HTML-encoded, so quotes, angle
            // brackets and ampersands in the name or description do not end the attribute value.
            serializedString += " WorkflowName=\"" + HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(WBWorkflowManager.WorkflowProperties.WorkflowName)) + "\"";
            serializedString += " WorkflowDescription=\"" + HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(WBWorkflowManager.WorkflowProperties.WorkflowDescription)) + "\"";
            // Each flag is tested by masking and written as "true" or "false", the text bool.Parse
            // reads back on load. Example: Manual combined with OnNewItem writes
            // StartManually="true", StartOnChange="false", StartOnCreate="true".
            serializedString += " StartManually=\"" + ((WBWorkflowManager.WorkflowProperties.InitiationMethod & WBWorkflowInitiationMethod.Manual) == WBWorkflowInitiationMethod.Manual ? "true" : "false") + "\"";
            serializedString += " StartOnChange=\"" + ((WBWorkflowManager.WorkflowProperties.InitiationMethod & WBWorkflowInitiationMethod.OnItemChanged) == WBWorkflowInitiationMethod.OnItemChanged ? "true" : "false") + "\"";
            serializedString += " StartOnCreate=\"" + ((WBWorkflowManager.WorkflowProperties.InitiationMethod & WBWorkflowInitiationMethod.OnNewItem) == WBWorkflowInitiationMethod.OnNewItem ? "true" : "false") + "\"";
            // Closes the start tag; the children follow in the order LoadXAML needs: states before
            // actions, and actions and parameters before attributes.
            serializedString += " >";
            serializedString += stateStrings;
            serializedString += wfParameterStrings;
            serializedString += actionStrings;
            serializedString += attributeStrings;
            serializedString += lookupStrings;
            serializedString += "</WBDesignerProto4:WBWorkflow>";

            return serializedString;
        }
        #endregion
    }
}
