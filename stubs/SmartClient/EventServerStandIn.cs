// Host example: stands in for the event server, which can't be had here. Every record of the site
// is a PeopleCounting event of its camera; one due after the start is logged and transmitted as
// an alarm when its time comes. It also stands in for the counting service's chat replies: each
// chat response of the site due after the start goes through the chat stand-in when its time comes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Chat.Client;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Proxy.Alarm;
using VideoOS.Platform.Proxy.AlarmClient;
using Message = VideoOS.Platform.Messaging.Message;

namespace SmartClient
{
    public class EventServerStandIn
    {
        private readonly List<Site.Record> _lstPending;
        private readonly List<Site.ChatResponse> _lstPendingChats;
        private readonly Timer _objTimer = new Timer { Interval = 1000 };

        public EventServerStandIn(Site site)
        {
            lock (AlarmClientManager.EventLog)
            {
                AlarmClientManager.EventLog.Clear();
            }
            foreach (Site.Record record in site.Records.Where(r => r.Time <= DateTime.Now))
            {
                Log(record);
            }
            _lstPending = site.Records.Where(r => r.Time > DateTime.Now).ToList();
            _lstPendingChats = site.ChatResponses.Where(c => c.Time > DateTime.Now).ToList();
            MessageCommunicationManager.Start(EnvironmentManager.Instance.MasterSite.ServerId);
            _objTimer.Tick += fnHandleTimerTick;
            _objTimer.Start();
        }

        public void Close()
        {
            _objTimer.Stop();
        }

        private void fnHandleTimerTick(object sender, EventArgs e)
        {
            foreach (Site.Record record in _lstPending.Where(r => r.Time <= DateTime.Now).ToList())
            {
                _lstPending.Remove(record);
                Log(record);
                Alarm alarm = new Alarm
                {
                    EventHeader = new EventHeader
                    {
                        Message = "PeopleCounting",
                        Source = new EventSource { Name = record.Camera.Name, FQID = record.Camera.FQID },
                        Timestamp = record.Time.ToUniversalTime()
                    }
                };
                MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId).TransmitMessage(new Message(MessageId.Server.NewAlarmIndication, alarm));
            }
            foreach (Site.ChatResponse chat in _lstPendingChats.Where(c => c.Time <= DateTime.Now).ToList())
            {
                _lstPendingChats.Remove(chat);
                ChatClient.GetInstance().OnClickSend(new ChatData { szIp = chat.szFrom, szData = chat.szText, szType = "PeopleCounting_Response" });
            }
        }

        private static void Log(Site.Record record)
        {
            lock (AlarmClientManager.EventLog)
            {
                AlarmClientManager.EventLog.Add(new EventLine { Message = "PeopleCounting", CameraName = record.Camera.Name, Timestamp = record.Time.ToUniversalTime() });
            }
        }
    }
}
