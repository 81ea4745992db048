/*
 * Shared constants and a few static settings for the designer, grouped under developer, public,
 * metadata and designer headings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Windows.Markup;
using System.Xml.Schema;
using System.Reflection;
using System.Windows.Resources;

namespace WBDesignerProto4
{
    public abstract class WBGlobals
    {
          //DEVELOPER
        public const string NAMESPACE = "WBDesignerProto4";
        /// <summary>
        /// Because these are const, their values are compiled into code that uses them, so changing
        /// one needs a rebuild of that code.
        /// </summary>
        public const bool DEBUG_MODE = true;
        public const bool IS_POLISH = true;
        /// <summary>
        /// Static rather than const, so it can be changed at run time.
        /// </summary>
        public static string GraphicsRelativeUri = "../../Graphics";

          //PUBLIC
        public const string DESIGNER_VERSION = "1.0.0.10";
        public const double WBWINDOW_STATIC_ROWS_TOTAL_HEIGHT = 58;
        public const double WBWINDOW_STATIC_COLUMNS_TOTAL_WIDTH = 16;
        /// <summary>
        /// The start state's default X position is negative, while the end state's is positive.
        /// </summary>
        public const int START_STATE_DEFAULT_POSITION_X = -10;
        public const int START_STATE_DEFAULT_POSITION_Y = 1;
        public const int END_STATE_DEFAULT_POSITION_X = 15;
        public const int END_STATE_DEFAULT_POSITION_Y = 1;
        public const string DEFAULT_WORKFLOW_NAME = "Untitled";
        public const double WBWINDOW_MAX_HEIGHT = 550;
        /// <summary>
        /// A mutable static flag, unlike the const flags above.
        /// </summary>
        public static bool IsPreviewVersion = false;

          //METADATA
        public const string NAMESPACE_SYSABEX_ACTIVITIES = "clr-namespace:Sysabex.WorkBoxTest.Activities;Assembly=Sysabex.WorkBoxTest.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ae26d49d51572843";

          // DESIGNER  
        public const double RICHTEXTBOX_FONTSIZE = 10;
        /// <summary>
        /// Marker strings kept as constants. The shown helpers use the newline pair when converting
        /// action names and descriptions.
        /// </summary>
        public const string NEW_LINE_ENCODED_CHAR = "&#xD;";
        public const string SLASH_ENCODED_CHAR = "&slasz;";
        public const string APOSTROPHE_ENCODED_CHAR = "&apostroff;";
        public const string AND_OPERATOR_ENCODED_CHAR = "&and;";
        public const string OR_OPERATOR_ENCODED_CHAR = "&or;";
        /// <summary>
        /// This entry is the plain separator itself, not a marker, and it is paired with the comma
        /// marker below.
        /// </summary>
        public const string COMMA_SEPARATOR_CHAR = ",";
        public const string COMMA_ENCODED_CHAR = "&przecinek;";
        public const string EQUALS_OPERATOR_ENCOCED_CHAR = "&rownosc;";
    }
}
