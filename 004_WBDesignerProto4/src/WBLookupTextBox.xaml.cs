/*
 * A user control that edits a value mixing plain text with lookup references, each reference shown
 * as a control embedded in a rich text box. SetRichTextBoxValue loads stored text, turning each
 * bracketed GUID token whose lookup is known into such a control. The lookup button starts a new
 * lookup in a window, and that window's OK handler inserts its control. Both paths fill in the
 * lookup's entity description and data type from this control and its parameter edit form, so
 * ActivityParameterEditForm must be set first. The same paths then resolve "@" segments of the
 * root path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace WBDesignerProto4
{
    public partial class WBLookupTextBox : UserControl
    {
		/// <summary>
		/// Set to true once any lookup control is inserted and never reset, so IsLookup reports
		/// whether a lookup was ever added.
		/// </summary>
		private bool _isLookup = false;
		public bool IsLookup
		{
			get
			{
				return _isLookup;
			}
		}
		
		public WBActivityParameterEditForm ActivityParameterEditForm;

		public string Text
		{
			get
			{
				return GetText();
			}
		}

		public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
        public WBActivityEntitySelectorMetaDescription ActivityEntitySelectorMetaDescription  { get; set; } 
        public WBLookupTextBox()
        {
            InitializeComponent();
            // The property is copied only once, here; setting it after construction does not reach
            // the rich text box.
            RichTextBox.HorizontalScrollBarVisibility = this.HorizontalScrollBarVisibility;
            RichTextBox.AutoFocus = false;
			LookupButton.MouseLeftButtonDown += new MouseButtonEventHandler(LookupButton_MouseLeftButtonDown);
		}

	

		public void SetRichTextBoxValue(string baseValue)
		{
			baseValue = HttpUtility.HtmlDecode(baseValue);
			// Tokens look like "[€L:" + GUID + "]"; the colon and a closing "}" before "]" are
			// optional.
			MatchCollection mc = Regex.Matches(baseValue, @"\[€L:?([0-9a-fA-F]){8}(-([0-9a-fA-F]){4}){3}-([0-9a-fA-F]){12}}?\]");
			// With no tokens, the whole decoded string is inserted as plain text.
			if (mc.Count == 0)
			{
				baseValue = WBHelper.DecodeLookupStringValue(baseValue);
				RichTextBox.InsertString(baseValue);
				return;
			}
			string input = baseValue;
			List<object> texts = new List<object>();
			int cursor = 0;
			// The text is split into string pieces and lookup controls, kept in order and inserted
			// afterwards.
			foreach (Match m in mc)
			{
				texts.Add(input.Substring(cursor, m.Index - cursor));
				// If the GUID is empty or not found, cursor stays at the token, so the token's raw
				// text becomes part of the next string piece. For "ab[€L:g]cd" with a known g, the
				// pieces are "ab", a control and "cd".
				cursor = m.Index;
				string guidFromString = input.Substring(m.Index, m.Length);
				guidFromString = guidFromString.Replace("[€L:", "").Replace("[€L", "");
				guidFromString = guidFromString.Replace("]", "").Replace("}", "");
				Guid g = new Guid(guidFromString);
				if (g != Guid.Empty)
				{
					WBLookupMeta lm = WBWorkflowManager.LookupMetaCollection.FindLookup(g);
					if (lm != null)
					{
						_isLookup = true;
						lm.EntityMeta = ActivityEntitySelectorMetaDescription;
						lm.DataType = ActivityParameterEditForm.ActivityTypeParameter.DataType;
						SetRootPathToParameterValue(lm);
						lm.ActivityParameterEditForm = ActivityParameterEditForm;
						WBLookupControl control = new WBLookupControl(lm);
						texts.Add(control);
						// The cursor skips the token.
						cursor = cursor + m.Length;
					}
				}
			}
			if (cursor < input.Length)
			{
				texts.Add(input.Substring(cursor));
			}
			foreach (object obj in texts)
			{
				if (obj is string)
				{
					RichTextBox.InsertString(WBHelper.DecodeLookupStringValue((string)obj));
				}
				else if (obj is WBLookupControl)
				{
					RichTextBox.InsertObject(true, (WBLookupControl)obj);
				}
			}
		}

		private WBWindow GetLookupFormHostingWindow()
		{
			WBWindow hostWindow = null;
				try
				{
					// Assumes a fixed nesting: Grid, WBLookupConditionControl, StackPanel, Grid,
					// WBLookupForm. Any null or failed cast is swallowed and gives null.
					hostWindow = ((WBLookupForm)((Grid)((StackPanel)((WBLookupConditionControl)((Grid)this.Parent).Parent).Parent).Parent).Parent).HostWindow;
				}
				catch { }
			return hostWindow;
		}
		private void SetRootPathToParameterValue(WBLookupMeta lookupMeta)
		{
			// Runs only when the text box has an entity description, and marks the lookup Custom
			// even when its root path is null.
			if (ActivityEntitySelectorMetaDescription != null)
			{
				lookupMeta.Type = WBLookupType.Custom;
				string[] temp = null;
				if (lookupMeta.EntityMeta.RootPath != null)
				{
					temp = lookupMeta.EntityMeta.RootPath.Split('/');
				}
				if (temp != null && temp.Length > 0)
				{
					for (int i = 0; i < temp.Length; i++)
					{
						if (temp[i].StartsWith("@"))
						{
							// The name after "@" is resolved through the parent activity form; an
							// empty result leaves the "@" segment unchanged.
							string path = ActivityParameterEditForm.ParentActivityEditForm.GetPathFromParameterControl(temp[i].Remove(0, 1));
							if (path != "")
							{
								temp[i] = path;
							}
						}
					}
					// The path is rebuilt with a leading "/" and empty segments dropped, so
					// "a//@x" becomes "/a/<path of x>". It goes into the lookup's own copy of the
					// description, so the text box's keeps its "@" segments.
					lookupMeta.EntityMeta = lookupMeta.EntityMeta.Clone();
					lookupMeta.EntityMeta.RootPath = "";
					for (int i = 0; i < temp.Length; i++)
					{
						if (temp[i] != "")
						{
							lookupMeta.EntityMeta.RootPath = lookupMeta.EntityMeta.RootPath + "/" + temp[i];
						}
					}
				}
			}
		}

		/// <summary>
		/// Shared by the button handler, which creates the pending lookup, and the OK handler,
		/// which inserts it.
		/// </summary>
		private WBLookupMeta _lookupToInsert = null;
        

		private void LookupButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Marking the event handled stops the click from reaching parent elements.
			e.Handled = true;
			WBLookupMeta lookupMeta = new WBLookupMeta() { IsNewlyCreated = true};
            // Overwritten to Custom by SetRootPathToParameterValue when an entity description is
            // set.
            lookupMeta.Type = WBLookupType.WSS;
            lookupMeta.EntityMeta = ActivityEntitySelectorMetaDescription;
			lookupMeta.DataType = ActivityParameterEditForm.ActivityTypeParameter.DataType;

            _lookupToInsert = lookupMeta;
			_lookupToInsert.ActivityParameterEditForm = ActivityParameterEditForm;

			SetRootPathToParameterValue(_lookupToInsert);
			// Only lookup and filter data types open a window; for any other type the click
			// prepares the lookup but shows nothing.
			if (ActivityParameterEditForm.ActivityTypeParameter.DataType == WBActivityParameterDataType.ManyLookups
				|| ActivityParameterEditForm.ActivityTypeParameter.DataType == WBActivityParameterDataType.OneLookup)
			{
				WBWindowMetaDescription windowMeta = new WBWindowMetaDescription();
				windowMeta.ContentType = WBWindowContentType.LookupForm;
				windowMeta.Height = -1;
				windowMeta.Width = -1;
				windowMeta.PositionX = 0;
				windowMeta.PositionY = 0;
				windowMeta.Title = WBInterfaceCultureVariables.WBICVSLookupEditForm.LookupWindowName;
				windowMeta.DependencyObject = _lookupToInsert;
				WBWindow hostWindow = GetLookupFormHostingWindow();
				// A null host window, from a failed parent walk, is passed on as it is.
				WBWindow window = new WBWindow(windowMeta, true, hostWindow);
				window.ButtonOk.MouseLeftButtonDown += new MouseButtonEventHandler(ButtonOk_MouseLeftButtonDown);
				((WBWindowsPlane)((Page)Application.Current.RootVisual).WindowsPlane).Children.Add(window);
			}
			else if (ActivityParameterEditForm.ActivityTypeParameter.DataType == WBActivityParameterDataType.Filter)
			{
				lookupMeta.DisplayName = WBInterfaceCultureVariables.WBICVDefaultObjectNames.FilterName;
				WBWindowMetaDescription windowMeta = new WBWindowMetaDescription();
				windowMeta.ContentType = WBWindowContentType.FilterForm;
				windowMeta.Height = -1;
				windowMeta.Width = -1;
				windowMeta.PositionX = 0;
				windowMeta.PositionY = 0;
				windowMeta.Title = WBInterfaceCultureVariables.WBICVSLookupEditForm.LookupWindowName;
				windowMeta.DependencyObject = _lookupToInsert;
				WBWindow hostWindow = GetLookupFormHostingWindow();
				WBWindow window = new WBWindow(windowMeta, true, hostWindow);
				window.ButtonOk.MouseLeftButtonDown += new MouseButtonEventHandler(ButtonOk_MouseLeftButtonDown);
				((WBWindowsPlane)((Page)Application.Current.RootVisual).WindowsPlane).Children.Add(window);
			}
		}

		private void ButtonOk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// IsNewlyCreated is cleared on the first OK, so later OK clicks for the same lookup
			// insert no duplicate control.
			if (_lookupToInsert != null && _lookupToInsert.IsNewlyCreated)
			{
				_lookupToInsert.IsNewlyCreated = false;
				RichTextBox.InsertObject(true, new WBLookupControl(_lookupToInsert));
				_isLookup = true;
			}
		}

		private string GetText()
		{
			// Text is read back from the rich text box's content, lookups included, rather than
			// kept in a field.
			return RichTextBox.DP_GetContentAsString();
		}
	}
}
