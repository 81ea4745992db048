/*
 * Checks the shared helpers that map variable type names between the designer's markup,
 * WBVariableType values and SharePoint data field types, and the helpers that encode text for
 * attributes.
 */
using Sysabex.WorkBox.Common;
using Xunit;

namespace WorkBox.Tests.WebService
{
    public class CommonRulesTests
    {
        [Fact]
        public void ParseFromXamlReadsOwnAndDesignerTypeNamesInAnyCase()
        {
            Assert.Equal(WBVariableType.YesNo, WBVariableTypeHelper.ParseFromXaml("yesno"));
            Assert.Equal(WBVariableType.UserID, WBVariableTypeHelper.ParseFromXaml("UserID"));
            // The designer's numeric names Int and double both map to Math. Case is ignored, as
            // the yesno and datetime lines show.
            Assert.Equal(WBVariableType.Math, WBVariableTypeHelper.ParseFromXaml("Int"));
            Assert.Equal(WBVariableType.Math, WBVariableTypeHelper.ParseFromXaml("double"));
            Assert.Equal(WBVariableType.YesNo, WBVariableTypeHelper.ParseFromXaml("Bool"));
            Assert.Equal(WBVariableType.DateTime, WBVariableTypeHelper.ParseFromXaml("datetime"));
            Assert.Equal(WBVariableType.Text, WBVariableTypeHelper.ParseFromXaml("String"));
            Assert.Equal(WBVariableType.Text, WBVariableTypeHelper.ParseFromXaml("Guid"));
        }

        [Fact]
        public void SharePointTypeStringsAreTheDataFieldTypes()
        {
            Assert.Equal("System.Double", WBVariableTypeHelper.GetSharePointTypeString(WBVariableType.Math));
            Assert.Equal("System.Boolean", WBVariableTypeHelper.GetSharePointTypeString(WBVariableType.YesNo));
            // UserID is stored as System.Int32, while UserFieldValue is stored as text.
            Assert.Equal("System.Int32", WBVariableTypeHelper.GetSharePointTypeString(WBVariableType.UserID));
            Assert.Equal("System.String", WBVariableTypeHelper.GetSharePointTypeString(WBVariableType.UserFieldValue));
        }

        [Fact]
        public void EncodingKeepsLineBreaksAndBackslashesInAttributes()
        {
            // Both "\r\n" and a bare "\n" become a single "&#xD;", and quotes and angle brackets
            // are escaped. The second helper also doubles each backslash, so x\y becomes x\\y.
            Assert.Equal("a &lt;b&gt;&#xD;&quot;c&quot;&#xD;d", WBEncoding.EncodeHtmlWithEnter("a <b>\r\n\"c\"\nd"));
            Assert.Equal("x\\\\y&#xD;", WBEncoding.EncodeHtmlWithEnterAndBackslash("x\\y\r"));
        }
    }
}
