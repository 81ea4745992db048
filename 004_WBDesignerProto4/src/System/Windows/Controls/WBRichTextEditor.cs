namespace System.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Text;
    using System.IO;

    #region Enums

    /// <summary>
    /// Specifies what the alignment of a paragraph is
    /// </summary>
    public enum TextAlign : byte
    { 
        /// <summary>
        /// These are plain values, not flags. Block is zero, so default(TextAlign) is Block, not
        /// Left.
        /// </summary>
        Left    = 0x02,     // 0000 0010
        Center  = 0x01,     // 0000 0001
        Block   = 0x00      // 0000 0000
    }

    /// <summary>
    /// Provides three mutually exclusive values indicating the current context.
    /// </summary>
    public enum TextOrientation
    {
        /// <summary>
        /// No member is zero, so default(TextOrientation) matches no named value. VerticalMask
        /// covers the low four bits holding these values.
        /// </summary>
        VerticalTop     = 0x01,     // 0000 0001
        VerticalCenter  = 0x02,     // 0000 0010
        VerticalBottom  = 0x03,     // 0000 0011
        VerticalMask    = 0x0F,     // 0000 1111   
    } 

    /// <summary>
    /// Defines an enumeration used to specify ranges of formatting attributes.
    /// </summary>
    [FlagsAttribute]
    public enum TextAttributes : byte
    {
        /// <summary>
        /// Flags can be combined with |. Sup and Sub are separate bits, so both can be set at once.
        /// Mask is all four bits, 0x0F.
        /// </summary>
        None            = 0x00,     // 0000 0000
        Sup             = 0x01,     // 0000 0001
        Sub             = 0x02,     // 0000 0010
        StrikeThrough   = 0x04,     // 0000 0100
        Underlined      = 0x08,     // 0000 1000
        Mask            = 0x0F      // 0000 1111
    }

    public enum CursorPosition
    { 
        Start,
        End
    }

    /// <summary>
    /// Represents special control codes in using in Plain Text Encoding.
    /// </summary>
    /// <remarks>
    /// These ControlCodes must match the corresponding in RTF1Processor!
    /// </remarks>
    public enum ControlCode : byte
    {
        /// <summary>
        /// These byte values appear in the encoded text, so changing one makes existing encoded
        /// text read differently.
        /// </summary>
        None            = 0x00,
        Enter           = 0x01,
        Indent          = 0x02,
        Unindent        = 0x03,
        Item            = 0x04,
        Terminator      = 0x05
    }

    #endregion

    #region Delegates

    public delegate void NotificationHandler( object sender );

    #endregion

    #region Interfaces

    public interface IRichTextObject
    {
        short GetTypeID();

        bool IsFocusable { get; }

        /// <summary>
        /// Deserialize must read fields in the same order and types that Serialize wrote them.
        /// </summary>
        void Serialize( FrameworkElement InElement, BinaryWriter InTarget );
        FrameworkElement Deserialize( bool InIgnoreWarnings, BinaryReader InSource );

        /// <summary>
        /// Create a new instance of the UserInterface-Component which represents the IRichTextObject.
        /// </summary>
        /// <returns>Instance of FrameworkElement</returns>
        FrameworkElement CreateInstance();
    }

    #endregion
}
