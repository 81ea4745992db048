/*
 * Serves the page texts by key. Each property asks one shared ResourceManager for the entry of the
 * same name, in the culture held by Culture. The manager is built on first use and kept in a
 * static field, so every later lookup reuses it. Culture is static too, so setting it changes the
 * language of all later lookups in the process.
 */
namespace Sysabex.SharePointColumnProtector.Resources
{
	/// <summary>
	/// Strongly typed access to the texts in Sysabex_SharePointColumnProtector.resx, in the form
	/// ResGen writes.
	/// </summary>
	internal class Sysabex_SharePointColumnProtector
	{
		/// <summary>
		/// Null until the ResourceManager getter first runs; after that it holds the one manager
		/// that every property reads through.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		/// <summary>
		/// Null by default, which makes GetString use the current thread's UI culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// Created lazily, so no resources are loaded until a text is first needed. The
				// base name must match the embedded resource's name (namespace plus file name), or
				// lookups throw MissingManifestResourceException.
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new global::System.Resources.ResourceManager("Sysabex.SharePointColumnProtector.Resources.Sysabex_SharePointColumnProtector", typeof(Sysabex_SharePointColumnProtector).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// A value set here overrides the thread's UI culture for every text below until it is set
		/// back to null.
		/// </summary>
		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		/// Like every text property here, this returns null if the key is absent from the resources
		/// of the culture and all its fallbacks.
		/// </summary>
		internal static string AdminAspx_BtnResetSettings_Confirmation
		{
			get { return ResourceManager.GetString("AdminAspx_BtnResetSettings_Confirmation", resourceCulture); }
		}

		internal static string AdminAspx_BtnResetSettings_Text
		{
			get { return ResourceManager.GetString("AdminAspx_BtnResetSettings_Text", resourceCulture); }
		}

		internal static string AdminAspx_lbnTurnOffAllText
		{
			get { return ResourceManager.GetString("AdminAspx_lbnTurnOffAllText", resourceCulture); }
		}

		internal static string AdminAspx_lbnTurnOffAllToolTip
		{
			get { return ResourceManager.GetString("AdminAspx_lbnTurnOffAllToolTip", resourceCulture); }
		}

		internal static string AdminAspx_lbnTurnOnAllText
		{
			get { return ResourceManager.GetString("AdminAspx_lbnTurnOnAllText", resourceCulture); }
		}

		internal static string AdminAspx_lbnTurnOnAllToolTip
		{
			get { return ResourceManager.GetString("AdminAspx_lbnTurnOnAllToolTip", resourceCulture); }
		}

		internal static string AdminAspx_litPageDesc
		{
			get { return ResourceManager.GetString("AdminAspx_litPageDesc", resourceCulture); }
		}

		internal static string AdminAspx_litPageShortDesc
		{
			get { return ResourceManager.GetString("AdminAspx_litPageShortDesc", resourceCulture); }
		}

		internal static string AdminAspx_litPageTitle
		{
			get { return ResourceManager.GetString("AdminAspx_litPageTitle", resourceCulture); }
		}

		internal static string AdminAspx_sgvContentTypeList_NameHeader
		{
			get { return ResourceManager.GetString("AdminAspx_sgvContentTypeList_NameHeader", resourceCulture); }
		}

		internal static string AdminAspx_sgvContentTypeList_StatusHeader
		{
			get { return ResourceManager.GetString("AdminAspx_sgvContentTypeList_StatusHeader", resourceCulture); }
		}

		internal static string ContentType_AvailableOffActionText
		{
			get { return ResourceManager.GetString("ContentType_AvailableOffActionText", resourceCulture); }
		}

		internal static string ContentType_AvailableOffDesc
		{
			get { return ResourceManager.GetString("ContentType_AvailableOffDesc", resourceCulture); }
		}

		internal static string ContentType_AvailableOnActionText
		{
			get { return ResourceManager.GetString("ContentType_AvailableOnActionText", resourceCulture); }
		}

		internal static string ContentType_AvailableOnDesc
		{
			get { return ResourceManager.GetString("ContentType_AvailableOnDesc", resourceCulture); }
		}

		internal static string CreatedInfoField_Title
		{
			get { return ResourceManager.GetString("CreatedInfoField_Title", resourceCulture); }
		}

		/// <summary>
		/// Keys are matched by exact name, so renaming an entry in the resource file means changing
		/// its string here too.
		/// </summary>
		internal static string ViewSelector_NoPermissionsText
		{
			get { return ResourceManager.GetString("ViewSelector_NoPermissionsText", resourceCulture); }
		}
	}
}
