/*
 * Joins the non-empty conditions of a list of lookup condition controls into one bracketed,
 * HTML-encoded predicate string.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace WBDesignerProto4
{
    public class WBLookupConditionControlCollection : List<WBLookupConditionControl>
    {
        public string GetConditions()
        {
            string result = "";

            int i = 0;
            // Walking backwards lets each earlier condition be put in front. For conditions A, B
            // and C this gives "C", then "B &and; C", then "A &and; (B &and; C)".
            for (int j = this.Count - 1; j >= 0; j--)
            {
                // A condition without a field gives no text and is skipped.
                string condition = this[j].GetCondition();
                if (condition == "")
                {
                    continue;
                }
                if (i >= 2)
                {
                    result = "(" + result + ")";
                }
                if (i > 0)
                {
                    result = " &and; " + result;
                }
                result = condition + result;
                i++;
            }

            // With no non-empty conditions the result is "[.]".
            result = "[." + result + "]";

            // The whole string is encoded, including the literal "&and;" separators, whose
            // ampersand becomes "&amp;".
            return HttpUtility.HtmlEncode(result);
        } 
    }
}
