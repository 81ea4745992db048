using System;

namespace Sysabex.WorkBox.Common
{
    public enum WBLogSource
    {
        WBPudelek
    }

    public enum WBLogLevel
    {
        Notice
    }

    /// <summary>
    /// Names the mail address that receives the log entries of the marked class, with their source and level.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class WBMailLoggerAttribute : Attribute
    {
        public string Mail { get; private set; }
        public WBLogSource Source { get; private set; }
        public WBLogLevel Level { get; private set; }

        public WBMailLoggerAttribute(string mail, WBLogSource source, WBLogLevel level)
        {
            Mail = mail;
            Source = source;
            Level = level;
        }
    }
}
