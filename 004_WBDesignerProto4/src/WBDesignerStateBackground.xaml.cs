/*
 * Colors a designer state's background, which is built from three stacked part controls (top,
 * middle, bottom) plus separate start and end elements. SetColor first reads the state type from
 * ParentStateControl. Start and end states skip the color schema and only change which elements
 * are visible. Every other state gets the chosen schema's colors written into the parts' gradient
 * stops, middle fill and borders. ParentStateControl must be assigned before SetColor is called,
 * because both methods dereference it without a check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public partial class WBDesignerStateBackground : UserControl
	{
		/// <summary>
		/// Owning state control, whose wbStateMeta.Type decides between the start/end layout and
		/// the colored three-part layout; it stays null until assigned from outside this class.
		/// </summary>
		public WBStateControl ParentStateControl;
		
		public WBDesignerStateBackground()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		/// <summary>
		/// Applies one color schema to the three background parts. In each case the top gradient's
		/// second stop, the middle's solid fill and the bottom gradient's first stop get the same
		/// color, so the parts meet without a visible step; for Blue all three are (0,106,179).
		/// </summary>
		public void SetColor(WBStateColorSchema stateColorSchema)
		{
			// Start and End states return before the switch, so the schema argument has no effect
			// for them.
			if(ParentStateControl.wbStateMeta.Type == WBStateType.Start || ParentStateControl.wbStateMeta.Type == WBStateType.End)
			{
				_setColorStartEnd();
				return;
			}

			// A schema without a case here leaves every color as it was.
			switch (stateColorSchema)
			{
				case WBStateColorSchema.Blue:
					
					// gs1 and gs2 are the top part's gradient stops; each case sets them first,
					// then the middle fill, the bottom stops and the borders, in the same order.
					this.designerStateBackgroundTop.gs1.Color = Color.FromArgb(255,10,59,118);
					this.designerStateBackgroundTop.gs2.Color = Color.FromArgb(255, 0, 106, 179);

					Color c1 = Color.FromArgb(255, 0, 106, 179);
					SolidColorBrush s1 = new SolidColorBrush();
					s1.Color = c1;
					this.designerStateBackgroundMiddle.fillPath.Fill = s1;

					// The bottom gradient has three stops, and in every case the third is the
					// lightest, e.g. Blue's (0,137,194) against (0,106,179).
					this.designerStateBackgroundDown.gs3.Color = Color.FromArgb(255, 0, 106, 179);
					this.designerStateBackgroundDown.gs4.Color = Color.FromArgb(255, 6, 95, 169);
					this.designerStateBackgroundDown.gs5.Color = Color.FromArgb(255, 0, 137,194);

					Color c2 = Color.FromArgb(255, 39, 144, 182);
					SolidColorBrush s2 = new SolidColorBrush();
					s2.Color = c2;
					// One brush instance is assigned to all three borders, so the parts share a
					// single outline color.
					this.designerStateBackgroundTop.border.Fill = s2;
					this.designerStateBackgroundMiddle.border.Fill = s2;
					this.designerStateBackgroundDown.border.Fill = s2;	

					break;

				case WBStateColorSchema.Gray:

					this.designerStateBackgroundTop.gs1.Color = Color.FromArgb(255, 68, 68, 68);
					this.designerStateBackgroundTop.gs2.Color = Color.FromArgb(255, 129, 129, 129);

					Color c3 = Color.FromArgb(255, 129, 129, 129);
					SolidColorBrush s3 = new SolidColorBrush();
					s3.Color = c3;
					this.designerStateBackgroundMiddle.fillPath.Fill = s3;

					this.designerStateBackgroundDown.gs3.Color = Color.FromArgb(255, 129, 129, 129);
					this.designerStateBackgroundDown.gs4.Color = Color.FromArgb(255, 123, 123, 123);
					this.designerStateBackgroundDown.gs5.Color = Color.FromArgb(255, 182, 182, 182);

					Color c4 = Color.FromArgb(255, 118, 118, 118);
					SolidColorBrush s4 = new SolidColorBrush();
					s4.Color = c4;
					this.designerStateBackgroundTop.border.Fill = s4;
					this.designerStateBackgroundMiddle.border.Fill = s4;
					this.designerStateBackgroundDown.border.Fill = s4;	

					break;

				case WBStateColorSchema.Gold:

					this.designerStateBackgroundTop.gs1.Color = Color.FromArgb(255, 84, 73, 56);
					this.designerStateBackgroundTop.gs2.Color = Color.FromArgb(255, 112, 101, 80);

					Color c5 = Color.FromArgb(255, 112, 101, 80);
					SolidColorBrush s5 = new SolidColorBrush();
					s5.Color = c5;
					this.designerStateBackgroundMiddle.fillPath.Fill = s5;

					this.designerStateBackgroundDown.gs3.Color = Color.FromArgb(255, 112, 101, 80);
					this.designerStateBackgroundDown.gs4.Color = Color.FromArgb(255, 101, 91, 73);
					this.designerStateBackgroundDown.gs5.Color = Color.FromArgb(255, 176, 155, 117);

					Color c6 = Color.FromArgb(255, 177, 140, 102);
					SolidColorBrush s6 = new SolidColorBrush();
					s6.Color = c6;
					this.designerStateBackgroundTop.border.Fill = s6;
					this.designerStateBackgroundMiddle.border.Fill = s6;
					this.designerStateBackgroundDown.border.Fill = s6;	

					break;

				case WBStateColorSchema.Lazure:

					this.designerStateBackgroundTop.gs1.Color = Color.FromArgb(255, 9, 76, 101);
					this.designerStateBackgroundTop.gs2.Color = Color.FromArgb(255, 0, 134, 165);

					Color c7 = Color.FromArgb(255, 0, 134, 165);
					SolidColorBrush s7 = new SolidColorBrush();
					s7.Color = c7;
					this.designerStateBackgroundMiddle.fillPath.Fill = s7;

					this.designerStateBackgroundDown.gs3.Color = Color.FromArgb(255, 0, 134, 165);
					this.designerStateBackgroundDown.gs4.Color = Color.FromArgb(255, 0, 123, 151);
					this.designerStateBackgroundDown.gs5.Color = Color.FromArgb(255, 52, 199, 207);

					Color c8 = Color.FromArgb(255, 74, 143, 173);
					SolidColorBrush s8 = new SolidColorBrush();
					s8.Color = c8;
					this.designerStateBackgroundTop.border.Fill = s8;
					this.designerStateBackgroundMiddle.border.Fill = s8;
					this.designerStateBackgroundDown.border.Fill = s8;	

					break;
				case WBStateColorSchema.Burgundy:

					this.designerStateBackgroundTop.gs1.Color = Color.FromArgb(255, 75, 43, 56);
					this.designerStateBackgroundTop.gs2.Color = Color.FromArgb(255, 131, 75, 103);

					Color c9 = Color.FromArgb(255, 131, 75, 103);
					SolidColorBrush s9 = new SolidColorBrush();
					s9.Color = c9;
					this.designerStateBackgroundMiddle.fillPath.Fill = s9;

					this.designerStateBackgroundDown.gs3.Color = Color.FromArgb(255, 131, 75, 103);
					this.designerStateBackgroundDown.gs4.Color = Color.FromArgb(255, 124, 71, 97);
					this.designerStateBackgroundDown.gs5.Color = Color.FromArgb(255, 186, 145, 164);

					Color c10 = Color.FromArgb(255, 190, 114, 155);
					SolidColorBrush s10 = new SolidColorBrush();
					s10.Color = c10;
					this.designerStateBackgroundTop.border.Fill = s10;
					this.designerStateBackgroundMiddle.border.Fill = s10;
					this.designerStateBackgroundDown.border.Fill = s10;	
						
					break;
				// Turkuse falls through to Default, so both schemas produce identical colors.
				case WBStateColorSchema.Turkuse:
				case WBStateColorSchema.Default:

					this.designerStateBackgroundTop.gs1.Color = Color.FromArgb(255, 48, 76, 82);
					this.designerStateBackgroundTop.gs2.Color = Color.FromArgb(255, 67, 106, 112);

					Color c11 = Color.FromArgb(255, 67, 106, 112);
					SolidColorBrush s11 = new SolidColorBrush();
					s11.Color = c11;
					this.designerStateBackgroundMiddle.fillPath.Fill = s11;

					this.designerStateBackgroundDown.gs3.Color = Color.FromArgb(255, 67, 106, 112);
					this.designerStateBackgroundDown.gs4.Color = Color.FromArgb(255, 61, 96, 101);
					this.designerStateBackgroundDown.gs5.Color = Color.FromArgb(255, 103, 169, 178);

					Color c12 = Color.FromArgb(255, 87, 130, 150);
					SolidColorBrush s12 = new SolidColorBrush();
					s12.Color = c12;
					this.designerStateBackgroundTop.border.Fill = s12;
					this.designerStateBackgroundMiddle.border.Fill = s12;
					this.designerStateBackgroundDown.border.Fill = s12;	


					break;

			}
		}

		/// <summary>
		/// Swaps the three-part background for a single start or end element. It only collapses the
		/// parts and shows one element; nothing in this class reverses either change.
		/// </summary>
		private void _setColorStartEnd()
		{
			this.designerStateBackgroundDown.Visibility = Visibility.Collapsed;
			this.designerStateBackgroundMiddle.Visibility = Visibility.Collapsed;
			this.designerStateBackgroundTop.Visibility = Visibility.Collapsed;

			// The two checks are independent, but since the type holds one value, at most one of
			// the start and end elements is made visible.
			if (ParentStateControl.wbStateMeta.Type == WBStateType.Start)
			{
				this.designerStateBackgroundStart.Visibility = Visibility.Visible;
			}

			if (ParentStateControl.wbStateMeta.Type == WBStateType.End)
			{
				this.designerStateBackgroundEnd.Visibility = Visibility.Visible;
			}
		}
	}
}
