/*
 * Base user control that loads its XAML markup on construction and offers virtual grid hooks whose
 * defaults here return an empty list and null.
 */
namespace WBDesignerProto4
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public class WBActivityControlNumber : UserControl
    {
        public WBActivityDiagram ActivityDiagram;
        protected Control _controlIcon;
        private bool _contentLoaded;
        public WBActivityMeta ActivityMeta;

        public virtual List<Grid> GetChildGrids()
        {
            return new List<Grid>();
        }

        public WBActivityControlNumber()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Callers get null unless a subclass overrides this.
        /// </summary>
        public virtual Grid GetNextGrid()
        {
            return null;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Application.LoadComponent(this, new Uri("/WBDesignerProto4;component/Activity%20Diagram/Controls/WBActivityControlNumber.xaml", UriKind.Relative));
        }
    }
}
