/*
 * Unit tests pinning the behaviour callers rely on from WebAssistanceData. They cover failure
 * messages looked up by result or by name in either table, prefixes per send request type, hour
 * counts measured from the start of 2013, fresh results from SendRequest, and an XML round trip of
 * a full work order. Each test builds its inputs inline and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace WebHandler.Tests
{
    public class WebAssistanceDataTests
    {
        [Fact]
        public void FailedEventMessageByResultComesFromBothTables()
        {
            // Runs over every result value, so adding an enum member without a Defs field of the
            // same name makes this test throw rather than merely fail.
            foreach (WebAssistanceData.eActionResult result in Enum.GetValues(typeof(WebAssistanceData.eActionResult)))
            {
                // None is the one value expected to map to an empty message.
                string expected = result == WebAssistanceData.eActionResult.None ? "" : (string)typeof(Defs).GetField(result.ToString()).GetValue(null);
                Assert.Equal(expected, WebAssistanceData.GetFailedEventMessage(result, WebAssistanceData.DictionaryType.Servicecode));
                // Both tables are expected to give the same text for every result.
                Assert.Equal(expected, WebAssistanceData.GetFailedEventMessage(result, WebAssistanceData.DictionaryType.SmsServiceCode));
            }
        }

        [Fact]
        public void FailedEventMessageByName()
        {
            Assert.Equal(Defs.LoginFailed, WebAssistanceData.GetFailedEventMessage("LoginFailed", WebAssistanceData.DictionaryType.Servicecode));
            // Numeric text is accepted as a name: "0" is expected to give the ItemNotFound
            // message.
            Assert.Equal(Defs.ItemNotFound, WebAssistanceData.GetFailedEventMessage("0", WebAssistanceData.DictionaryType.SmsServiceCode));
            Assert.Equal("", WebAssistanceData.GetFailedEventMessage("NoSuchResult", WebAssistanceData.DictionaryType.Servicecode));
            // Unknown names and a wrongly cased name both give an empty string instead of
            // throwing, so matching is case-sensitive.
            Assert.Equal("", WebAssistanceData.GetFailedEventMessage("loginfailed", WebAssistanceData.DictionaryType.Servicecode));
        }

        [Fact]
        public void PrefixDependsOnRequestType()
        {
            // SMS and SMSApp take the short prefix, while Web and App take the one with two
            // slashes.
            Assert.Equal("knl:", WebAssistanceData.GetPrefix(WebAssistanceData.SendRequestType.SMS));
            Assert.Equal("knl:", WebAssistanceData.GetPrefix(WebAssistanceData.SendRequestType.SMSApp));
            Assert.Equal("knl://", WebAssistanceData.GetPrefix(WebAssistanceData.SendRequestType.Web));
            Assert.Equal("knl://", WebAssistanceData.GetPrefix(WebAssistanceData.SendRequestType.App));
        }

        [Fact]
        public void HoursCountFromFirstOfJanuary2013()
        {
            Assert.Equal(new DateTime(2013, 1, 2), WebAssistanceData.ConvertHoursToDateTime(24));
            // Only whole hours count: 24 hours to reach 2 January plus 1 hour gives 25, and the 59
            // minutes are dropped.
            Assert.Equal(25, WebAssistanceData.ConvertDateTimeToHours(new DateTime(2013, 1, 2, 1, 59, 0)));
            // Half an hour before the start yields 0, not a negative count.
            Assert.Equal(0, WebAssistanceData.ConvertDateTimeToHours(new DateTime(2012, 12, 31, 23, 30, 0)));
        }

        [Fact]
        public void SendRequestReturnsNewResultEachCall()
        {
            ActionResult first = WebAssistanceData.SendRequest(new WebAssistanceData.LoginData { username = "user" });
            ActionResult second = WebAssistanceData.SendRequest(null);
            Assert.NotNull(first);
            Assert.NotNull(second);
            // Each call, even with null data, must yield its own non-null instance.
            Assert.NotSame(first, second);
        }

        [Fact]
        public void WorkOrderRoundTripsThroughXmlSerializer()
        {
            var order = new WebAssistanceData.WorkOrder
            {
                Name = "Night shift",
                Action = WebAssistanceData.WOActions.Create,
                WODs = new List<WebAssistanceData.WorkOrderDefinition> { new WebAssistanceData.WorkOrderDefinition { ID = 7, StartDate = new DateTime(2013, 1, 2), DailyEndTime = 18 } },
                Locks = new List<WebAssistanceData.Lock> { new WebAssistanceData.Lock { Name = "Gate", LogNo = "L1", Action = WebAssistanceData.eLinkUnlink.Link } },
                KeyHolders = new List<WebAssistanceData.KeyHolder> { new WebAssistanceData.KeyHolder { FirstName = "Ann", Action = WebAssistanceData.eLinkUnlink.Unlink } },
                Clusters = new List<WebAssistanceData.Cluster> { new WebAssistanceData.Cluster { Name = "North" } },
                Result = new ActionResult()
            };
            // XmlSerializer needs public parameterless constructors and settable public members on
            // WorkOrder and every nested type, so those must stay.
            var serializer = new XmlSerializer(typeof(WebAssistanceData.WorkOrder));
            var writer = new StringWriter();
            serializer.Serialize(writer, order);

            var read = (WebAssistanceData.WorkOrder)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal("Night shift", read.Name);
            Assert.Equal(WebAssistanceData.WOActions.Create, read.Action);
            Assert.Equal(7, read.WODs[0].ID);
            Assert.Equal(new DateTime(2013, 1, 2), read.WODs[0].StartDate);
            Assert.Equal(18, read.WODs[0].DailyEndTime);
            Assert.Equal("L1", read.Locks[0].LogNo);
            Assert.Equal(WebAssistanceData.eLinkUnlink.Link, read.Locks[0].Action);
            Assert.Equal(WebAssistanceData.eLinkUnlink.Unlink, read.KeyHolders[0].Action);
            Assert.Equal("North", read.Clusters[0].Name);
            // The empty ActionResult is expected to come back as an object rather than null.
            Assert.NotNull(read.Result);
        }
    }
}
