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
        RecorderSender
    }

    /// <summary>
    /// One message channel to each event server that has been started.
    /// </summary>
    public static class MessageCommunicationManager
    {
        private static readonly Dictionary<ServerId, MessageCommunication> _dicCommunications = new Dictionary<ServerId, MessageCommunication>();

        /// <summary>
        /// Only adds an in-process channel, keyed by the ServerId instance because ServerId here
        /// has no equality of its own, where the SDK's Start connects to that server's event
        /// server.
        /// </summary>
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
        private readonly MessageReceivers _objFilters = new MessageReceivers();

        public object RegisterCommunicationFilter(MessageReceiver receiver, CommunicationIdFilter filter, object related, EndPointType endPointType)
        {
            return _objFilters.Register(filter, receiver);
        }

        public void UnRegisterCommunicationFilter(object registration)
        {
            _objFilters.UnRegister(registration);
        }

        /// <summary>
        /// Hands the message at once, on this thread, to this process's filters for its id, where
        /// the SDK sends it through the event server to its subscribers.
        /// </summary>
        public void TransmitMessage(Message message)
        {
            _objFilters.Send(message, null, null);
        }
    }

    /// <summary>
    /// Receivers by message id: a message is handed at once, on the caller's thread, to each one
    /// registered for its id.
    /// </summary>
    internal class MessageReceivers
    {
        private readonly List<KeyValuePair<string, MessageReceiver>> _lstReceivers = new List<KeyValuePair<string, MessageReceiver>>();

        public object Register(MessageIdFilter filter, MessageReceiver receiver)
        {
            var registration = new KeyValuePair<string, MessageReceiver>(filter.MessageId, receiver);
            lock (_lstReceivers)
            {
                _lstReceivers.Add(registration);
            }
            return registration;
        }

        public void UnRegister(object registration)
        {
            lock (_lstReceivers)
            {
                _lstReceivers.Remove((KeyValuePair<string, MessageReceiver>)registration);
            }
        }

        public void Send(Message message, FQID destination, FQID sender)
        {
            List<MessageReceiver> lstReceivers;
            lock (_lstReceivers)
            {
                lstReceivers = _lstReceivers.Where(r => r.Key == message.MessageId).Select(r => r.Value).ToList();
            }
            foreach (MessageReceiver receiver in lstReceivers)
            {
                receiver(message, destination, sender);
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
