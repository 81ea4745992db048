/*
 * Joins each control's parameter text with commas, in list order, and wraps the result in "[." and
 * "]"; an empty list gives "[.]".
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace WBDesignerProto4
{
	public class WBBoxFunctionParameterControlCollection : List<WBBoxFunctionParameterControl>
	{	
		public string GetParameters()
		{
            string parms = "";
            int cnt = 0;
            foreach (WBBoxFunctionParameterControl parm in this )
            {
                if (cnt > 0)
                { 
                    parms += ",";
                }
                parms+=parm.GetParameter();
                cnt++;
            }
            // For example, two controls returning a and b give [.a,b].
            parms = "[."+parms+"]";
            return parms;
		}
	}
}
