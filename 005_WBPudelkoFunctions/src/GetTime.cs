/*
 * Returns the local machine's current date and time from Ask as a boxed DateTime; Start and Stop
 * ignore their parameters and do nothing.
 */
using System;
using System.Collections.Generic;
using Sysabex.Internal.WorkBox.WBWindowsService;
using Sysabex.WorkBox.Common;

namespace WBPudelkoFunctions
{
    public class GetTime : IWBPudelkoFunction
    {
        public object Ask(Dictionary<object, object> parameters)
        {
            return DateTime.Now;
        }

        public void Start(Dictionary<object, object> parameters)
        {
        }

        public void Stop(Dictionary<object, object> parameters)
        {
        }
    }
}
