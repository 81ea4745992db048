/*
 * Builds a sample workflow through the shared object manager: it names the workflow, adds four
 * empty states, names four of them and joins them with seven actions. A private helper creates
 * each action's metadata and control and registers both with the manager and the main canvas. Two
 * public helpers then extend an existing action, one with two break points and the other with an
 * activity pair. Both rely on the meta-to-control links that the helper sets up.
 */
using System;
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class _tomkaKlasaDoTestow
    {
        public static void UtworzPrzykladoweStanyIAkcje()
        {
            WBObjectManager.wbDesigner.wbDesignerHeadingControl.WorkflowName = "Fakturowanie";
            WBObjectManager.AddNewEmptyState(-6, 1);
            WBObjectManager.AddNewEmptyState(4, 4);
            WBObjectManager.AddNewEmptyState(4, -2);
            WBObjectManager.AddNewEmptyState(-6, 6);

            // Positions 0 to 5 are read, so the collection must hold at least six states here or
            // the indexer fails. s1 and s2 keep the names they already had.
            WBStateControl s1 = WBObjectManager.wbStateControlCollection[0];
            WBStateControl s2 = WBObjectManager.wbStateControlCollection[1];
            WBStateControl s3 = WBObjectManager.wbStateControlCollection[2];
            WBStateControl s4 = WBObjectManager.wbStateControlCollection[3];
            WBStateControl s5 = WBObjectManager.wbStateControlCollection[4];
            WBStateControl s6 = WBObjectManager.wbStateControlCollection[5];

            s3.wbStateMeta.StateName = "Do akceptacji";
            s4.wbStateMeta.StateName = "Odrzucony";
            s5.wbStateMeta.StateName = "Zatwierdzony";
            s6.wbStateMeta.StateName = "Poprawiany";

            // The two numbers become the first- and second-state handler IDs; the first call
            // stores 8 and 6. Actions from s4 and s5 both end in s2, and s6 leads back to s3,
            // forming a loop.
            _dodajAkcje(s1, s3, 8, 6, "Inicjacja", "Akcja automatyczna inicjująca workflow");
            _dodajAkcje(s3, s4, 3, 6, "Odrzucam", "Akcja powodująca odrzucenie dokumentu");
            _dodajAkcje(s3, s5, 1, 6, "Zatwierdzam", "Akcja powodująca zatwierdzenie dokumentu");
            _dodajAkcje(s5, s2, 2, 8, "Przyjmuję", "Akcja powodująca przyjęcie akceptacji dokumentu");
            _dodajAkcje(s4, s2, 2, 8, "Przyjmuję", "Akcja powodująca przyjęcie Odrzucenie dokumentu");
            _dodajAkcje(s4, s6, 5, 2, "Skieruj do poprawy", "Akcja powodująca skierowanie dokumentu do poprawy");
            _dodajAkcje(s6, s3, 0, 4, "Poprawiłem", "Akcja powodująca skierowanie dokumentu do akceptacji");
        }

        /// <summary>
        /// Needs actionMeta.ParentActionControl set, as _dodajAkcje does. It adds break points at
        /// (5, 5) and then (-5, 5), each paired with one new line. The line and the break point
        /// control both go into the parent's lists and its LayoutRoot, so they are tracked and
        /// drawn.
        /// </summary>
        public static void DodajLamanie(WBActionMeta actionMeta)
        {
            WBActionBreakPointMeta breakPointMeta2 = new WBActionBreakPointMeta(5, 5);
            actionMeta.BreakPointList.Add(breakPointMeta2);
            WBDesignerActionLine dwbDesignerActionLine2 = new WBDesignerActionLine(actionMeta.ParentActionControl);
            actionMeta.ParentActionControl.LineControlList.Add(dwbDesignerActionLine2);
            actionMeta.ParentActionControl.LayoutRoot.Children.Add(dwbDesignerActionLine2);
            WBActionBreakPointControl breakPointControl2 = new WBActionBreakPointControl(actionMeta.ParentActionControl, breakPointMeta2);
            actionMeta.ParentActionControl.BreakPointControlList.Add(breakPointControl2);
            actionMeta.ParentActionControl.LayoutRoot.Children.Add(breakPointControl2);

            WBActionBreakPointMeta breakPointMeta = new WBActionBreakPointMeta(-5, 5);
            actionMeta.BreakPointList.Add(breakPointMeta);
            WBDesignerActionLine dwbDesignerActionLine = new WBDesignerActionLine(actionMeta.ParentActionControl);
            actionMeta.ParentActionControl.LineControlList.Add(dwbDesignerActionLine);
            actionMeta.ParentActionControl.LayoutRoot.Children.Add(dwbDesignerActionLine);
            WBActionBreakPointControl breakPointControl = new WBActionBreakPointControl(actionMeta.ParentActionControl, breakPointMeta);
            actionMeta.ParentActionControl.BreakPointControlList.Add(breakPointControl);
            actionMeta.ParentActionControl.LayoutRoot.Children.Add(breakPointControl);
        }

        private static void _dodajAkcje(WBStateControl first, WBStateControl second, int h1, int h2, String actionName, String actionDesc)
        {
            WBActionMeta actionMeta = new WBActionMeta();
            // A fresh GUID on each call keeps repeated calls with the same states and name
            // distinct. The meta refers to the states only by their GUIDs.
            actionMeta.GUID = Guid.NewGuid();
            actionMeta.FirstStateGuid = first.wbStateMeta.GUID;
            actionMeta.SecondStateGuid = second.wbStateMeta.GUID;
            actionMeta.ActionName = actionName;
            actionMeta.Description = actionDesc;
            WBObjectManager.wbActionMetaCollection.Add(actionMeta);

            WBActionControl action = new WBActionControl();
            action.GUID = actionMeta.GUID;
            action.wbActionMeta = actionMeta;
            action.FirstState = first;
            action.SecondState = second;

            // action.wbActionMeta is the same object already in the meta collection, so these IDs
            // show there too.
            action.wbActionMeta.FirstStateActionHandlerID = h1;
            action.wbActionMeta.SecondStateActionHandlerID = h2;

            WBObjectManager.wbActionControlCollection.Add(action);

            // The back-link is set before the control reaches the canvas; DodajLamanie uses it to
            // reach the control's lists and layout root.
            actionMeta.ParentActionControl = action;
            WBObjectManager.wbDesigner.cnvMain.Children.Add(action);
            action.SetValue(Canvas.ZIndexProperty, 120);
        }

        public static void DodajAktywnosci(WBActionControl actionControl)
        {
            WBActionMeta actionMeta = actionControl.wbActionMeta;

            // Each type is found by a name plus the same namespace string, passed to the two-key
            // indexer.
            WBActivityMeta newActivityMeta = new WBActivityMeta(WBObjectManager.wbActivityTypeCollection["IfElse", "clr-namespace:Sysabex.WorkBoxTest.Activities;Assembly=Sysabex.WorkBoxTest.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ae26d49d51572843"]);
            actionMeta.ActivityMetaCollection.Add(newActivityMeta);

            WBActivityMeta newActivityMeta1 = new WBActivityMeta(WBObjectManager.wbActivityTypeCollection["SendMail", "clr-namespace:Sysabex.WorkBoxTest.Activities;Assembly=Sysabex.WorkBoxTest.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ae26d49d51572843"]);
            actionMeta.ActivityMetaCollection.Add(newActivityMeta1);

            // IfElse becomes the entry point, and SendMail's GUID goes into IfElse's child slot 0,
            // which must already exist. So SendMail sits under IfElse, not after it, although both
            // are in the collection.
            actionMeta.ActivityMetaCollection.FirstActivity = newActivityMeta;
            newActivityMeta.ChildListGuids[0] = newActivityMeta1.GUID;
        }
    }
}
