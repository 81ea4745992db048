/*
 * A user control whose code only builds its visual tree from the paired XAML markup at
 * construction. It holds no state and calls nothing else, so all of its appearance comes from that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace WBDesignerProto4
{
    public partial class WBDesignerActionIconEdit : UserControl
    {

    #region CLASS DATA

    # region PUBLIC

        #region  CONTROL DATA

        #endregion 

    #endregion 

    #region INTERFACE -- PRIVATE    

    #region PRIVATE DATA

    # region CONTROL DATA

        #endregion
    #endregion

    # region PRIVATE METHODS


        /// <summary>
        /// Although it sits in the private methods region, the constructor is public and takes no
        /// arguments, so XAML can instantiate it.
        /// </summary>
        public WBDesignerActionIconEdit()
        {
            // This parses the paired markup and fills in the generated element fields.
            InitializeComponent();
        }       
    
    #endregion 

        #region REGION -- PROTECTED

        #region PROTECTED DATA - CONTROL ATTRIBUTES
        #endregion

        #region PROTECTED METHODS - DATA

        #endregion

        #endregion

#endregion
#endregion



   }

}
