/*
 * Adds the Param1 and Param2 entries as integers and returns the sum boxed as an int; Start and
 * Stop do nothing.
 */
using System.Collections.Generic;
using Sysabex.Internal.WorkBox.WBWindowsService;

namespace WBPudelkoFunctions
{
    public class Sum : IWBPudelkoFunction
    {
        public object Ask(Dictionary<object, object> parameters)
        {
            int result = 0;
            int param1 = 0;
            int param2 = 0;

            try
            {
                // Unparsable text leaves its operand 0, so "5" and "x" give 5; a missing key or
                // null value throws, and the catch returns 0.
                int.TryParse(parameters["Param1"].ToString(), out param1);
                int.TryParse(parameters["Param2"].ToString(), out param2);
                result = param1 + param2; 
            }
            catch
            {
            }

            return result;
        }

        public void Start(Dictionary<object, object> parameters)
        {
        }

        public void Stop(Dictionary<object, object> parameters)
        {
        }
    }
}
