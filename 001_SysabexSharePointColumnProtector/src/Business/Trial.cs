using System.Web.UI;

namespace Sysabex.SharePointColumnProtector.Business
{
	/// <summary>
	/// The trial check. There is no trial or licence data for this product, so the trial counts as
	/// expired: the bulk switches stay disabled and the form and view filtering does not run.
	/// </summary>
	public static class Trial
	{
		public static bool Expired()
		{
			return true;
		}

		public static bool Expired(Page page)
		{
			return Expired();
		}
	}
}
