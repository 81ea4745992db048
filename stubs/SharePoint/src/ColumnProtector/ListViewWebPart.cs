// Stand-in for the SharePoint host (see SPContent.cs): the list view web part, which writes its
// message if one is set, else its view's HTML.
using System.Web.UI;

namespace Microsoft.SharePoint.WebPartPages
{
    public enum ViewType
    {
        None, Html, Grid, Calendar, Recurrence, Chart, Gantt, CalendarGrid
    }

    public partial class ListViewWebPart : Control
    {
        private string message;
        private string htmlView;

        public ViewType ViewType { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(message ?? htmlView);
        }
    }
}
