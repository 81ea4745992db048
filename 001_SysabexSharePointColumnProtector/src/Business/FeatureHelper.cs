using System;
using Microsoft.SharePoint;

namespace Sysabex.SharePointColumnProtector.Business
{
	/// <summary>
	/// Tells whether the column protector's feature is activated on the context's web.
	/// </summary>
	public static class FeatureHelper
	{
		/// <summary>
		/// The id of the column protector's web-scoped feature.
		/// </summary>
		public static readonly Guid ScpFeatureId = new Guid("5c1d3c6e-2f4b-4b8e-9a51-0c7d9e6f1a01");

		public static bool ScpFeatureActivated(SPContext context)
		{
			return context.Web.Features[ScpFeatureId] != null;
		}
	}
}
