// Host example: stands in for the counting cameras, which can't be had here. It answers the
// plug-in's driver commands from the site's records, reading and writing the SOAP messages with
// its own XML code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;

namespace SmartClient
{
    public class CameraStandIn
    {
        private const int _iPageSize = 5;
        private static readonly XNamespace _soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace _pc = "urn:ZalmeMex:PeopleCount";

        private readonly Site _objSite;
        private readonly object _objReceiver;
        /// <summary>
        /// Search token to its rule and the points not yet sent
        /// </summary>
        private readonly Dictionary<int, KeyValuePair<string, Queue<XElement>>> _dicSearches = new Dictionary<int, KeyValuePair<string, Queue<XElement>>>();
        private int _iLastToken = 0;

        public CameraStandIn(Site site)
        {
            _objSite = site;
            _objReceiver = EnvironmentManager.Instance.RegisterReceiver(fnHandleDriverCommand, new MessageIdFilter("Control.DriverCommand"));
        }

        public void Close()
        {
            EnvironmentManager.Instance.UnRegisterReceiver(_objReceiver);
        }

        /// <summary>
        /// The camera is the command's destination; a missing or unreadable request fails.
        /// </summary>
        private object fnHandleDriverCommand(Message message, FQID dest, FQID sender)
        {
            DriverCommandData command = (DriverCommandData)message.Data;
            DriverResponseData response = new DriverResponseData { SyncObject = command.SyncObject };
            try
            {
                XElement request = XElement.Parse(command.Parameter);
                XElement start = request.Descendants(_pc + "SearchPeopleCount").FirstOrDefault();
                response.Response = start != null ? StartSearch(start, dest) : NextPage((int)request.Descendants(_pc + "SearchToken").Single());
                response.Success = true;
            }
            catch (Exception)
            {
                response.Success = false;
            }
            EnvironmentManager.Instance.SendMessage(new Message("Control.DriverResponse", response), sender, dest);
            return null;
        }

        /// <summary>
        /// One point an hour (Day) from the start's hour to the end's, or a day (Month) from the
        /// start's date: the line rule sums people in and out, the region rule the people in and
        /// those who stayed at least MinStayTime.
        /// </summary>
        private string StartSearch(XElement search, FQID camera)
        {
            DateTime startTime = XmlConvert.ToDateTime((string)search.Element(_pc + "StartTime"), XmlDateTimeSerializationMode.Local);
            DateTime endTime = XmlConvert.ToDateTime((string)search.Element(_pc + "EndTime"), XmlDateTimeSerializationMode.Local);
            string szRuleType = (string)search.Element(_pc + "RuleType");
            int iMinStay = (int)search.Element(_pc + "MinStayTime");
            bool bDay = (string)search.Element(_pc + "ReportType") == "Day";
            DateTime first = bDay ? startTime.Date.AddHours(startTime.Hour) : startTime.Date;
            TimeSpan step = bDay ? TimeSpan.FromHours(1) : TimeSpan.FromDays(1);
            int iCount = bDay ? (int)(endTime - first).TotalHours + 1 : (endTime - startTime).Days + 1;
            bool bLine = szRuleType == "NumberStat";

            Queue<XElement> points = new Queue<XElement>();
            for (int i = 0; i < iCount; i++)
            {
                DateTime from = first.AddTicks(step.Ticks * i);
                List<Site.Record> records = _objSite.Records.Where(r => r.Camera.FQID.Equals(camera) && r.Time >= from && r.Time < from + step && r.Time <= DateTime.Now).ToList();
                points.Enqueue(new XElement(_pc + "ResultList",
                    new XElement(_pc + "DateTime", XmlConvert.ToString(from.ToUniversalTime(), XmlDateTimeSerializationMode.Utc)),
                    new XElement(_pc + "InsideSubtotal", records.Sum(r => r.iIn)),
                    new XElement(_pc + "OutsideSubtotal", bLine ? records.Sum(r => r.iOut) : records.Where(r => r.iStaySeconds >= iMinStay).Sum(r => r.iIn))));
            }
            int iToken;
            lock (_dicSearches)
            {
                iToken = ++_iLastToken;
                _dicSearches.Add(iToken, new KeyValuePair<string, Queue<XElement>>(szRuleType, points));
            }
            return Envelope(new XElement(_pc + "SearchPeopleCountResponse", new XElement(_pc + "SearchToken", iToken)));
        }

        /// <summary>
        /// At most five points a page: "Searching" while more follow, "End" on the last.
        /// </summary>
        private string NextPage(int iToken)
        {
            KeyValuePair<string, Queue<XElement>> search;
            List<XElement> page = new List<XElement>();
            lock (_dicSearches)
            {
                search = _dicSearches[iToken];
                while (page.Count < _iPageSize && search.Value.Count > 0)
                {
                    page.Add(search.Value.Dequeue());
                }
                if (search.Value.Count == 0)
                {
                    _dicSearches.Remove(iToken);
                }
            }
            return Envelope(new XElement(_pc + "GetPeopleCountResultResponse",
                new XElement(_pc + "RuleType", search.Key),
                new XElement(_pc + "State", search.Value.Count > 0 ? "Searching" : "End"),
                page));
        }

        private static string Envelope(XElement content)
        {
            return new XElement(_soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", _soap), new XElement(_soap + "Body", content)).ToString(SaveOptions.DisableFormatting);
        }
    }
}
