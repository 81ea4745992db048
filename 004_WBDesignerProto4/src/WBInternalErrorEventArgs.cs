/*
 * Event arguments that carry one WBDesignerErrorType, set once in the constructor and exposed
 * through a read-only property.
 */
using System;

namespace WBDesignerProto4
{
    public class WBInternalErrorEventArgs : EventArgs
    {
        private WBDesignerErrorType _errorType;

        public WBDesignerErrorType ErrorType
        {
            get { return _errorType; }
        }

        public WBInternalErrorEventArgs(WBDesignerErrorType errorType)
        {
            _errorType = errorType;
        }
    }
}
