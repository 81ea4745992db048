/*
 * Hold a lower and an upper bound, for a font size or a colour, stored as passed without comparing
 * them.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace System.Windows.Controls
{
	public struct SizeRange
	{
		internal double 		Min, Max;
		
		public SizeRange(double InMin, double InMax) 
		{
			Min = InMin;
			Max = InMax;
		}
	}
	
	public struct ColorRange
	{
		internal Color 			Min, Max;
		
		public ColorRange(Color InMin, Color InMax) 
		{
			Min = InMin;
			Max = InMax;
		}
	}
}
