/*
 * Edits a clone of an action's activity collection in a WBActivityDiagram, and Save copies the
 * edited activities back into the original and stamps their parent GUID.
 */
#region Using Directives

using System.Windows.Controls;
using System.Collections.Generic;

#endregion

namespace WBDesignerProto4
{
    public partial class WBActivityDiagramDesignerWindow : UserControl
    {
        private object _parentObjectMeta;
        private WBActivityMetaCollection _activityMetaCollection;
        private WBActivityMetaCollection _activityMetaCollectionClone;
        private WBActivityDiagram _activityDiagram;

        public WBActivityDiagramDesignerWindow(object parentObjectMeta, WBWindow hostWindow)
        {
            InitializeComponent();

            _parentObjectMeta = parentObjectMeta;
            // Only a WBActionMeta supplies the collection here.
            if (_parentObjectMeta is WBActionMeta)
                _activityMetaCollection = ((WBActionMeta)_parentObjectMeta).ActivityMetaCollection;

            // The diagram works on the clone, so the original stays unchanged until Save.
            _activityMetaCollectionClone = _activityMetaCollection.Clone();

            _activityDiagram = new WBActivityDiagram(_activityMetaCollectionClone, hostWindow);
            LayoutRoot.Children.Add(_activityDiagram);
        }

        public void Save()
        {
            // copied cloned activities in original
            _activityMetaCollection.Clear();
            _activityMetaCollection.AddRange(_activityMetaCollectionClone);
            if (_activityMetaCollectionClone != null && _activityMetaCollectionClone.FirstActivity != null)
                _activityMetaCollection.FirstActivity = _activityMetaCollection[_activityMetaCollectionClone.FirstActivity.GUID];
            
            // setting parent guid in all copied activities
            if (_parentObjectMeta is WBActionMeta)
                foreach (WBActivityMeta meta in _activityMetaCollection)
                    meta.ParentObjectGUID = ((WBActionMeta)_parentObjectMeta).GUID;
            else if (_parentObjectMeta is WBStateMeta)
                foreach (WBActivityMeta meta in _activityMetaCollection)
                    meta.ParentObjectGUID = ((WBStateMeta)_parentObjectMeta).GUID;
        }
    }
}
