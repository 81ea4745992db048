using System.Text;
using System.Windows.Documents;
using WBDesignerProto4;

namespace System.Windows.Controls
{
    /// <summary>
    /// A text box whose text holds lookups, each shown inline as its WBLookupControl. As a string
    /// the content is the plain text with each lookup as its token [€L:guid] (WBLookupMeta.GetAsString)
    /// and each line break as "\r"; the text is not encoded here, its callers do that.
    /// </summary>
    public class RichTextEdit : UserControl
    {
        private RichTextBox _box = new RichTextBox();

        /// <summary>
        /// Whether the editor takes the focus once it is loaded.
        /// </summary>
        public bool AutoFocus { get; set; }

        public bool IsReadOnly
        {
            get { return _box.IsReadOnly; }
            set { _box.IsReadOnly = value; }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return _box.HorizontalScrollBarVisibility; }
            set { _box.HorizontalScrollBarVisibility = value; }
        }

        public RichTextEdit()
        {
            AutoFocus = true;
            // The lookups' links take clicks inside the text.
            _box.IsDocumentEnabled = true;
            Content = _box;
            Loaded += new RoutedEventHandler(RichTextEdit_Loaded);
        }

        private void RichTextEdit_Loaded(object sender, RoutedEventArgs e)
        {
            if (AutoFocus)
            {
                _box.Focus();
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            WBHelper.ChangeRichTextEditSelection(this);
        }

        /// <summary>
        /// Inserts the text at the caret and puts the caret after it; "\r", "\n" and "\r\n" become
        /// line breaks.
        /// </summary>
        public void InsertString(string text)
        {
            string[] lines = text.Replace("\r\n", "\r").Split('\r', '\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    _box.CaretPosition = new LineBreak(_box.CaretPosition).ElementEnd;
                }
                _box.CaretPosition = new Run(lines[i], _box.CaretPosition).ElementEnd;
            }
        }

        /// <summary>
        /// Inserts the lookup at the caret; with moveCaret the caret goes after it, so that what is
        /// inserted next follows it.
        /// </summary>
        public void InsertObject(bool moveCaret, WBLookupControl lookupControl)
        {
            InlineUIContainer container = new InlineUIContainer(lookupControl, _box.CaretPosition);
            if (moveCaret)
            {
                _box.CaretPosition = container.ElementEnd;
            }
        }

        /// <summary>
        /// The first registered lookup in the content, or null.
        /// </summary>
        public WBLookupMeta DP_GetLookupMeta()
        {
            return WBHelper.GetLookupMetaFromLookupString(DP_GetContentAsString());
        }

        public string DP_GetContentAsString()
        {
            StringBuilder content = new StringBuilder();
            foreach (Block block in _box.Document.Blocks)
            {
                // Paragraphs (made by Enter) are separated like line breaks.
                if (block != _box.Document.Blocks.FirstBlock)
                {
                    content.Append('\r');
                }
                if (block is Paragraph)
                {
                    AppendInlines(content, ((Paragraph)block).Inlines);
                }
            }
            return content.ToString();
        }

        private void AppendInlines(StringBuilder content, InlineCollection inlines)
        {
            foreach (Inline inline in inlines)
            {
                if (inline is Run)
                {
                    content.Append(((Run)inline).Text);
                }
                else if (inline is LineBreak)
                {
                    content.Append('\r');
                }
                else if (inline is Span)
                {
                    // Bold, Italic and the like, from the editor's formatting keys.
                    AppendInlines(content, ((Span)inline).Inlines);
                }
                else if (inline is InlineUIContainer && ((InlineUIContainer)inline).Child is WBLookupControl)
                {
                    content.Append(((WBLookupControl)((InlineUIContainer)inline).Child).LookupMeta.GetAsString());
                }
            }
        }

        /// <summary>
        /// Empties the editor and puts the caret at its start.
        /// </summary>
        public void DP_ResetTextBox()
        {
            _box.Document = new FlowDocument(new Paragraph());
        }
    }
}
