/*
 * Shows a lookup as a link labelled with its display name. A click opens an edit window for the
 * lookup's meta object in the root Page's WindowsPlane, but only while the meta's IsEdited flag is
 * false. The control and its WBLookupMeta point at each other: the constructor stores the meta and
 * registers itself as the meta's LookupControl. The window's button event is routed back to the
 * meta's UpdateControl, so refreshing the control is left to the meta.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

/*--------------------------------------------------------------------------*/

namespace WBDesignerProto4
{
    /*--------------------------------------------------------------------------*/

    public partial class WBLookupControl : UserControl
    {
        /*--------------------------------------------------------------------------*/

        WBLookupMeta _lookupMeta;
        public WBLookupMeta LookupMeta
        {
            get { return _lookupMeta; }
        }

        WBActivityEntitySelectorMetaDescription _entityMeta;

        /*--------------------------------------------------------------------------*/

        public WBLookupControl(WBLookupMeta lookupMeta)
        {
            InitializeComponent();

            _lookupMeta = lookupMeta;
            _entityMeta = lookupMeta.EntityMeta;

            // Replaces any control the meta held before, so the meta refers to the most recently
            // built control for it.
            _lookupMeta.LookupControl = this;

            LookupLink.Content = _lookupMeta.DisplayName;
            LookupLink.Click += new RoutedEventHandler(LookupLink_Click);
        }

        /*--------------------------------------------------------------------------*/

        void LookupLink_Click(object sender, RoutedEventArgs e)
        {
            // IsEdited is set to true right after this check and this class never sets it back, so
            // once a window is opened, further clicks do nothing unless other code clears the
            // flag.
            if (_lookupMeta.IsEdited == false)
            {
                WBWindowMetaDescription windowMetaDescription = new WBWindowMetaDescription();

                _lookupMeta.IsEdited = true;

                // Data types ManyLookups and OneLookup both open the lookup form. Any other type except
                // Filter leaves ContentType and Title at their defaults.
                if ((_lookupMeta.DataType == WBActivityParameterDataType.ManyLookups) || (_lookupMeta.DataType == WBActivityParameterDataType.OneLookup))
                {
                    windowMetaDescription.ContentType = WBWindowContentType.LookupForm;
                    windowMetaDescription.Title = WBInterfaceCultureVariables.WBICVSLookupEditForm.LookupWindowName;
                }
                else if (_lookupMeta.DataType == WBActivityParameterDataType.Filter)
                {
                    windowMetaDescription.ContentType = WBWindowContentType.FilterForm;
                    windowMetaDescription.Title = WBInterfaceCultureVariables.WBICVSLookupEditForm.FilterWindowName;
                }

                // Passes the meta to the window so the opened form has the object it edits.
                windowMetaDescription.DependencyObject = _lookupMeta;
                windowMetaDescription.Height = -1;
                windowMetaDescription.Width = -1;
                windowMetaDescription.PositionX = 0;
                windowMetaDescription.PositionY = 0;

                WBWindow window = new WBWindow(windowMetaDescription, true, null);
                window.ClickedButton += new EventHandler<WBWindowButtonClickedEventArgs>(window_ClickedButton);
                (((Page)App.Current.RootVisual).WindowsPlane.Children).Add(window);
            }
        }

        /*--------------------------------------------------------------------------*/

        void window_ClickedButton(object sender, WBWindowButtonClickedEventArgs e)
        {
            // The event arguments are not read, so every button of the window leads to the same
            // refresh through the meta.
            _lookupMeta.UpdateControl();
        }

        /*--------------------------------------------------------------------------*/
    }

    /*--------------------------------------------------------------------------*/
}
