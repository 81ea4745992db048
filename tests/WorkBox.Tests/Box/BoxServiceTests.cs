/*
 * Calls functions of the box service, which the shared fixture starts, through a WCF client on the
 * IPudelko endpoint. The tests check a sum of two string parameters, the current time, the Error
 * answer for an unknown function, and the function list against the Box.xml that the fixture
 * copied into the box folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WBS;
using Xunit;

namespace WorkBox.Tests.Box
{
    /// <summary>
    /// Sharing the collection makes xUnit start the service once for all these tests and keeps them
    /// from running in parallel with each other.
    /// </summary>
    [Collection("Box service")]
    public class BoxServiceTests
    {
        /// <summary>
        /// A fresh client per call, closed even when the call throws, so that one failing test
        /// leaves no channel open for the next.
        /// </summary>
        internal static object Ask(string functionName, Dictionary<object, object> parameters)
        {
            PudelkoClient client = new PudelkoClient("IPudelko");
            try
            {
                return client.Ask(functionName, parameters);
            }
            finally
            {
                client.Close();
            }
        }

        [Fact]
        public void SumAnswersOverWcf()
        {
            // The parameters go over as the strings "2" and "40"; the answer must come back as a
            // boxed int, because a long or a string 42 would not equal it.
            object answer = Ask("WBPudelkoFunctions.Sum", new Dictionary<object, object> { { "Param1", "2" }, { "Param2", "40" } });
            Assert.Equal(42, answer);
        }

        [Fact]
        public void GetTimeAnswersTheCurrentTime()
        {
            DateTime answer = (DateTime)Ask("WBPudelkoFunctions.GetTime", new Dictionary<object, object>());
            // Compared in local time, with a minute either side to cover the call's delay.
            Assert.InRange(answer, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void UnknownFunctionAnswersError()
        {
            Assert.Equal("Error", Ask("WBPudelkoFunctions.Nothing", new Dictionary<object, object>()));
        }

        [Fact]
        public void GetFunctionListReturnsBoxXml()
        {
            PudelkoClient client = new PudelkoClient("IPudelko");
            // The list must match the file text exactly, whitespace included.
            Assert.Equal(File.ReadAllText(BoxServiceFixture.BoxFolder + "Box.xml"), client.GetFunctionList());
            client.Close();
        }
    }
}
