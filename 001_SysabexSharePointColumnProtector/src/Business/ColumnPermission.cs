using System;
using System.Collections.Generic;

namespace Sysabex.SharePointColumnProtector.Business
{
	/// <summary>
	/// One row of the content type page: a column with its Edit, Display and Deny accounts, each a
	/// comma-separated list of login or group names.
	/// </summary>
	public class ColumnPermission
	{
		private readonly string title;
		private readonly Guid id;
		private readonly bool readOnly;
		private readonly int fieldOrder;

		public string Title { get { return title; } }
		public Guid Id { get { return id; } }
		public bool ReadOnly { get { return readOnly; } }
		public int FieldOrder { get { return fieldOrder; } }
		public string EditCommaSeparatedAccounts { get; set; }
		public string DisplayCommaSeparatedAccounts { get; set; }
		public string DenyCommaSeparatedAccounts { get; set; }

		public ColumnPermission(string title, Guid id, string editCommaSeparatedAccounts, string displayCommaSeparatedAccounts,
			string denyCommaSeparatedAccounts, bool readOnly, int fieldOrder)
		{
			this.title = title;
			this.id = id;
			this.EditCommaSeparatedAccounts = editCommaSeparatedAccounts;
			this.DisplayCommaSeparatedAccounts = displayCommaSeparatedAccounts;
			this.DenyCommaSeparatedAccounts = denyCommaSeparatedAccounts;
			this.readOnly = readOnly;
			this.fieldOrder = fieldOrder;
		}

		/// <summary>
		/// The entry for the column with the given id, or null.
		/// </summary>
		public static ColumnPermission Get(List<ColumnPermission> columnPermissions, Guid id)
		{
			return columnPermissions.Find(delegate(ColumnPermission c) { return c.Id == id; });
		}

		/// <summary>
		/// Editable columns first, then read-only ones; within each, the content type's field order.
		/// </summary>
		public static int SortByReadOnly(ColumnPermission x, ColumnPermission y)
		{
			int result = x.ReadOnly.CompareTo(y.ReadOnly);
			return result != 0 ? result : x.FieldOrder.CompareTo(y.FieldOrder);
		}
	}
}
