using System;
namespace WBDesignerProto4
{
    /// <summary>
    /// Delivers the loaded workflow's designer document (XAML) from a web response.
    /// </summary>
    public class WBWebResponse_LoadWorkflowEventArgs : EventArgs
    {
        private string _xamlDescription;
        public string XAMLDescription { get { return _xamlDescription; } }
        public WBWebResponse_LoadWorkflowEventArgs(string xamlDescription)
        {
            _xamlDescription = xamlDescription;
        }
    }
}
