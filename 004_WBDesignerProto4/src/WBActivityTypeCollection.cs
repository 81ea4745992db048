/*
 * Keeps activity types in a list and finds them by name and namespace together; adding goes
 * through that lookup, so a pair already present is not added again.
 */
using System;
using System.Collections.Generic;

namespace WBDesignerProto4
{
    /// <summary>
    /// Collection of activity types
    /// </summary>
    public class WBActivityTypeCollection : List<WBActivityType>
    {
        /// <summary>
        /// Returns the new type, or null when the name and namespace pair already exists; in that
        /// case the other arguments are ignored.
        /// </summary>
        public WBActivityType AddActivityType(string name, string namespaceName, string title, string description, List<WBActivityTypeParameter> parameterList)
        {
            if (this[name, namespaceName] == null)
            {
                WBActivityType aType = new WBActivityType(name, namespaceName, title, description, parameterList);
                this.Add(aType);
                return aType;
            }
            else
                return null;
        }

        public WBActivityType this[string name, string namespaceName]
        {
            get
            {
                // A linear, case-sensitive search in which the first match wins.
                foreach (WBActivityType aType in this)
                    if (aType.Name.Equals(name) && aType.NamespaceName.Equals(namespaceName))
                        return aType;

                return null;
            }
        }
    }
}
