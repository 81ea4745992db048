using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace WBDesignerProto4
{
    //! List of state color shemas.
    public enum WBStateColorSchema
    {
        /// <summary>
        /// Values are implicit, 0 to 6. Inserting a member shifts the numbers of those after it,
        /// while appending does not.
        /// </summary>
        Default,
        Gold,
        Blue,
        Gray,
        Turkuse,
        Lazure,
        Burgundy
    }

    //! List of state types.
    public enum WBStateType
    {
        /// <summary>
        /// Numbers are set explicitly, so reordering members keeps their integer values.
        /// </summary>
        Normal = 0,
        Start = 1,
        End = 2
    }

    //! Direction of an action relative to a state
    public enum WBActionDirectionType
    {
        /// <summary>
        /// Unspecified is 2, not 0, so an unset value of this type is Inbound.
        /// </summary>
        Inbound = 0,
        Outbound = 1,
        Unspecified = 2
    }

    //! Position of an action handler
    public enum WBActionHandlerPosition
    {
        /// <summary>
        /// The first eight positions run clockwise around the box from top centre (0) to top left
        /// (7), followed by Center and Unknown.
        /// </summary>
        TopCenter = 0,
        TopRight = 1,
        MiddleRight = 2,
        BottomRight = 3,
        BottomCenter = 4,
        BottomLeft = 5,
        MiddleLeft = 6,
        TopLeft = 7,
        Center = 8,
        Unknown = 9
    }

    //! Part of an action being moved
    public enum WBActionMoveType
    {
        MoveStart = 0,
        MoveEnd = 1,
        MoveBreakPoint = 2
    }

    public enum WBActivityChildNumbers
    {
        /// <summary>
        /// Two has the value 1, so casting this enum does not give a child count.
        /// </summary>
        None = 0,
        Two = 1,
        Any = 2
    }

    //! Draw mode, represents if we want to just design or to add new activity
    public enum WBActivityDiagramModes
    {
        Normal = 0,
        AddActivity = 1,
        MoveActivity = 2
    }

    //! Type of new point when adding new activities
    public enum WBActivityNewPointType
    {
        Start,
        Next,
        Child
    }

    public enum WBActivityParameterDataType
    {
        ManyLookups,
        OneLookup,
        NoLookups,
        Filter
    }

    //! WBActiveParameterDirection - Input, Output or None
    public enum WBActivityParameterDirection
    {
        /// <summary>
        /// None is 0, so an unset direction is None.
        /// </summary>
        None,
        Input,
        Output
    }

    //! Direction control
    public enum WBActivityScrollControlType
    {
        Left,
        Right,
        Up,
        Down
    }

    /// <summary>
    /// WBDesignerActionIconType : Edit or Delete
    /// </summary>
    public enum WBDesignerActionIconType
    {
        Edit,
        Delete
    }

    //! Enclosed enum of error types being used
    public enum WBDesignerErrorType
    {
        /// <summary>
        /// This is the only member, so default(WBDesignerErrorType) is InitializationCriticalError.
        /// </summary>
        InitializationCriticalError
    }

    //! WBDesignerStateIconType : Edit, Delete or AddNewAction
    public enum WBDesignerStateIconType
    {
        Edit,
        Delete,
        AddNewAction
    }

    /// <summary>
    /// Types of buttons to place on designer's toolbar.
    /// </summary>
    public enum WBDesignerToolbarButtonType
    {
        State,
        Action,
        WorkflowParams,
        Save,
        Associate,
        Load,
        Properties,
        BackToList,
        Validate
    }

    /// <summary>
    /// Dialog window types.
    /// </summary>
    public enum WBDialogWindowType
    {
        /// <summary>
        /// Empty is 0. It is what WBDialogWindowMetaDescription.WindowType holds until it is
        /// assigned.
        /// </summary>
        Empty,
        Information,
        Success,
        Warning,
        Question,
        Error
    }

    public enum WBEditorMode
    {
        Normal,
        EditAction,
        DesignerMouseMove,
        DesignerStateMove,
        DesignerStateResize,
        DesignerAddingState,
        DesignerAddingAction,
        DesignerMovingAction,
        DesignerMovingActionBreakPoint,
        DesignerSliderZoom,
        MoveWindow,
        DesignerBlocked
    }

    public enum WBListFieldActionType
    {
        Edit,
        Display
    }

    //! Represents logical operator to use when linking conditions
    public enum WBLookupConditionLogicalOperator
    {
        And, Or
    }

    //! Represents operator of the condition
    public enum WBLookupConditionType
    {
        /// <summary>
        /// The operator text comes from the WBEnumString attribute. ToString() gives the member
        /// name, e.g. "Equals", not "=".
        /// </summary>
        [WBEnumString("=")]
        Equals,
        [WBEnumString("!=")]
        NotEquals,
        [WBEnumString(">")]
        GreaterThan,
        [WBEnumString("<")]
        LesserThan,
        [WBEnumString(">=")]
        GreaterOrEquals,
        [WBEnumString("<=")]
        LesserOrEquals
    }

    /// <summary>
    /// Describes type of lookups
    /// </summary>
    public enum WBLookupType
    {
        /// <summary>
        /// Only WorkflowPrameters has source text that differs from its member name. The other
        /// members match theirs.
        /// </summary>
        WorkflowPrameters, // LookupSourceType="ParametersCollection"
        WSS, // LookupSourceType="WSS"
        External, // LookupSourceType="External"
        Custom, // LookupSourceType="Custom"
        CurrentItem // LookupSourceType="CurrentItem"
    }

    #region Permissions

    /// <summary>
    /// Describes type of an actor.
    /// </summary>
    public enum WBPermissionActorType
    {
        User,
        Group,
        Unknown
    }

    /// <summary>
    /// Describes type of permission.
    /// </summary>
    public enum WBPermissionType
    {
        Allow,
        Deny
    }

    #endregion

    /// <summary>
    /// Types of searches supported by TreeView control
    /// </summary>
    public enum WBSearchType
    {
        None,
        Parent,
        Child
    }

    #region Normalization description enums

    public enum WBTreeLeafControlState
    {
        None = 0,
        Collapsed = 1,
        Outlined = 2
    }

    public enum WBTreeLeafType
    {
        Root = 0,
        Folder = 1
    }

    public enum WBTreeNodeType
    {
        /// <summary>
        /// Values run without gaps from 0 to 22 and are set explicitly, so members can be reordered
        /// without changing their numbers.
        /// </summary>
        CurrentItem = 0,
        SharePoint = 1,
        SiteCollection = 2,
        Site = 3,
        WebCollection = 4,
        Web = 5,
        WebParameterCollection = 6,
        WebParameter = 7,
        ListCollection = 8,
        List = 9,
        ListParameterCollection = 10,
        ListParameter = 11,
        ListColumnCollection = 12,
        ListColumn = 13,
        ListContentTypeCollection = 14,
        ListContentType = 15,
        ListItemCollection = 16,
        ListItem = 17,
        ListItemField = 18,
        BoxFunctions = 19,
        BoxFunction = 20,
        WorkflowParameters = 21,
        WorkflowParameter = 22
    };

    public enum WBValueType
    {
        String = 0,
        Int = 1,
        Bool = 2,
        Double = 3,
        DateTime = 4,
        Guid = 5,
        Object = 6
    } 

    #endregion

    /// <summary>
    /// Standard button types for WBDesignerControlStdWindow control.
    /// </summary>
    public enum WBWindowButtonType
    { 
        Ok,
        Cancel
    }

    /// <summary>
    /// Possible window content types.
    /// </summary>
    public enum WBWindowContentType
    { 
        /// <summary>
        /// Empty is 0, so this is the content type of an unset value.
        /// </summary>
        Empty,
        EditStateForm,
        EditActionForm,
        EditWorkflowParameterForm,
        PermissionsForm,
        FieldPermissionsForm,
        ActivityDiagramEditor,
        WorkflowParametersList,
        ActionWorkflowParametersForm,
        EditActivityForm,
        ValidationReport,
        WorkflowPropertiesForm,
        LookupForm,
        ActivityEntitySelectorForm,
        FilterForm,
        LookupTextArea
    }

    /// <summary>
    /// Possible window modes.
    /// </summary>
    public enum WBWindowMode
    {
        Normal,
        Blocked
    }

    // Indicates whether to exclude or include custom columns from activities definitions xml
    public enum WBWorkflowDefinitionObjects
    {
        WorkflowXAML,
        ActivitiesDefinitions,
        ListFields
    }

    /// <summary>
    /// Enumeration that describes initialization method of workflow.
    /// </summary>
    [Flags]
    public enum WBWorkflowInitiationMethod
    {
        /// <summary>
        /// Values are single bits, so they can be combined. For example, OnNewItem | OnItemChanged
        /// is 6. None is 0 and sets no bit, so test members with &amp;, not ==. New members must be
        /// new powers of two.
        /// </summary>
        None = 0, // None selected
        Manual = 1, // Manual selected
        OnNewItem = 2, // On New Item selected
        OnItemChanged = 4 // On Item Changed selected
    }

    /// <summary>
    /// Enumeration that describes method that is used to set property.
    /// </summary>
    public enum WBWorkflowPropertyType
    {
        /// <summary>
        /// None is 0, the value of an unset property type.
        /// </summary>
        None,
        WorkflowName,
        WorkflowDescription,
        AdministrationListURL,
        CultureInfo,
        ServerVersion,
        ListID
    }
    
    /// <summary>
    /// Describes type of the instance of object, which an error is reported for.
    /// </summary>
    public enum WBWorkflowValidationResultReportedObjectType
    {
        /// <summary>
        /// None is for results not tied to a state, action or parameter.
        /// </summary>
        None,       // None within properties
        State,      // State within the Diagram
        Action,     // Action within the Diagram
        Parameter   // Workflow Parameter within Parameters List
    }

    /// <summary>
    /// Derives types of validation results.
    /// </summary>
    public enum WBWorkflowValidationResultType
    {
        Message,
        Warning,
        Error
    }
}
