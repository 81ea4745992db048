using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.SharePoint;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Web.Caching;
using System.Web;
using Microsoft.SharePoint.Utilities;
using Sysabex.SharePointColumnProtector.Resources;
using System.Resources;
using System.Security.Permissions;
namespace Sysabex.SharePointColumnProtector.Business
{
	public class ContentTypeManager
	{
		private const string ContentTypeConfigurationFilename = "ContentTypeCollection.xml";
		private readonly SPWeb Web;
		private readonly Guid ListID;
		private readonly SPList List;
		private readonly SPFolder Folder;
		private readonly string FileUrl;
		private ContentType contentType;
		private ContentTypeConfiguration contentTypeConfiguration;
		private ContentType[] contentTypes;
		private readonly bool fileExists;
		private Cache currentCache;
		private string contentTypeConfigurationCacheKey;
		private bool enabled;

		private string ContentTypeConfigurationCacheKey
		{
			get
			{
				if (contentTypeConfigurationCacheKey == null)
				{
					// The key is the list's id, so lists with the same title in different webs keep
					// their own cache entries.
					this.contentTypeConfigurationCacheKey = "ContentTypeConfigurationCacheKey" + this.List.ID;
				}
				return this.contentTypeConfigurationCacheKey;
			}
		}
		public ContentType[] ContentTypes
		{
			get
			{
				if (this.contentTypes == null)
				{
					// Names are not stored in the XML; they are filled in from the list on first
					// access and will throw if a content type was removed from the list without a
					// Synchronize.
					this.contentTypes = this.contentTypeConfiguration.ContentTypes;
					foreach (ContentType ct in this.contentTypes)
					{
						ct.Name = this.List.ContentTypes[new SPContentTypeId(ct.Id)].Name;
					}
				}
				return this.contentTypes;
			}
		}
		public ContentType ContentType
		{
			get { return this.contentType; }
			set { this.contentType = value; }
		}
		public bool ContentTypeAvailable
		{
			get
			{
				LoadConfiguration();
				return (this.ContentType != null && this.ContentType.Available);
			}
		}
		public bool Exists
		{
			get { return this.fileExists; }
		}
		public Cache CurrentCache
		{
			get
			{
				if (this.currentCache == null) { this.currentCache = HttpContext.Current.Cache; }
				return this.currentCache;
			}
		}
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; PropertyBagHelper.SetSCPEnabled(this.Web, this.enabled); }
		}

		public ContentTypeManager(SPWeb web)
		{
			this.Web = web;
			// The enabled flag comes from the web's property bag, so it is shared by all lists in
			// the web.
			enabled = PropertyBagHelper.GetSCPEnabled(this.Web);
		}
		public ContentTypeManager(SPWeb web, string listName)
			: this(web)
		{
			this.List = this.Web.Lists[listName];
			this.ListID = this.List.ID;
			this.Folder = GetFormsSubFolder(this.List);
			this.FileUrl = this.Folder.Url + "/" + ContentTypeConfigurationFilename;
		}
		public ContentTypeManager(SPWeb web, Guid listID)
			: this(web)
		{
			this.ListID = listID;
			this.List = this.Web.Lists[this.ListID];
			this.Folder = GetFormsSubFolder(this.List);
			this.FileUrl = this.Folder.Url + "/" + ContentTypeConfigurationFilename;
		}
		public ContentTypeManager(SPWeb web, Guid listID, string contentTypeId)
			: this(web, listID)
		{
			SPFile file = this.Web.GetFile(FileUrl);
			this.fileExists = file.Exists;
			// The configuration is loaded only if the file already exists and the feature is on;
			// otherwise ContentType stays null.
			if (Exists && Enabled)
			{
				LoadConfiguration();
				this.ContentType = GetContentTypeById(contentTypeId);
			}
		}

		/// <summary>
		/// Joins member login names with commas and no spaces, e.g. two members give "a,b"; null
		/// permission or members give an empty string.
		/// </summary>
		private static string GetRoleAssignmentsAsString(Permission permission)
		{
			if (permission == null || permission.Members == null)
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder();
			RoleAssignment[] ra = permission.Members;
			int count = ra.Length;
			for (int i = 0; i < count; i++)
			{
				RoleAssignment roleAssignment = ra[i];
				sb.Append(roleAssignment.LoginName);
				if (count - 1 > i)
				{
					sb.Append(",");
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Write back the modified configuration object
		/// </summary>
		/// <param name="contentTypeConfiguration">Configuration to store</param>
		private void Update(ContentTypeConfiguration contentTypeConfiguration, SPWeb web)
		{
			MemoryStream stream = new MemoryStream();
			WriteStreamToContentType(stream, contentTypeConfiguration);

			// Unsafe updates are enabled only around the file write and reset right after; if Add
			// or Update throws, the flag stays set on this web.
			web.AllowUnsafeUpdates = true;
			SPFolder folder = web.GetFolder(this.Folder.UniqueId);
			// The stream is passed from its start (serialization left it at the end); true overwrites an
			// existing configuration file of the same name.
			stream.Position = 0;
			folder.Files.Add(ContentTypeConfigurationFilename, (Stream)stream, true);
			folder.Update();
			web.AllowUnsafeUpdates = false;
			//reset the cache
			CurrentCache.Insert(ContentTypeConfigurationCacheKey, contentTypeConfiguration);
		}
		private ContentType GetContentTypeById(string id)
		{
			foreach (ContentType contentType in this.contentTypeConfiguration.ContentTypes)
			{
				if (contentType.Id == id)
				{
					return contentType;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the field's zero-based position in the content type's field links; if not found
		/// it returns the count of links, which sorts it last.
		/// </summary>
		public static int GetFieldOrder(SPContentType spContentType, Guid fieldId)
		{
			SPFieldLinkCollection fields = spContentType.FieldLinks;
			int result = 0;
			foreach (SPFieldLink spField in fields)
			{
				if (spField.Id == fieldId)
				{
					return result;
				}
				result++;
			}
			return result;
		}
		public List<ColumnPermission> Get(string contentTypeId)
		{
			List<ColumnPermission> columnPermissions = new List<ColumnPermission>();
			ContentType contentType = GetContentTypeById(contentTypeId);
			SPContentType spContentType = this.List.ContentTypes[new SPContentTypeId(contentTypeId)];
			foreach (Field field in contentType.Fields)
			{
				SPField spField = this.List.Fields[field.Id];
				string title = spField.Title;
				//Replace SPField Title with Resource-Text: use it for "Created By" and "Modified By" field
				if (GlobalConstants.createdFieldId.CompareTo(field.Id.ToString()) == 0)
				{
					title = Resources.Sysabex_SharePointColumnProtector.CreatedInfoField_Title;
				}


				// Created By and Modified By are left out of the permission list; the created-info
				// field above stands in for them.
				if (GlobalConstants.createdByFieldInternalName.CompareTo(spField.InternalName) != 0 && GlobalConstants.modifiedByFieldInternalName.CompareTo(spField.InternalName) != 0)
				{
					int fieldOrder = ContentTypeManager.GetFieldOrder(spContentType, spField.Id);
					ColumnPermission columnPermission = new ColumnPermission(title, field.Id, GetRoleAssignmentsAsString(field.Edit), GetRoleAssignmentsAsString(field.Display), GetRoleAssignmentsAsString(field.Deny), field.ReadOnly, fieldOrder);
					columnPermissions.Add(columnPermission);
				}
			}
			columnPermissions.Sort(ColumnPermission.SortByReadOnly);
			return columnPermissions;
		}
		/// <summary>
		/// Read the configuration from the SPWeb
		/// </summary>
		public void LoadConfiguration()
		{
			//ask the cache for the config which should be there most of the times
			if (CurrentCache[ContentTypeConfigurationCacheKey] == null)
			{
				SPFile file = this.Web.GetFile(this.FileUrl);
				if (file.Exists)
				{
					using (Stream stream = file.OpenBinaryStream())
					{
						// The serializer reads from the current position, so the stream must start
						// at the beginning of the XML file.
						this.contentTypeConfiguration = ReadContentTypeFromStream(stream);
					}
				}
				else
				{
					//nicht vorhanden, also erzeugen
					CreateConfigurationFromList();
					// Recursive call: the configuration was just written, so the second pass finds
					// the file and deserializes it, and the outer call then caches that result.
					LoadConfiguration();
				}
				// Caches the configuration for the whole application under a key built from the
				// list id, so every manager on this list shares this object until it is replaced or
				// removed.
				CurrentCache.Insert(ContentTypeConfigurationCacheKey, this.contentTypeConfiguration);
			}
			else
			{
				this.contentTypeConfiguration = (ContentTypeConfiguration)CurrentCache[ContentTypeConfigurationCacheKey];
			}
		}
		/// <summary>
		/// Add a XML File for configuration and solving the Problem of permissions with OWSSVR.DLL
		/// </summary>
		public void ResetSettings()
		{
			// The file is deleted under elevated privileges through a fresh site and web, so the
			// current user's rights do not limit the delete.
			SPSecurity.RunWithElevatedPrivileges(delegate()
			{
				using (SPSite site = new SPSite(this.Web.Site.ID))
				{
					using (SPWeb web = site.OpenWeb(this.Web.ID))
					{
						web.AllowUnsafeUpdates = true;
						SPFile file = web.GetFile(this.FileUrl);
						if (file.Exists)
						{
							file.Delete();
						}
						web.AllowUnsafeUpdates = false;
					}
				}

			});
			// The cache entry must go after the file is deleted; otherwise LoadConfiguration would
			// return the old cached object instead of rebuilding from the list.
			CurrentCache.Remove(ContentTypeConfigurationCacheKey);

			//recreate
			LoadConfiguration();
			// Synchronize runs after the rebuild so content types or fields added to the list
			// since then are merged and written back.
			Synchronize();
		}
		private void CreateConfigurationFromList()
		{
			// Creation runs elevated so users who cannot write to the list folder still get a
			// configuration file on first access.
			SPSecurity.RunWithElevatedPrivileges(delegate()
			{
				using (SPSite site = new SPSite(this.Web.Site.ID))
				{
					using (SPWeb web = site.OpenWeb(this.Web.ID))
					{
						//create new config
						ContentTypeConfiguration config = new ContentTypeConfiguration(web.Lists[this.ListID]);

						Update(config, web);
					}
				}

			});
		}
		/// <summary>
		/// Write permissions back to configuration and to content type collection XML file.
		/// </summary>
		/// <param name="columnPermissions">User/Group permissions for current view</param>
		/// <param name="contentTypeId">Id of the content type to update</param>
		public void Update(List<ColumnPermission> columnPermissions, string contentTypeId)
		{
			ContentType contentType = GetContentTypeById(contentTypeId);
			foreach (Field field in contentType.Fields)
			{
				ColumnPermission colPerm = ColumnPermission.Get(columnPermissions, field.Id);
				if (colPerm != null)
				{
					//Update Column Configuration
					RoleAssignment[] editRoleAssignmentArray = RoleAssignment.GetArray(colPerm.EditCommaSeparatedAccounts, this.List);
					if (field.Edit == null)
					{
						field.Edit = new Permission(editRoleAssignmentArray);
					}
					else
					{
						field.Edit.Members = editRoleAssignmentArray;
					}


					RoleAssignment[] displayRoleAssignmentArray = RoleAssignment.GetArray(colPerm.DisplayCommaSeparatedAccounts, this.List);
					if (field.Display == null)
					{
						field.Display = new Permission(displayRoleAssignmentArray);
					}
					else
					{
						field.Display.Members = displayRoleAssignmentArray;
					}

					RoleAssignment[] denyRoleAssignmentArray = RoleAssignment.GetArray(colPerm.DenyCommaSeparatedAccounts, this.List);
					if (field.Deny == null)
					{
						field.Deny = new Permission(denyRoleAssignmentArray);
					}
					else
					{
						field.Deny.Members = denyRoleAssignmentArray;
					}
				}
			}

			Update(this.contentTypeConfiguration, this.Web);
		}
		/// <summary>
		/// Write Available back to SPFile
		/// </summary>
		/// <param name="available">Status, whether the content type is available or not</param>
		public void UpdateAvailablity(string contentTypeId, bool available)
		{
			ContentType ct = GetContentTypeById(contentTypeId);
			ct.Available = available;

			Update(this.contentTypeConfiguration, this.Web);
		}
		public void UpdateAvailablity(bool available)
		{
			foreach (ContentType ct in this.contentTypeConfiguration.ContentTypes)
			{
				ct.Available = available;
			}

			Update(this.contentTypeConfiguration, this.Web);
		}

		public static bool FieldDisabled(SPField spField)
		{
			return (spField.Hidden || spField.Type == SPFieldType.Attachments);
		}
		public bool Deny(SPField spField, SPUser user)
		{
			//check if user is a list administrator - only list administrators can view deny fields
			if (List.DoesUserHavePermissions(SPBasePermissions.ManageLists)) { return false; }

			// Uses the manager's current ContentType; it must be set, or this throws.
			Field field = Field.Get(this.ContentType.Fields, spField.Id);
			if (field != null) { return RoleAssignment.Exist(field.Deny, user, this.Web.Groups); }
			return false;
		}
		public bool Display(SPField spField, SPUser user)
		{
			//check if user is a list administrator - can display all fields
			if (List.DoesUserHavePermissions(SPBasePermissions.ManageLists)) { return true; }

			Field field = Field.Get(this.ContentType.Fields, spField.Id);
			return Display(user, field);
		}
		private bool Display(SPUser user, Field field)
		{
			// A field missing from the configuration counts as not displayable.
			if (field != null) { return RoleAssignment.Exist(field.Display, user, this.Web.Groups); }
			return false;
		}
		public bool Edit(SPField spField, SPUser user)
		{
			//check if user is a list administrator - can edit all fields
			if (List.DoesUserHavePermissions(SPBasePermissions.ManageLists)) { return true; }

			Field field = Field.Get(this.ContentType.Fields, spField.Id);
			return Edit(user, field);
		}
		private bool Edit(SPUser user, Field field)
		{
			// A field missing from the configuration counts as not editable.
			if (field != null) { return RoleAssignment.Exist(field.Edit, user, this.Web.Groups); }
			return false;
		}
		public bool ViewDisallowed(SPView view, SPUser user, bool isGridType)
		{
			//check if user is a list administrator
			if (List.DoesUserHavePermissions(SPBasePermissions.ManageLists)) { return false; }

			bool isGridView = false;
			if (isGridType || view.Type.ToLower() == "grid")
			{
				isGridView = true;
			}

			foreach (string fieldName in view.ViewFields)
			{
				SPField spField = this.List.Fields.GetFieldByInternalName(fieldName);
				if (!FieldDisabled(spField))
				{
					foreach (ContentType contentType in contentTypeConfiguration.ContentTypes)
					{
						// Overwrites the manager's current content type; after this method
						// returns, ContentType points to the last one examined.
						this.ContentType = contentType;
						if (contentType.Available)
						{
							// Ordinal, case-sensitive comparisons; link variants of title, file
							// name and the created/modified fields are mapped to their underlying
							// list field before permission checks.
							if ((String.Compare(fieldName, GlobalConstants.titleFieldInternalName, false) == 0) || (String.Compare(fieldName, GlobalConstants.nonMenuTitleFieldInternalName, false) == 0))
							{
								spField = this.List.Fields[new Guid(GlobalConstants.titleFieldId)];
							}
							if ((String.Compare(fieldName, GlobalConstants.linkFilenameFieldInternalName, false) == 0) || (String.Compare(fieldName, GlobalConstants.linkFilenameNoMenuFieldInternalName, false) == 0))
							{
								spField = this.List.Fields[new Guid(GlobalConstants.fileLeafRefFieldId)];
							}
							if (ContentTypeManager.IsCreatedInfoField(fieldName))
							{
								spField = this.List.Fields[new Guid(GlobalConstants.createdFieldId)];
							}
							if (Field.Get(this.ContentType.Fields, spField.Id) != null)
							{
								// In a grid view every editable column can be changed inline, so
								// any non-read-only column the user may not edit blocks the whole
								// view.
								if (isGridView && !Edit(spField, user) && !spField.ReadOnlyField)
								{
									return true;
								}
								// A view is blocked if any listed field is denied, or neither
								// displayable nor editable, in any available content type.
								if (Deny(spField, user) || (!Display(spField, user) && !Edit(spField, user)))
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}
		public static bool IsCreatedInfoField(string fieldName)
		{
			if (String.Compare(fieldName, GlobalConstants.createdFieldInternalName, false) == 0 || String.Compare(fieldName, GlobalConstants.modifiedFieldInternalName, false) == 0 || String.Compare(fieldName, GlobalConstants.authorFieldInternalName, false) == 0 || String.Compare(fieldName, GlobalConstants.uiVersionStringFieldInternalName, false) == 0 || String.Compare(fieldName, GlobalConstants.editorFieldInternalName, false) == 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Synchronize configuration with content type collection set on the list. Removes all content types and fields found
		/// in the configuration which were removed from the list content type collection and adds all content types and fields
		/// to the configuration which were added to the list content type collection. Updatets the cache and the default xml file.
		/// </summary>
		public void Synchronize()
		{
			// Both methods change the in-memory configuration; with ||, AddCTNew is skipped
			// whenever RemoveCTDeleted reports a change, so new content types are only picked up
			// on a later call.
			if (RemoveCTDeleted() || AddCTNew())
			{
				Update(this.contentTypeConfiguration, this.Web);
			}
		}
		/// <summary>
		/// Get all fields where the current user has no view, edit or deny permissions. This fields
		/// should be hidden later in the field controls.
		/// </summary>
		/// <param name="spUser">Current SPUser</param>
		/// <param name="permissionMode">Get all fields where the user has no edit, view or deny permissions or just the fields where he has no edit permissions.</param>
		/// <param name="prefix">Prepend prefix to field's indternal name (Used to build unique ID for HTML element).</param>
		/// <returns>List of field's internal names where the current user has no permissions</returns>
		public List<string> GetDeniedFields(SPUser spUser, SCPPermissionMode permissionMode, string prefix)
		{
			//check if user is a list administrator
			if (List.DoesUserHavePermissions(SPBasePermissions.ManageLists)) { return null; }

			List<string> deniedFieldNameList = new List<string>();

			foreach (ContentType ct in ContentTypes)
			{
				Field[] fieldArray = ct.Fields;
				foreach (Field field in fieldArray)
				{
					if (!Grant(spUser, permissionMode, field))
					{
						// Denied fields are collected across all content types, so one internal
						// name can appear more than once.
						deniedFieldNameList.Add(prefix + field.InternalName);
					}
				}
			}
			return deniedFieldNameList;
		}
		/// <summary>
		/// (Un)Check header of available column in permission page.
		/// </summary>
		/// <param name="available"></param>
		public void SetEnabled(bool available)
		{
			if (available)
			{
				this.Enabled = true;
			}
			else
			{
				// Turning off keeps the feature enabled as long as any content type is still
				// available.
				foreach (ContentType ct in this.contentTypeConfiguration.ContentTypes)
				{
					if (ct.Available)
					{
						this.Enabled = true;
						return;
					}
				}
				this.Enabled = false;
			}
		}

		private bool Grant(SPUser user, SCPPermissionMode permissionMode, Field field)
		{
			// In Edit mode display rights alone do not grant access; any other mode grants
			// nothing.
			if (permissionMode == SCPPermissionMode.All)
			{
				if (Display(user, field) || Edit(user, field))
				{
					return true;
				}
			}

			if (permissionMode == SCPPermissionMode.Edit)
			{
				if (Edit(user, field))
				{
					return true;
				}
			}
			return false;
		}
		private bool RemoveCTDeleted()
		{
			bool changed = false;
			//remove content types which don't occur in the list but in the column configuration
			List<ContentType> ctToRemove = new List<ContentType>();
			foreach (ContentType contentType in contentTypeConfiguration.ContentTypes)
			{
				// A content type whose id no longer resolves in the list is dropped together with
				// all its rules.
				SPContentType spContentType = this.List.ContentTypes[new SPContentTypeId(contentType.Id)];
				if (spContentType == null)
				{
					changed = true;
					ctToRemove.Add(contentType);
					continue;
				}
				//remove deleted fields
				List<Field> fieldsToRemove = new List<Field>();
				foreach (Field field in contentType.Fields)
				{
					SPField spField = GetField(this.List.Fields, field.Id);
					if (spField == null)
					{
						fieldsToRemove.Add(field);
						changed = true;
					}
				}
				if (fieldsToRemove.Count > 0)
				{
					// Removal is done on a copy because the array cannot shrink in place and the
					// loop above must not modify it.
					List<Field> ctFieldsList = new List<Field>(contentType.Fields);
					foreach (Field field in fieldsToRemove)
					{
						ctFieldsList.Remove(field);
					}
					contentType.Fields = ctFieldsList.ToArray();
				}
			}
			if (ctToRemove.Count > 0)
			{
				List<ContentType> contentTypeList = new List<ContentType>(this.contentTypeConfiguration.ContentTypes);
				foreach (ContentType ctType in ctToRemove)
				{
					contentTypeList.Remove(ctType);
				}
				this.contentTypeConfiguration.ContentTypes = contentTypeList.ToArray();
			}
			return changed;
		}
		/// <summary>
		/// Adds new content types to ContentTypeConfiguration if they're new in the list.
		/// </summary>
		/// <returns></returns>
		private bool AddCTNew()
		{
			bool changed = false;
			//add new content types to the collection
			List<ContentType> ctTypesToAdd = new List<ContentType>();
			foreach (SPContentType spContentType in this.List.ContentTypes)
			{
				ContentType contentType = GetContentTypeById(spContentType.Id.ToString());
				if (contentType != null)
				{
					//add new fields
					List<Field> newFields = new List<Field>();
					foreach (SPField spField in spContentType.Fields)
					{
						Field field = Field.Get(contentType.Fields, spField.Id);
						// Hidden fields and attachments are never added, matching FieldDisabled.
						if (!FieldDisabled(spField) && field == null)
						{
							newFields.Add(new Field(spField, this.List));
							changed = true;
						}
					}
					if (newFields.Count > 0)
					{
						List<Field> fieldList = new List<Field>(contentType.Fields);
						fieldList.AddRange(newFields);
						contentType.Fields = fieldList.ToArray();
					}
					continue;
				}
				// New content types start from their SharePoint definition; their field rules are
				// not merged with anything existing.
				ctTypesToAdd.Add(new ContentType(spContentType));
				changed = true;
			}
			if (ctTypesToAdd.Count > 0)
			{
				List<ContentType> contentTypeList = new List<ContentType>(this.contentTypeConfiguration.ContentTypes);
				contentTypeList.AddRange(ctTypesToAdd);
				this.contentTypeConfiguration.ContentTypes = contentTypeList.ToArray();
			}
			return changed;
		}

		#region Private static methods
		private static ContentTypeConfiguration ReadContentTypeFromStream(Stream stream)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ContentTypeConfiguration));
			return (ContentTypeConfiguration)serializer.Deserialize(stream);
		}

		private static void WriteStreamToContentType(Stream stream, ContentTypeConfiguration config)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ContentTypeConfiguration));
			serializer.Serialize(stream, config);
		}
		private static SPFolder GetFormsSubFolder(SPList list)
		{
			// Non-library lists keep the file in the root folder; libraries use the Forms
			// subfolder so the file does not appear as a document.
			if (list.BaseType != SPBaseType.DocumentLibrary)
			{
				return list.RootFolder;
			}
			// Throws if a document library has no Forms subfolder.
			return list.RootFolder.SubFolders["Forms"];
		}
		private static SPField GetField(SPFieldCollection fcoll, Guid id)
		{
			foreach (SPField f in fcoll)
			{
				if (f.Id == id)
				{
					return f;
				}
			}
			return null;
		}
		#endregion
	}
}
