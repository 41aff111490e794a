/*
 * Defines the XML shapes of the SOAP 1.2 people-count exchange with a camera and turns them to and
 * from text. A search takes two steps. A GetPeopleCountStart envelope is answered by a
 * RecvTokenMsg carrying a token, and each GetPeopleCountContinue envelope sends that token back
 * and gets one RecvPeopleListMsg page. SerializeXml writes any request envelope, and
 * DeserializeXml reads a reply when given its envelope type. Each message nests Envelope, Body and
 * payload classes whose attributes put elements in either the soap or the people-count namespace.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DHPeopleCounting
{
    /// <summary>
    /// SOAP 1.2 messages exchanged with the counting cameras
    /// </summary>
    public class DeviceMessageXML
    {
        /// <summary>
        /// Envelope and Body elements are bound to this namespace through the XmlRoot and XmlType
        /// attributes below.
        /// </summary>
        public const string SoapNamespace = "http://www.w3.org/2003/05/soap-envelope";
        /// <summary>
        /// Payload classes are bound to this namespace; reply elements in any other namespace are
        /// skipped by the serializer, leaving those fields null or zero.
        /// </summary>
        public const string PeopleCountNamespace = "urn:ZalmeMex:PeopleCount";

        /// <summary>
        /// Time text of the camera; the caller passes UTC values
        /// </summary>
        public static string GetDateTimeString(DateTime dateTime)
        {
            // The Z is written literally with no conversion, so hour 9 minute 5 prints as
            // T09:05:00Z whatever the value's Kind; InvariantCulture keeps the ':' separators and
            // the Gregorian calendar.
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// XML text of a message, without declaration
        /// </summary>
        public static string SerializeXml(object obj)
        {
            // The prefixes only choose the names written; each element's namespace still comes
            // from the attributes on its class.
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("s", SoapNamespace);
            namespaces.Add("pc", PeopleCountNamespace);
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                // Omitting the declaration keeps out the <?xml?> line, which a StringWriter target
                // would mark as utf-16.
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    // The serializer is built from the runtime type, so any envelope class can be
                    // passed; a null obj throws here.
                    new XmlSerializer(obj.GetType()).Serialize(xmlWriter, obj, namespaces);
                }
                // Read after the XmlWriter's using block, whose dispose flushes everything into
                // the StringWriter.
                return writer.ToString();
            }
        }

        /// <summary>
        /// Message read from its XML text
        /// </summary>
        public static object DeserializeXml(string szXml, Type type)
        {
            using (StringReader reader = new StringReader(szXml))
            {
                // The caller casts the result to type; text whose root is not Envelope in the soap
                // namespace throws InvalidOperationException.
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary>
        /// Rule names on the wire
        /// </summary>
        public class PeopleCountMetadata
        {
            /// <summary>
            /// RuleType values as they appear in the XML.
            /// </summary>
            public const string RuleTypeLine = "NumberStat";
            public const string RuleTypeRegional = "ManNumDetection";
        }

        /// <summary>
        /// Requests to the camera
        /// </summary>
        public class GetPeopleCountSendMsg
        {
            /// <summary>
            /// The rule combo box's item text of region counting
            /// </summary>
            public const string RuleTypeRegional = "Region Counting";
            /// <summary>
            /// ReportType values sent with a search.
            /// </summary>
            public const string ReportTypeDay = "Day";
            public const string ReportTypeMonth = "Month";

            /// <summary>
            /// Starts a search; the reply carries its token
            /// </summary>
            public class GetPeopleCountStart
            {
                [XmlRoot(Namespace = SoapNamespace)]
                public class Envelope
                {
                    /// <summary>
                    /// Body has no attribute of its own, so it takes the Envelope's soap namespace.
                    /// </summary>
                    public EnvelopeBody Body;
                }

                [XmlType(Namespace = SoapNamespace)]
                public class EnvelopeBody
                {
                    [XmlElement(Namespace = PeopleCountNamespace)]
                    public SearchPeopleCount SearchPeopleCount;
                }

                [XmlType(Namespace = PeopleCountNamespace)]
                public class SearchPeopleCount
                {
                    /// <summary>
                    /// Filled with text from GetDateTimeString.
                    /// </summary>
                    public string StartTime;
                    public string EndTime;
                    public string RuleType;
                    public string ReportType;
                    /// <summary>
                    /// As bytes, channel and MinStayTime can only hold 0 to 255.
                    /// </summary>
                    public byte channel;
                    public byte MinStayTime;
                }
            }

            /// <summary>
            /// Asks for the next page of a search
            /// </summary>
            public class GetPeopleCountContinue
            {
                [XmlRoot(Namespace = SoapNamespace)]
                public class Envelope
                {
                    public EnvelopeBody Body;
                }

                [XmlType(Namespace = SoapNamespace)]
                public class EnvelopeBody
                {
                    [XmlElement(Namespace = PeopleCountNamespace)]
                    public GetPeopleCountResult GetPeopleCountResult;
                }

                [XmlType(Namespace = PeopleCountNamespace)]
                public class GetPeopleCountResult
                {
                    /// <summary>
                    /// Carries the token taken from SearchPeopleCountResponse.
                    /// </summary>
                    public int SearchToken;
                }
            }
        }

        /// <summary>
        /// Replies of the camera
        /// </summary>
        public class GetPeopleCountRecvMsg
        {
            /// <summary>
            /// Reply to a search start
            /// </summary>
            public class RecvTokenMsg
            {
                [XmlRoot(Namespace = SoapNamespace)]
                public class Envelope
                {
                    public EnvelopeBody Body;
                }

                [XmlType(Namespace = SoapNamespace)]
                public class EnvelopeBody
                {
                    [XmlElement(Namespace = PeopleCountNamespace)]
                    public SearchPeopleCountResponse SearchPeopleCountResponse;
                }

                [XmlType(Namespace = PeopleCountNamespace)]
                public class SearchPeopleCountResponse
                {
                    public int SearchToken;
                }
            }

            /// <summary>
            /// One page of results; State is "Searching" while more pages follow and "End" on
            /// the last
            /// </summary>
            public class RecvPeopleListMsg
            {
                [XmlRoot(Namespace = SoapNamespace)]
                public class Envelope
                {
                    public EnvelopeBody Body;
                }

                [XmlType(Namespace = SoapNamespace)]
                public class EnvelopeBody
                {
                    [XmlElement(Namespace = PeopleCountNamespace)]
                    public GetPeopleCountResultResponse GetPeopleCountResultResponse;
                }

                [XmlType(Namespace = PeopleCountNamespace)]
                public class GetPeopleCountResultResponse
                {
                    public string RuleType;
                    public string State;
                    /// <summary>
                    /// Each point is a repeated ResultList sibling with no wrapping element; a page
                    /// with no points leaves the array null.
                    /// </summary>
                    [XmlElement("ResultList")]
                    public PeopleCountPoint[] ResultList;
                }

                [XmlType(Namespace = PeopleCountNamespace)]
                public class PeopleCountPoint
                {
                    public DateTime DateTime;
                    public int InsideSubtotal;
                    public int OutsideSubtotal;
                }
            }
        }
    }
}
