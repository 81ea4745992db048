/*
 * AddActionRule collects (rule name, action name) pairs, and getRulesFile later writes them all
 * out in one pass as RuleDefinitions XML text. Calls can interleave freely, since each
 * getRulesFile call rebuilds the whole text from the current list.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace WorkboxWebServiceTest
{
    /// <summary>
    /// Builds the workflow's rules file (.xoml.rules): one Windows Workflow rule condition per
    /// action branch, true when the workflow field choosenAction equals the action's name.
    /// </summary>
    public class RulesGenerator
    {
        /// <summary>
        /// Pairs keep their insertion order, which is the order their conditions appear in the
        /// output. Nothing checks for duplicates, so adding one rule name twice gives two
        /// conditions with the same Name.
        /// </summary>
        private List<KeyValuePair<String, String>> actionRules = new List<KeyValuePair<String, String>>();

        public void AddActionRule(String ruleName, String actionName)
        {
            actionRules.Add(new KeyValuePair<String, String>(ruleName, actionName));
        }

        /// <summary>
        /// The text is built by string concatenation. With no rules added, the result is only the
        /// RuleDefinitions wrapper around an empty Conditions element.
        /// </summary>
        public String getRulesFile()
        {
            String result = "<RuleDefinitions xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\">\r\n\t<RuleDefinitions.Conditions>";
            foreach (KeyValuePair<String, String> rule in actionRules)
            {
                // The rule name becomes the condition's Name attribute, and the action name
                // becomes the String literal compared by ValueEquality with this.choosenAction.
                // Both pass through SecurityElement.Escape first, so an action "A&B" is written as
                // "A&amp;B" and parses back to "A&B", the value the field has to hold.
                result += "\r\n\t\t<RuleExpressionCondition Name=\"" + SecurityElement.Escape(rule.Key) + "\">"
                    + "\r\n\t\t\t<RuleExpressionCondition.Expression>"
                    + "\r\n\t\t\t\t<ns0:CodeBinaryOperatorExpression Operator=\"ValueEquality\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">"
                    + "\r\n\t\t\t\t\t<ns0:CodeBinaryOperatorExpression.Left>"
                    + "\r\n\t\t\t\t\t\t<ns0:CodeFieldReferenceExpression FieldName=\"choosenAction\">"
                    + "\r\n\t\t\t\t\t\t\t<ns0:CodeFieldReferenceExpression.TargetObject><ns0:CodeThisReferenceExpression /></ns0:CodeFieldReferenceExpression.TargetObject>"
                    + "\r\n\t\t\t\t\t\t</ns0:CodeFieldReferenceExpression>"
                    + "\r\n\t\t\t\t\t</ns0:CodeBinaryOperatorExpression.Left>"
                    + "\r\n\t\t\t\t\t<ns0:CodeBinaryOperatorExpression.Right>"
                    + "\r\n\t\t\t\t\t\t<ns0:CodePrimitiveExpression>"
                    + "\r\n\t\t\t\t\t\t\t<ns0:CodePrimitiveExpression.Value><ns1:String xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">" + SecurityElement.Escape(rule.Value) + "</ns1:String></ns0:CodePrimitiveExpression.Value>"
                    + "\r\n\t\t\t\t\t\t</ns0:CodePrimitiveExpression>"
                    + "\r\n\t\t\t\t\t</ns0:CodeBinaryOperatorExpression.Right>"
                    + "\r\n\t\t\t\t</ns0:CodeBinaryOperatorExpression>"
                    + "\r\n\t\t\t</RuleExpressionCondition.Expression>"
                    + "\r\n\t\t</RuleExpressionCondition>";
            }
            // Closes the Conditions and RuleDefinitions elements opened before the loop. The
            // output lines are joined with CRLF and indented with tabs.
            result += "\r\n\t</RuleDefinitions.Conditions>\r\n</RuleDefinitions>";
            return result;
        }
    }
}
