/*
 * Holds action handler metadata and finds an item by numeric ID or by WBActionHandlerPosition,
 * which WBHelper.TranslatePositionToIndex turns into an ID before the same ID comparison. It also
 * builds a WBActionHandlerControlCollection with one control per item, and reports whether any
 * item has associated actions.
 */
using System;
using System.Collections.Generic;

namespace WBDesignerProto4
{
    /// <summary>
    /// Kolekcja obiektów WBActionHandlerMeta
    /// opisujących actionHandlery
    /// </summary>
    public class WBActionHandlerMetaCollection : List<WBActionHandlerMeta>
    {
        /// <summary>
        /// Zwraca element o wymaganym ID
        /// </summary>
        public WBActionHandlerMeta this[int id]
        {
            get
            {
                // Reads through base[i] because this[int] here means lookup by ID, so this[i]
                // would recurse, and callers writing collection[n] get the item whose ID is n, not
                // the n-th item.
                for (int i = 0; i < this.Count; i++)
                { //porównanie ID
                    if (base[i].ID.Equals(id))
                        return base[i];
                }
                // Null when no ID matches, an empty list included.
                return null;
            }
        }

        /// <summary>
        /// Zwraca element o wymaganym position
        /// </summary>
        public WBActionHandlerMeta this[WBActionHandlerPosition position]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                { //porównanie ID
                    if (base[i].ID.Equals(WBHelper.TranslatePositionToIndex(position)))
                        return base[i];
                }
                return null;
            }
        }

        /// <summary>
        /// Metoda tworząca kolekcję action handlerów na podstawie elementów kolekcji
        /// </summary>
        /// <returns></returns>
        public WBActionHandlerControlCollection NewActionHandlerControlCollection()
        {
            WBActionHandlerControlCollection actionHandlerCollection = new WBActionHandlerControlCollection();
            
            foreach (WBActionHandlerMeta wbActionHandlerMeta in this)
            {
                WBActionHandlerControl wbActionHandler = new WBActionHandlerControl(wbActionHandlerMeta);

                    actionHandlerCollection.Add(wbActionHandler);
            }

            return actionHandlerCollection;
        }

        public bool HasAssociatedActions()
        {
            bool result = false;
            // Stops at the first item with associated actions; an empty collection yields false.
            foreach (WBActionHandlerMeta wbActionHandlerMeta in this) {
                if (wbActionHandlerMeta.HasAssociatedActions()) {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
