/*
 * Keeps the column-protection enabled flag as a string in a web's property bag under a fixed key.
 * Reading a missing key first writes "false" and returns it, and SetDefaultValues relies on that
 * to seed the key. Writes temporarily turn on AllowUnsafeUpdates, save the bag with
 * Properties.Update, and then restore the previous setting.
 */
using Microsoft.SharePoint;
namespace Sysabex.SharePointColumnProtector.Business
{
    public static class PropertyBagHelper
    {
        const string SCPEnabled = "SCPEnabledKey";
        const string DefaultValue = "false";

        public static void SetSCPEnabled(SPWeb web, bool value)
        {
            SetValue(web, SCPEnabled, value.ToString());
        }

        /// <summary>
        /// The key is written only when it is absent, and an existing value is left untouched.
        /// </summary>
        public static void SetDefaultValues(SPWeb web)
        {
            if (web.Properties[SCPEnabled] == null)
                GetSCPEnabled(web);
        }

        private static void SetValue(SPWeb web, string key, string value)
        {
            // The current setting is remembered so that the restore below returns the web to its
            // prior state rather than to false.
            bool safe = web.AllowUnsafeUpdates;
            web.AllowUnsafeUpdates = true;

            if (web.Properties.ContainsKey(key))
                web.Properties[key] = value;
            else
                web.Properties.Add(key, value);

            web.Properties.Update();
            web.AllowUnsafeUpdates = safe;
        }

        private static string GetValue(SPWeb web, string key, string defaultValue)
        {
            if (web.Properties[key] == null)
            {
                // A missing key is persisted with the default, so later reads find a stored value.
                SetValue(web, key, defaultValue);
                return defaultValue;
            }
            return web.Properties[key];
        }

        public static bool GetSCPEnabled(SPWeb web)
        {
            string value = GetValue(web, SCPEnabled, DefaultValue);
            // bool.ToString writes "True" or "False", and bool.Parse accepts either regardless of
            // case. Any other stored text throws FormatException.
            return bool.Parse(value);
        }
    }
}
