/*
 * Wraps SharePoint's created/modified info control so it can be hidden by column protection.
 * CreateChildControls adds the inner control. OnPreRender then resolves the item's content type
 * id, builds a ContentTypeManager for it, and, when protection is enabled, sets the inner
 * control's visibility from whether the current user may display the Created field.
 */
using Sysabex.SharePointColumnProtector.Business;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System;
using System.Web.UI;

namespace Sysabex.SharePointColumnProtector.WebControls
{
    public sealed class DPCreatedModifiedInfo : FormComponent
    {
        private bool _visible = false;
        /// <summary>
        /// Assigned in CreateChildControls, which must run before OnPreRender uses it.
        /// </summary>
        private Microsoft.SharePoint.WebControls.CreatedModifiedInfo _baseCreatedModifiedInfo = null;

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            _baseCreatedModifiedInfo = new Microsoft.SharePoint.WebControls.CreatedModifiedInfo();
            Controls.Add(_baseCreatedModifiedInfo);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string contentTypeId;
            // Resolution order: an existing item's content type comes first. Without a
            // ContentTypeID query value, the item's content type is used, or the list's first
            // content type. Otherwise the query string value is used.
            if (ListItem != null && ListItem.ID > 0 && ListItem.ContentType != null)
            {
                contentTypeId = ListItem.ContentType.Id.ToString();
            }
            else if (Page.Request.QueryString["ContentTypeID"] == null)
            {
                if (ListItem.ContentType == null)
                {
                    SPContentTypeId id = this.List.ContentTypes[0].Id;
                    contentTypeId = id.ToString();
                }
                else
                {
                    contentTypeId = ListItem.ContentType.Id.ToString();
                }
            }
            else
            {
                contentTypeId = Page.Request.QueryString["ContentTypeID"];
            }

            SPUser user = SPContext.Current.Web.CurrentUser;
            ContentTypeManager ctm = new ContentTypeManager(Web, ListId, contentTypeId);
            // When protection is not enabled, the inner control keeps its default visibility.
            if (ctm.Enabled)
            {
                // This is the same field that ContentType appends to every configuration, so
                // visibility follows that field's display permission.
                SPField field = List.Fields[new Guid(GlobalConstants.createdFieldId)];
                _baseCreatedModifiedInfo.Visible = ctm.Display(field, user);
            }
        }
    }
}
