/*
 * Gives metadata objects a Guid identity and an IsEdited flag.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Browser;

namespace WBDesignerProto4
{
    public class WBMetaBaseObject
    {
        public Guid GUID { get; set; }

        private bool _isEdited;
        /// <summary>
        /// The property adds no logic; WBActionMeta uses it to block repeated delete dialogs.
        /// </summary>
        public bool IsEdited 
        {
            get
            {
                return _isEdited;
            }
            set
            {
                _isEdited = value;
            }
        }
    }
}
