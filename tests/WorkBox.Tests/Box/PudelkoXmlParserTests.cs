/*
 * Checks how the function-definition parser treats its input. A Function without ReturnType makes
 * the parse throw. A Function with no child attributes still gives one entry with an empty
 * Attributes list. Any root other than Functions gives no entries rather than an error.
 */
using System;
using WBWindowsServiceHelper;
using Xunit;

namespace WorkBox.Tests.Box
{
    public class PudelkoXmlParserTests
    {
        [Fact]
        public void MissingRequiredAttributeFailsTheParse()
        {
            WBPudelkoXmlParser parser = new WBPudelkoXmlParser();
            // This markup differs from the next test's only in lacking ReturnType, so that
            // attribute is the one found missing.
            Assert.ThrowsAny<Exception>(() => parser.GetWBPudelkoXmlFunctionsData(
                "<Functions><Function Name=\"A.B\" FileName=\"A.dll\" Title=\"B\" /></Functions>"));
        }

        [Fact]
        public void FunctionWithoutAttributesHasAnEmptyList()
        {
            var data = new WBPudelkoXmlParser().GetWBPudelkoXmlFunctionsData(
                "<Functions><Function Name=\"A.B\" FileName=\"A.dll\" Title=\"B\" ReturnType=\"Int\" /></Functions>");
            Assert.Single(data);
            Assert.Equal("A.dll", data[0].FileName);
            Assert.Empty(data[0].Attributes);
        }

        [Fact]
        public void AnotherRootYieldsAnEmptyList()
        {
            var data = new WBPudelkoXmlParser().GetWBPudelkoXmlFunctionsData(
                "<Box><Function Name=\"A.B\" FileName=\"A.dll\" Title=\"B\" ReturnType=\"Int\" /></Box>");
            // The Function element is skipped here only because its parent is Box and not
            // Functions.
            Assert.Empty(data);
        }
    }
}
