/*
 * Prepares an activity meta from its type. It resets the meta's child and parameter containers and
 * gives the meta a new GUID if it has none. It then copies the type's parameters and lays out
 * child slots according to the type's ChildNumber.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;



namespace WBDesignerProto4
{
	public class WBActivityTypeGenerator
	{
		public static void SetActivityParameters(WBActivityType activityType, WBActivityMeta activityMeta)
		{
			// Earlier children and parameters are discarded even when activityType is null.
			activityMeta.ChildListGuids = new List<Guid>();
			activityMeta.Parameters = new Dictionary<string, string>();
			if (activityMeta.GUID == Guid.Empty)
			{
				activityMeta.GUID = Guid.NewGuid();
			}

			if (activityType != null)
			{
				foreach (WBActivityTypeParameter activityTypeParameter in activityType.ParameterList)
				{
					// Names and values are decoded first; two parameters whose decoded names match
					// make Dictionary.Add throw.
					activityMeta.Parameters.Add(WBHelper.DecodeNewLineChar(activityTypeParameter.Name), WBHelper.DecodeNewLineChar(activityTypeParameter.Value));
				}
				// None clears the next link; Two adds two empty child slots and also clears the
				// next link. Any other count leaves the child list empty and NextActivityGuid
				// untouched.
				switch (activityType.ChildNumber)
				{
					case WBActivityChildNumbers.None:
						activityMeta.NextActivityGuid = Guid.Empty;
						break;
					case WBActivityChildNumbers.Two:
						activityMeta.ChildListGuids.Add(Guid.Empty);
						activityMeta.ChildListGuids.Add(Guid.Empty);
						activityMeta.NextActivityGuid = Guid.Empty;
						break;
					default:
						break;
				}
			}
		}
	}
}
