/*
 * Round-trips the people-count SOAP messages through DeviceMessageXML. A search-start request is
 * serialized and then read back with LINQ to XML. Hand-built token and result replies are wrapped
 * in a SOAP envelope by Envelope and deserialized into the receive types. Every lookup pairs the
 * SOAP envelope namespace, for Envelope and Body, with DeviceMessageXML.PeopleCountNamespace for
 * the payload, so a payload element written in another namespace comes back null.
 */
using System;
using System.Xml.Linq;
using DHPeopleCounting;
using Xunit;
using Recv = DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg;
using Start = DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart;

namespace ZalmeMex.Tests
{
    public class DeviceMessageXMLTests
    {
        /// <summary>
        /// The SOAP 1.2 envelope namespace; Envelope declares it under the s prefix, and the
        /// assertions look up Body in it.
        /// </summary>
        private static readonly XNamespace _soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace _pc = DeviceMessageXML.PeopleCountNamespace;

        /// <summary>
        /// Wraps a body fragment in a SOAP envelope. The fragment must declare its own default
        /// namespace, as each call below does with _pc, or by XML rules its elements sit in no
        /// namespace.
        /// </summary>
        private static string Envelope(string szBody)
        {
            return "<s:Envelope xmlns:s='" + _soap + "'><s:Body>" + szBody + "</s:Body></s:Envelope>";
        }

        [Fact]
        public void StartRequestSerializesAsSoapWithTheValuesSet()
        {
            // Both times are UTC, and the assertions require GetDateTimeString to write them with
            // a Z suffix.
            string szXml = DeviceMessageXML.SerializeXml(new Start.Envelope
            {
                Body = new Start.EnvelopeBody
                {
                    SearchPeopleCount = new Start.SearchPeopleCount
                    {
                        StartTime = DeviceMessageXML.GetDateTimeString(new DateTime(2026, 5, 1, 9, 0, 0, DateTimeKind.Utc)),
                        EndTime = DeviceMessageXML.GetDateTimeString(new DateTime(2026, 5, 1, 21, 30, 0, DateTimeKind.Utc)),
                        RuleType = DeviceMessageXML.PeopleCountMetadata.RuleTypeRegional,
                        ReportType = DeviceMessageXML.GetPeopleCountSendMsg.ReportTypeDay,
                        channel = 3,
                        MinStayTime = 30
                    }
                }
            });

            // The serialized text must carry no XML declaration and must begin at the envelope
            // itself.
            Assert.DoesNotContain("<?xml", szXml);
            XElement search = XElement.Parse(szXml).Element(_soap + "Body").Element(_pc + "SearchPeopleCount");
            Assert.Equal("2026-05-01T09:00:00Z", (string)search.Element(_pc + "StartTime"));
            Assert.Equal("2026-05-01T21:30:00Z", (string)search.Element(_pc + "EndTime"));
            // The regional rule constant must go out as ManNumDetection, and the day report type
            // as Day.
            Assert.Equal("ManNumDetection", (string)search.Element(_pc + "RuleType"));
            Assert.Equal("Day", (string)search.Element(_pc + "ReportType"));
            Assert.Equal(3, (int)search.Element(_pc + "channel"));
            Assert.Equal(30, (int)search.Element(_pc + "MinStayTime"));
        }

        [Fact]
        public void TokenAndTwoPageResultRepliesDeserializeIntoTheValuesWritten()
        {
            // A token reply of 42 must come back as the number 42 in SearchToken.
            var token = (Recv.RecvTokenMsg.Envelope)DeviceMessageXML.DeserializeXml(Envelope(
                "<SearchPeopleCountResponse xmlns='" + _pc + "'><SearchToken>42</SearchToken></SearchPeopleCountResponse>"), typeof(Recv.RecvTokenMsg.Envelope));
            Assert.Equal(42, token.Body.SearchPeopleCountResponse.SearchToken);

            // Template for one result point: {0} is the hour, {1} the inside subtotal and {2} the
            // outside subtotal. The first page holds hours 09 and 10 with State Searching; the
            // last page holds hour 11 with State End.
            string szPoint = "<ResultList><DateTime>2026-05-01T{0}:00:00Z</DateTime><InsideSubtotal>{1}</InsideSubtotal><OutsideSubtotal>{2}</OutsideSubtotal></ResultList>";
            var first = (Recv.RecvPeopleListMsg.Envelope)DeviceMessageXML.DeserializeXml(Envelope("<GetPeopleCountResultResponse xmlns='" + _pc + "'><RuleType>NumberStat</RuleType><State>Searching</State>"
                + string.Format(szPoint, "09", 4, 1) + string.Format(szPoint, "10", 7, 5) + "</GetPeopleCountResultResponse>"), typeof(Recv.RecvPeopleListMsg.Envelope));
            var last = (Recv.RecvPeopleListMsg.Envelope)DeviceMessageXML.DeserializeXml(Envelope("<GetPeopleCountResultResponse xmlns='" + _pc + "'><RuleType>NumberStat</RuleType><State>End</State>"
                + string.Format(szPoint, "11", 2, 9) + "</GetPeopleCountResultResponse>"), typeof(Recv.RecvPeopleListMsg.Envelope));

            Assert.Equal("Searching", first.Body.GetPeopleCountResultResponse.State);
            // NumberStat on the wire must map back to the line rule constant.
            Assert.Equal(DeviceMessageXML.PeopleCountMetadata.RuleTypeLine, first.Body.GetPeopleCountResultResponse.RuleType);
            Assert.Equal(2, first.Body.GetPeopleCountResultResponse.ResultList.Length);
            Recv.RecvPeopleListMsg.PeopleCountPoint point = first.Body.GetPeopleCountResultResponse.ResultList[1];
            // Compared in UTC, so the check holds whatever time zone the parsed value is kept in.
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 0, DateTimeKind.Utc), point.DateTime.ToUniversalTime());
            Assert.Equal(7, point.InsideSubtotal);
            Assert.Equal(5, point.OutsideSubtotal);
            Assert.Equal("End", last.Body.GetPeopleCountResultResponse.State);
            // The final page has exactly one point, hour 11, whose outside subtotal is 9.
            Assert.Equal(9, Assert.Single(last.Body.GetPeopleCountResultResponse.ResultList).OutsideSubtotal);
        }
    }
}
