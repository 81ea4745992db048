/*
 * Stores text formatting restrictions: each entry holds an Including or Excluding kind plus lists
 * of colour ranges, size ranges, font stretches, weights, styles and families, and a restriction
 * holds a list of entries. Single sizes and colours are stored as ranges whose Min and Max are
 * equal, so each kind shares one list. Entries are filled by the constructor, which sorts mixed
 * sequences by element type, or by later Add calls, which only append.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

// Typedefs
using TRestrictionType = System.Windows.Controls.RichTextRestrictionEntry.Type;
using TRestrictionWorkingSet = System.Collections.Generic.List<System.Windows.Controls.RichTextRestrictionEntry>;

namespace System.Windows.Controls
{
	public class RichTextRestrictionEntry
	{
		#region Public
		public enum Type
		{
			Including,
			Excluding
		}
		#endregion
		
		#region Private
		private Type							m_Type;
		
		private List<ColorRange>				m_Colors = new List<ColorRange>();
		private List<SizeRange>					m_Sizes = new List<SizeRange>();
		
		private List<FontStretch>				m_Stretches = new List<FontStretch>();
		private List<FontWeight>				m_Weights = new List<FontWeight>();
		private List<FontStyle> 				m_Styles = new List<FontStyle>();
		private List<FontFamily>				m_Families = new List<FontFamily>();
		#endregion
		
		#region Constructor
		/// <summary>
		/// Each value must be a sequence of one supported element type and is sent to the matching
		/// Add method. A null value, or any other sequence such as a string or an int array, throws
		/// InvalidCastException.
		/// </summary>
		public RichTextRestrictionEntry(Type InType, params Object[] InValues) : base()
        {
			m_Type = InType;
			
			for(int i = 0; i < InValues.Length; ++i)
			{
				Object o = InValues[i];
				
				// Tests run in this order and the first match wins. For example, new double[] {
				// 10, 12 } fails the weight, stretch, family and size-range tests and goes to
				// AddSize, giving ranges 10–10 and 12–12.
				if(o is IEnumerable<FontWeight>)
					AddWeight(o as IEnumerable<FontWeight>);
				else if(o is IEnumerable<FontStretch>)
					AddStretch(o as IEnumerable<FontStretch>);
				else if(o is IEnumerable<FontFamily>)
					AddFamily(o as IEnumerable<FontFamily>);
				else if(o is IEnumerable<SizeRange>)
					AddSizeRange(o as IEnumerable<SizeRange>);
				else if(o is IEnumerable<double>)
					AddSize(o as IEnumerable<double>);
				else if(o is IEnumerable<Color>)
					AddColor(o as IEnumerable<Color>);
				else if(o is IEnumerable<ColorRange>)
					AddColorRange(o as IEnumerable<ColorRange>);
				else if(o is IEnumerable<FontStyle>)
					AddStyle(o as IEnumerable<FontStyle>);
				else
					throw new InvalidCastException("At least one value is not an valid enumeration.");
			}
		}
		#endregion
		
		#region Adding Support
		public void AddWeight(IEnumerable<FontWeight> InWeight)
		{
			m_Weights.AddRange(InWeight);
		}
		
		/// <summary>
		/// Each params overload casts its array to a sequence so the call picks the sequence
		/// overload; without the cast the array would match this overload again and recurse
		/// forever.
		/// </summary>
		public void AddWeight(params FontWeight[] InWeight)
		{
			AddWeight(InWeight as IEnumerable<FontWeight>);
		}
		
		public void AddStyle(IEnumerable<FontStyle> InStyle)
		{
			m_Styles.AddRange(InStyle);
		}
		
		public void AddStyle(params FontStyle[] InStyle)
		{
			AddStyle(InStyle as IEnumerable<FontStyle>);
		}
		
		public void AddFamily(IEnumerable<FontFamily> InFamily)
		{
			m_Families.AddRange(InFamily);
		}
		
		public void AddFamily(params FontFamily[] InFamily)
		{
			AddFamily(InFamily as IEnumerable<FontFamily>);
		}
		
		/// <summary>
		/// Copies the input into a list so it is enumerated only once. Each value becomes its own
		/// one-value range, so 14 is stored as 14 to 14, and duplicates are kept.
		/// </summary>
		public void AddSize(IEnumerable<double> InSize)
		{
			List<double> Sizes = new List<double>(InSize);
			for(int i = 0; i < Sizes.Count; ++i)
				AddSizeRange(new SizeRange[] { new SizeRange(Sizes[i], Sizes[i]) });
		}
		
		public void AddSize(params double[] InSize)
		{
			AddSize(InSize as IEnumerable<double>);
		}
		
		/// <summary>
		/// Ranges are appended as given, with no check that Min is not above Max.
		/// </summary>
		public void AddSizeRange(IEnumerable<SizeRange> InRange)
		{
			m_Sizes.AddRange(InRange);
		}
		
		public void AddSizeRange(params SizeRange[] InRange)
		{
			AddSizeRange(InRange as IEnumerable<SizeRange>);
		}
		
		/// <summary>
		/// Works like AddSize: each colour c is added as the range c to c, one range per colour,
		/// keeping duplicates.
		/// </summary>
		public void AddColor(IEnumerable<Color> InColor)
		{
			List<Color> Colors = new List<Color>(InColor);
			for(int i = 0; i < Colors.Count; ++i)
				AddColorRange(new ColorRange[] { new ColorRange(Colors[i], Colors[i]) });
		}
		
		public void AddColor(params Color[] InColor)
		{
			AddColor(InColor as IEnumerable<Color>);
		}
		
		public void AddColorRange(IEnumerable<ColorRange> InColorRange)
		{
			m_Colors.AddRange(InColorRange);
		}
		
		public void AddColorRange(params ColorRange[] InColorRange)
		{
			AddColorRange(InColorRange as IEnumerable<ColorRange>);
		}
		
		public void AddStretch(IEnumerable<FontStretch> InStretch)
		{
			m_Stretches.AddRange(InStretch);
		}
		
		public void AddStretch(params FontStretch[] InStretch)
		{
			AddStretch(InStretch as IEnumerable<FontStretch>);
		}
		#endregion
	}
	
	public class RichTextRestriction
	{
		#region Private
		private List<RichTextRestrictionEntry>		m_Entries = new List<RichTextRestrictionEntry>();
		#endregion
		
		#region Constructor
		/// <summary>
		/// Flattens the sequences in turn into one list, keeping order and duplicates; a null
		/// sequence makes AddRange throw ArgumentNullException.
		/// </summary>
		public RichTextRestriction(params IEnumerable<RichTextRestrictionEntry>[] InEntries) : base()
        {
			for(int i = 0; i < InEntries.Length; ++i)
				m_Entries.AddRange(InEntries[i]);
		}
		
		public RichTextRestriction(params RichTextRestrictionEntry[] InEntries) : base()
        {
			m_Entries.AddRange(InEntries);
		}
		#endregion
		
		#region Adding Entries
		/// <summary>
		/// Appends after any entries already added by the constructors.
		/// </summary>
		public void AddEntry(IEnumerable<RichTextRestrictionEntry> InEntry)
		{
			m_Entries.AddRange(InEntry);
		}
		#endregion
	}
}
