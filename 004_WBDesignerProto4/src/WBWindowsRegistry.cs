/*
 * Keeps a public list of window registry entries with add, remove, lookup by window and count, and
 * reports the highest cascade index among them.
 */
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public class WBWindowsRegistry
    {
        public List<WBWindowsRegistryEntry> WindowRegistry = new List<WBWindowsRegistryEntry>();

        public void Add(WBWindowsRegistryEntry entry)
        {
            WindowRegistry.Add(entry);
        }

        public void Remove(WBWindowsRegistryEntry entry)
        {
            WindowRegistry.Remove(entry);
        }

        /// <summary>
        /// Linear search by reference equality that returns the first matching entry, or null if
        /// none matches.
        /// </summary>
        public WBWindowsRegistryEntry Find(WBWindow window)
        {
            foreach (WBWindowsRegistryEntry entry in WindowRegistry)
            {
                if (entry.Window == window)
                {
                    return entry;
                }
            }
            return null;
        }

        public int Count()
        {
            return WindowRegistry.Count;
        }

        /// <summary>
        /// Starting at -1 makes an empty registry return -1; indices 0, 2, 1 give 2.
        /// </summary>
        public int GetMaxIndexInCascade()
        {
            int max = -1;
            foreach (WBWindowsRegistryEntry entry in WindowRegistry)
            {
                if (max < entry.IndexInCascade)
                {
                    max = entry.IndexInCascade;
                }
            }
            return max;
        }
    }
}
