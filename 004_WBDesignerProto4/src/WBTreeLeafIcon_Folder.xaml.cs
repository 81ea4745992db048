/*
 * A user control for a tree leaf whose code-behind only loads its XAML-defined visual tree when
 * the control is constructed. It holds no state, handles no events and makes none of the browser
 * or service calls its imported namespaces would allow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.ServiceModel;
using System.Windows.Controls.Primitives;



namespace WBDesignerProto4
{
    public partial class WBTreeLeafIcon_Folder : UserControl
    {

        #region CLASS DATA

        #region PUBLIC DATA

        #region CONTROL ATTRIBUTES


        #endregion


        #endregion





        #region INTERFACE -- PRIVATE

        #region PRIVATE DATA

        #region CONTROL ATTRIBUTES


        #endregion



        #endregion


        #region PRIVATE METHODS



        /// <summary>
        /// The constructor is public and parameterless, so a tree can create this leaf from markup
        /// or from code.
        /// </summary>
        public WBTreeLeafIcon_Folder()
        {
            // This must be the first step in the constructor, because elements declared in the
            // markup do not exist until it has run.
            InitializeComponent();


        }



        #endregion


        #region PROTECTED

        #region PROTECTED DATA

        #region CONTROL ATTRIBUTES
        #endregion
        #endregion

        #region PROTECTED METHODS


        #endregion

        #endregion

        #endregion
        #endregion


    }
}
