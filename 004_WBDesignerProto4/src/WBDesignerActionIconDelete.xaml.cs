/*
 * A user control whose code adds no behaviour of its own: it only loads the visual tree declared
 * in its paired XAML markup when it is constructed, so everything it shows comes from that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace WBDesignerProto4
{
    public partial class WBDesignerActionIconDelete : UserControl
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
        /// The constructor is public and parameterless, so markup elsewhere can create this icon
        /// directly.
        /// </summary>
        public WBDesignerActionIconDelete()
        {
            // This loads the paired markup. Any code added later must run after this call, because
            // named elements are still null until it returns.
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
