// Stand-in for the host's SDK (VideoOS.Platform.Messaging): the host program can't run here.
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Platform.Messaging
{
    public delegate object MessageReceiver(Message message, FQID destination, FQID sender);

    public class Message
    {
        public Message(string szMessageId, object data)
        {
            MessageId = szMessageId;
            Data = data;
        }

        public string MessageId { get; private set; }
        public object Data { get; private set; }
    }

    public class MessageIdFilter
    {
        public MessageIdFilter(string szMessageId)
        {
            MessageId = szMessageId;
        }

        public string MessageId { get; private set; }
    }

    public class CommunicationIdFilter : MessageIdFilter
    {
        public CommunicationIdFilter(string szMessageId) : base(szMessageId)
        {
        }
    }

    public static class MessageId
    {
        public static class Server
        {
            public const string NewAlarmIndication = "Server.NewAlarmIndication";
        }
    }

    public enum EndPointType
    {
        Client,
        Server,
        RecorderSender
    }

    /// <summary>
    /// One message channel to each event server that has been started.
    /// </summary>
    public static class MessageCommunicationManager
    {
        private static readonly Dictionary<ServerId, MessageCommunication> _dicCommunications = new Dictionary<ServerId, MessageCommunication>();

        public static void Start(ServerId serverId)
        {
            lock (_dicCommunications)
            {
                if (!_dicCommunications.ContainsKey(serverId))
                {
                    _dicCommunications.Add(serverId, new MessageCommunication());
                }
            }
        }

        /// <summary>
        /// Null for a server that was not started.
        /// </summary>
        public static MessageCommunication Get(ServerId serverId)
        {
            lock (_dicCommunications)
            {
                MessageCommunication objCommunication;
                _dicCommunications.TryGetValue(serverId, out objCommunication);
                return objCommunication;
            }
        }
    }

    /// <summary>
    /// The channel to an event server: what it transmits reaches every filter registered for the
    /// message's id.
    /// </summary>
    public class MessageCommunication
    {
        private readonly List<KeyValuePair<string, MessageReceiver>> _lstFilters = new List<KeyValuePair<string, MessageReceiver>>();

        public object RegisterCommunicationFilter(MessageReceiver receiver, CommunicationIdFilter filter, object related, EndPointType endPointType)
        {
            var registration = new KeyValuePair<string, MessageReceiver>(filter.MessageId, receiver);
            lock (_lstFilters)
            {
                _lstFilters.Add(registration);
            }
            return registration;
        }

        public void UnRegisterCommunicationFilter(object registration)
        {
            lock (_lstFilters)
            {
                _lstFilters.Remove((KeyValuePair<string, MessageReceiver>)registration);
            }
        }

        public void TransmitMessage(Message message)
        {
            List<MessageReceiver> lstReceivers;
            lock (_lstFilters)
            {
                lstReceivers = _lstFilters.Where(f => f.Key == message.MessageId).Select(f => f.Value).ToList();
            }
            foreach (MessageReceiver receiver in lstReceivers)
            {
                receiver(message, null, null);
            }
        }
    }

    public class DriverCommandData
    {
        public string Command { get; set; }
        public string Parameter { get; set; }
        public object SyncObject { get; set; }
    }

    public class DriverResponseData
    {
        public bool Success { get; set; }
        public string Response { get; set; }
        public object SyncObject { get; set; }
    }
}
