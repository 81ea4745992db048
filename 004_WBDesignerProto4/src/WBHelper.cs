/*
 * Static helpers for the designer. They cover string-to-value conversion (GUIDs, enums, value
 * types), the index order of action handler positions, and sizes and positions relative to the
 * designer canvas. They also resolve relative URIs and apply reversible escaping to carriage
 * returns and lookup values. Lookup references embedded as bracketed €L markers are parsed out of
 * text and resolved against WBWorkflowManager.LookupMetaCollection. The only shared state is the
 * current rich text editor, which ChangeRichTextEditSelection stores in CurrentRichTextEdit before
 * raising RichTextEditSelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;


namespace WBDesignerProto4
{
	public static class WBHelper
	{
		#region EventHandlery

		/// <summary>
		/// Raised by ChangeRichTextEditSelection with a null sender; handlers get the new editor
		/// through the event arguments.
		/// </summary>
		public static event EventHandler<WBRichTextEditSelectedEventArgs> RichTextEditSelectionChanged;

		#endregion

		#region Names in the designer document (the XAML classes and properties of WBActivity)

		/// <summary>
		/// These values spell the namespace, the WBActivity class and its properties, and the
		/// WBActivityChildGuid and WBActivityParameterCollection classes, so they must change
		/// together with those names.
		/// </summary>
		public const string cNamespaceName = "WBDesignerProto4";
		public const string cWBActivity = "WBActivity";
		public const string cGUIDPropertyName = "GUID";
		public const string cParentGUIDPropertyName = "ParentObjectGUID";
		public const string cTypeNamePropertyName = "TypeName";
		public const string cNextActivityGuid = "NextActivityGuid";
		public const string cWBActivityChildGUIDCollection = "WBActivityChildGuidCollection";
		public const string cWBActivityChildGUID = "WBActivityChildGuid";
		public const string cWBActivityParameterCollection = "WBActivityParameterCollection";
		public const string cWBActivityParameter = "WBActivityParameter";
		public const string cParameterNamePropertyName = "ParameterName";
		public const string cParameterValuePropertyName = "ParameterValue";
		public const string cParameterFilterGUIDPropertyName = "FilterGUID";
		public const string cFilter = "filter";

		#endregion

		/// <summary>
		/// Set only by ChangeRichTextEditSelection, which assigns it before raising the event so
		/// handlers already read the new editor.
		/// </summary>
		public static RichTextEdit CurrentRichTextEdit
		{
			get;
			private set;
		}

		/// <summary>
		/// Any string the Guid constructor rejects, including null, yields Guid.Empty instead of an
		/// exception.
		/// </summary>
		public static Guid CreateGuidFromString(string guidString)
		{
			try
			{
				return new Guid(guidString);
			}
			catch
			{
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Indices run clockwise from the top centre: 0 is TopCenter through 7 TopLeft, and 8 is
		/// Center. Any other value, such as -1 or 9, gives Unknown.
		/// </summary>
		public static WBActionHandlerPosition TranslateIndexToPosition(int index)
		{
			switch (index)
			{
				case 0:
					return WBActionHandlerPosition.TopCenter;
				case 1:
					return WBActionHandlerPosition.TopRight;
				case 2:
					return WBActionHandlerPosition.MiddleRight;
				case 3:
					return WBActionHandlerPosition.BottomRight;
				case 4:
					return WBActionHandlerPosition.BottomCenter;
				case 5:
					return WBActionHandlerPosition.BottomLeft;
				case 6:
					return WBActionHandlerPosition.MiddleLeft;
				case 7:
					return WBActionHandlerPosition.TopLeft;
				case 8:
					return WBActionHandlerPosition.Center;
				default:
					return WBActionHandlerPosition.Unknown;
			}
		}

		/// <summary>
		/// Inverse of TranslateIndexToPosition, except that Unknown and any unlisted value also map
		/// to 8; Unknown therefore comes back as Center after a round trip.
		/// </summary>
		public static int TranslatePositionToIndex(WBActionHandlerPosition position)
		{
			switch (position)
			{
				case WBActionHandlerPosition.TopCenter:
					return 0;
				case WBActionHandlerPosition.TopRight:
					return 1;
				case WBActionHandlerPosition.MiddleRight:
					return 2;
				case WBActionHandlerPosition.BottomRight:
					return 3;
				case WBActionHandlerPosition.BottomCenter:
					return 4;
				case WBActionHandlerPosition.BottomLeft:
					return 5;
				case WBActionHandlerPosition.MiddleLeft:
					return 6;
				case WBActionHandlerPosition.TopLeft:
					return 7;
				case WBActionHandlerPosition.Center:
					return 8;
				case WBActionHandlerPosition.Unknown:
					return 8;
				default:
					return 8;
			}
		}


		/// <summary>
		/// Enum.Parse is called to match names without regard to case, so "center" and "Center"
		/// give the same WBActionHandlerPosition member.
		/// </summary>
		public static object TypeFromString(string typeInString, bool ignoreCase, Type enumType)
		{
			object typeFromString = null;

			try
			{
				typeFromString = Enum.Parse(enumType, typeInString, true);
			}
			catch
			{
				typeFromString = Enum.GetUnderlyingType(enumType);
			}

			return typeFromString;
		}

		/// <summary>
		/// Maps each item node type to the type of the collection node that holds it; every other
		/// type, collections included, returns SharePoint.
		/// </summary>
		public static WBTreeNodeType GetParentType(WBTreeNodeType nodeType)
		{
			switch (nodeType)
			{
				case WBTreeNodeType.ListContentType:
					return WBTreeNodeType.ListContentTypeCollection;
				case WBTreeNodeType.ListColumn:
					return WBTreeNodeType.ListColumnCollection;
				case WBTreeNodeType.ListItem:
					return WBTreeNodeType.ListItemCollection;
				case WBTreeNodeType.ListParameter:
					return WBTreeNodeType.ListParameterCollection;
				case WBTreeNodeType.Site:
					return WBTreeNodeType.SiteCollection;
				case WBTreeNodeType.Web:
					return WBTreeNodeType.WebCollection;
				case WBTreeNodeType.List:
					return WBTreeNodeType.ListCollection;
				case WBTreeNodeType.WorkflowParameter:
					return WBTreeNodeType.WorkflowParameters;
				default:
					return WBTreeNodeType.SharePoint;
			}
		}

		/// <summary>
		/// Unlisted values fall back to object, the same as Object.
		/// </summary>
		public static Type WBValueTypeToSystemType(WBValueType valueType)
		{
			switch (valueType)
			{
				case WBValueType.Bool:
					return typeof(bool);
				case WBValueType.DateTime:
					return typeof(DateTime);
				case WBValueType.Double:
					return typeof(double);
				case WBValueType.Guid:
					return typeof(Guid);
				case WBValueType.Int:
					return typeof(int);
				case WBValueType.String:
					return typeof(string);
				case WBValueType.Object:
					return typeof(object);
				default:
					return typeof(object);
			}
		}

		/// <summary>
		/// The first parse that succeeds decides, in the order double, int, DateTime, Guid, bool,
		/// then string. Because double is tried first, "42" is reported as double. The double and
		/// DateTime parses follow the current culture. Text that nothing parses, such as "abc" or
		/// null, gives string.
		/// </summary>
		public static Type GetTypeOfValueString(string value)
		{
			try
			{
				double.Parse(value);
				return typeof(double);
			}
			catch
			{
			}
			try
			{
				int.Parse(value);
				return typeof(int);
			}
			catch
			{
			}
			try
			{
				DateTime.Parse(value);
				return typeof(DateTime);
			}
			catch
			{
			}
			try
			{
				Guid guid = new Guid(value);
				if (guid != Guid.Empty)
				{
					return typeof(Guid);
				}
			}
			catch
			{
			}
			try
			{
				bool.Parse(value);
				return typeof(bool);
			}
			catch
			{
			}
			return typeof(string);
		}

		/// <summary>
		/// Null, empty and whitespace-only values pass, as do Guid, object, string and any unlisted
		/// type. Any other value must parse as the type: "12" passes for Int32, while "1.5" fails.
		/// </summary>
		public static bool ValidateControlValueAgainstType(object value, Type type)
		{
			if (value != null && value.ToString().Trim() != "" && value.ToString() != System.String.Empty)
			{
				string typeName = type.FullName;
				try
				{
					switch (typeName)
					{
						case "System.Double":
							double.Parse(value.ToString());
							break;
						case "System.Int32":
							int.Parse(value.ToString());
							break;
						case "System.Boolean":
							bool.Parse(value.ToString());
							break;
						case "System.DateTime":
							DateTime.Parse(value.ToString());
							break;
						case "System.Guid":
						case "System.Object":
						case "System.String":
							break;
					}
				}
				catch
				{
					return false;
				}
				return true;
			}
			return true;
		}

		/// <summary>
		/// Adds a fixed 58 to the content row height; 200 gives 258.0.
		/// </summary>
		public static double ComputeWindowHeight(int desiredContentRowHeight)
		{
			return (double)desiredContentRowHeight + 58.0d;
		}

		/// <summary>
		/// Adds a fixed 16 to the content column width; 300 gives 316.0.
		/// </summary>
		public static double ComputeWindowWidth(int desiredContentColumnWidth)
		{
			return desiredContentColumnWidth + 16.0d;
		}

		/// <summary>
		/// Returns the top-left corner that centres a control of this size on cnvMain; note that
		/// height comes first. Example: a 1000 by 600 canvas with a control 100 high and 200 wide
		/// gives (400, 250).
		/// </summary>
		public static Point CalculateControlCentralPosition(double height, double width)
		{
			return new Point
			{
				X = WBObjectManager.wbDesigner.cnvMain.Width / 2.0d - width / 2.0,
				Y = WBObjectManager.wbDesigner.cnvMain.Height / 2.0d - height / 2.0
			};
		}

		public static Uri ApplyRelativeUriToAbsoluteUri(Uri baseUri, string relativeUri)
		{
			string result = "";
			char[] baseCharArray = baseUri.ToString().ToCharArray();
			char[] relativeCharArray = relativeUri.ToCharArray();
			int levelCharSlashCount = 0;
			for (int i = 0; i < relativeCharArray.Length; i++)
			{
				if (relativeCharArray[i] == '/')
				{
					levelCharSlashCount++;
				}
			}
			string relativeUriInCross = "/" + relativeUri.Replace("../", "");
			string baseRoot = baseUri.GetLeftPart(UriPartial.Authority);
			for (int i = baseCharArray.Length; i >= baseRoot.Length; i--)
			{
				if (i < baseCharArray.Length && baseCharArray[i] == '/')
				{
					levelCharSlashCount--;
				}
				if (levelCharSlashCount == 0)
				{
					result = baseUri.ToString().Substring(0, i) + relativeUriInCross;
					break;
				}
			}
			if (result == "")
			{
				result = baseRoot + relativeUriInCross;
			}
			return new Uri(result);
		}

		/// <summary>
		/// The input is lower-cased first, so "Int" and "INT" both give Int. Unknown names give
		/// String, and null throws on ToLower.
		/// </summary>
		public static WBValueType GetValueTypeFromString(string valueType)
		{
			valueType = valueType.ToLower();
			switch (valueType)
			{
				case "bool":
					return WBValueType.Bool;
				case "datetime":
					return WBValueType.DateTime;
				case "double":
					return WBValueType.Double;
				case "guid":
					return WBValueType.Guid;
				case "int":
					return WBValueType.Int;
				case "string":
					return WBValueType.String;
				case "object":
					return WBValueType.Object;
				default:
					return WBValueType.String;
			}
		}

		/// <summary>
		/// Turns each &amp;#xD; back into a carriage return, and null into an empty string;
		/// EncodeNewLineChar is the inverse.
		/// </summary>
		public static string DecodeNewLineChar(string value)
		{
			if (value != null)
			{
				return value.Replace("&#xD;", "\r");
			}
			return "";
		}

		public static string EncodeNewLineChar(string value)
		{
			if (value != null)
			{
				return value.Replace("\r", "&#xD;");
			}
			return "";
		}

		/// <summary>
		/// Only the first marker is used. Null is returned when there is no marker, when its GUID
		/// is empty, or when the lookup collection has no entry for it. The input must not be null,
		/// because Regex.Matches rejects null.
		/// </summary>
		public static WBLookupMeta GetLookupMetaFromLookupString(string stringWithLookup)
		{
			WBLookupMeta lookupMeta = null;
			// The colon and the closing brace are optional in the pattern; both are stripped with
			// the prefix and bracket before new Guid is called.
			string regex = @"\[€L:?([0-9a-fA-F]){8}(-([0-9a-fA-F]){4}){3}-([0-9a-fA-F]){12}}?\]";
			System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(stringWithLookup, regex);
			if (matches.Count > 0)
			{
				System.Text.RegularExpressions.Match match = matches[0];
				string matchValue = match.Value;
				// Removing the prefix with the colon before the prefix without it leaves the bare
				// 36-character GUID, which new Guid accepts.
				matchValue = matchValue.Replace("[€L:", "").Replace("[€L", "");
				matchValue = matchValue.Replace("]", "").Replace("}", "");
				Guid guidLookup = new Guid(matchValue);
				if (guidLookup != Guid.Empty)
				{
					WBLookupMeta tempLookupMeta = WBWorkflowManager.LookupMetaCollection.FindLookup(guidLookup);
					if (tempLookupMeta != null)
					{
						lookupMeta = tempLookupMeta;
					}
				}
			}
			return lookupMeta;
		}

		/// <summary>
		/// Resolves every marker in order, skipping empty GUIDs and any the lookup collection
		/// cannot find; with no markers, the result is an empty collection.
		/// </summary>
		public static WBLookupMetaCollection GetLookupMetaCollectionFromParameterValue(string parameterValue)
		{
			WBLookupMetaCollection lookupMetaCollection = new WBLookupMetaCollection();
			string regex = @"\[€L:?([0-9a-fA-F]){8}(-([0-9a-fA-F]){4}){3}-([0-9a-fA-F]){12}}?\]";
			System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(parameterValue, regex);
			if (matches.Count > 0)
			{
				foreach (System.Text.RegularExpressions.Match match in matches)
				{
					string matchValue = match.Value;
					matchValue = matchValue.Replace("[€L:", "").Replace("[€L", "");
					matchValue = matchValue.Replace("]", "").Replace("}", "");
					Guid guidLookup = new Guid(matchValue);
					if (guidLookup != Guid.Empty)
					{
						WBLookupMeta tempLookupMeta = WBWorkflowManager.LookupMetaCollection.FindLookup(guidLookup);
						if (tempLookupMeta != null)
						{
							lookupMetaCollection.Add(tempLookupMeta);
						}
					}
				}
			}
			return lookupMetaCollection;
		}

		/// <summary>
		/// The listed comparison operators map to their own types; anything else, including "=",
		/// "==" and null, means Equals.
		/// </summary>
		public static WBLookupConditionType GetLookupConditionTypeByAttribute(string attributeValue)
		{
			switch (attributeValue)
			{
				case "<":
					return WBLookupConditionType.LesserThan;
				case ">":
					return WBLookupConditionType.GreaterThan;
				case "<=":
					return WBLookupConditionType.LesserOrEquals;
				case ">=":
					return WBLookupConditionType.GreaterOrEquals;
				case "!=":
					return WBLookupConditionType.NotEquals;
			}
			return WBLookupConditionType.Equals;
		}

		/// <summary>
		/// Replaces commas, slashes, apostrophes and equals signs with named tokens, which
		/// DecodeLookupStringValue reverses; null becomes an empty string in both directions.
		/// Example: a=b becomes a&amp;rownosc;b.
		/// </summary>
		public static string EncodeLookupStringValue(string value)
		{
			if (value != null)
			{
				value = value.Replace(",", "&przecinek;");
				value = value.Replace("/", "&slasz;");
				value = value.Replace("'", "&apostroff;");
				value = value.Replace("=", "&rownosc;");
				return value;
			}
			return "";
		}

		public static string DecodeLookupStringValue(string value)
		{
			if (value != null)
			{
				value = value.Replace("&przecinek;", ",");
				value = value.Replace("&slasz;", "/");
				value = value.Replace("&apostroff;", "'");
				value = value.Replace("&rownosc;", "=");
				return value;
			}
			return "";
		}

		/// <summary>
		/// Stores the editor before raising RichTextEditSelectionChanged, so handlers that read
		/// CurrentRichTextEdit see the new one; with no subscribers, only the store happens.
		/// </summary>
		public static void ChangeRichTextEditSelection(RichTextEdit currentRichTextEdit)
		{
			WBHelper.CurrentRichTextEdit = currentRichTextEdit;
			if (RichTextEditSelectionChanged != null)
			{
				RichTextEditSelectionChanged(null, new WBRichTextEditSelectedEventArgs(currentRichTextEdit));
			}
		}

		#region Translatory IFNORMALEC

		/// <summary>
		/// Chooses first by the runtime type's full name, then by member. Unlisted types or
		/// members, and any exception such as one from a null argument, give an empty string.
		/// </summary>
		public static string GetDisplayNameFromEnumType(object enumEntity)
		{
			try
			{
				string enumEntityType = enumEntity.GetType().FullName;
				switch (enumEntityType)
				{
					case "WBDesignerProto4.WBLookupConditionLogicalOperator":
						WBLookupConditionLogicalOperator wbLookupConditionLogicalOperator = (WBLookupConditionLogicalOperator)enumEntity;
						switch (wbLookupConditionLogicalOperator)
						{
							case WBLookupConditionLogicalOperator.And:
								return WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.And;
							case WBLookupConditionLogicalOperator.Or:
								return WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.Or;
						}
						break;
					case "WBDesignerProto4.WBListFieldActionType":
						WBListFieldActionType wbListFieldActionType = (WBListFieldActionType)enumEntity;
						switch (wbListFieldActionType)
						{
							case WBListFieldActionType.Display:
								return WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBListFieldActionType.Display;
							case WBListFieldActionType.Edit:
								return WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBListFieldActionType.Edit;
						}
						break;
					case "WBDesignerProto4.WBWorkflowValidationResultType":
						WBWorkflowValidationResultType wbWorkflowValidationResultType = (WBWorkflowValidationResultType)enumEntity;
						switch (wbWorkflowValidationResultType)
						{
							case WBWorkflowValidationResultType.Error:
								return WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBWorkflowValidationResultType.Error;
							case WBWorkflowValidationResultType.Message:
								return WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBWorkflowValidationResultType.Message;
							case WBWorkflowValidationResultType.Warning:
								return WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBWorkflowValidationResultType.Warning;
						}
						break;
				}
			}
			catch { }
			return System.String.Empty;
		}

		#endregion
	}
}
