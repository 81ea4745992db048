/*
 * Two event-argument types for web responses: one exposes a field collection through a read-only
 * property, and the other holds no data.
 */
using System;

namespace WBDesignerProto4
{
    public class WBWebResponse_GetFieldsEventArgs : EventArgs
    {
        private WBListFieldCollection _listFieldCollection;

        public WBListFieldCollection ListFieldCollection { get { return _listFieldCollection; } }

        public WBWebResponse_GetFieldsEventArgs(WBListFieldCollection listField)
        {
            // The reference is kept as passed, so a null argument comes back as null from the
            // property.
            this._listFieldCollection = listField;
        }
    }

    /// <summary>
    /// Arguments for the web response activities operation.
    /// </summary>
    public class WBWebResponse_GetActivitiesEventArgs : EventArgs
    {
        public WBWebResponse_GetActivitiesEventArgs()
        { }
    }
}
