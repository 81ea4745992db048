/*
 * Registers the built-in activity types in the shared WBObjectManager.wbActivityTypeCollection. An
 * IfElse activity is always added, with two child branches and a single condition parameter. A
 * SendMail activity with an empty parameter list is added only when WBGlobals.IsPreviewVersion is
 * true. Both types point at the same activities assembly reference string.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections;

namespace WBDesignerProto4
{
    public class WBActivityHelper
    {
        public static void CreateBaseActivities()
        {
            List<WBActivityTypeParameter> parameters = new List<WBActivityTypeParameter>();
            // The condition parameter is a String value with default "1", direction None and data
            // type ManyLookups, and it has an empty list of dictionary entries; the remaining
            // string arguments are left empty.
            parameters.Add(new WBActivityTypeParameter("Condition", "Warunek", String.Empty, "Warunek wykonania", WBValueType.String, "1", new List<DictionaryEntry>(), String.Empty, String.Empty, String.Empty, String.Empty, WBActivityParameterDirection.None, WBActivityParameterDataType.ManyLookups, true));

            WBObjectManager.wbActivityTypeCollection.Add(new WBActivityType("IfElse",
                 "clr-namespace:Sysabex.WorkBoxTest.Activities;Assembly=Sysabex.WorkBoxTest.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ae26d49d51572843",
                 "If",
                 "IF",
                 parameters,
                 WBActivityChildNumbers.Two));

            if (WBGlobals.IsPreviewVersion)
            {
                 // A new list is built rather than reusing the one passed to IfElse, so the two
                 // activity types do not receive the same list object.
                 parameters = new List<WBActivityTypeParameter>();

                // SendMail uses the constructor overload without a child-number argument, unlike
                // IfElse, which passes Two.
                WBObjectManager.wbActivityTypeCollection.Add(new WBActivityType("SendMail",
                    "clr-namespace:Sysabex.WorkBoxTest.Activities;Assembly=Sysabex.WorkBoxTest.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ae26d49d51572843",
                    "Wyślij e-mail",
                    "Aktywność do wysyłania e-mail",
                    parameters));
            }
        }
    }
}
