using System;
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Proxy.AlarmClient;
using Chat.Client;
using VideoOS.Platform.Proxy.Alarm;
using System.Linq;

namespace ZalmeMex.Data
{
    /// <summary>
    /// Class manged including interactions with the Milestone Data
    /// </summary>
    class MilestoneDataInteraction
    {
        /// <summary>
        /// One lock guards both the lazy creation of the instance and every callback, so only one
        /// alarm or chat message is handled at a time.
        /// </summary>
        private static object _csLock = new object();
        private static volatile MilestoneDataInteraction _objInstance = null;
        public delegate object MilestoneAlarmEvent(VideoOS.Platform.Messaging.Message message, FQID dest, FQID source);
        public event MilestoneAlarmEvent MilestoneAlarmNotify;
        /// <summary>
        /// Chat Notify about people counting.
        /// </summary>
        public event MilestoneAlarmEvent ChatNotify;
        private object _objAlarm = null; //  alarm server type
        private AlarmClientManager _objAlarmClientManager = null;
        private MessageCommunication _objMessageCommunication = null;
        private IAlarmClient _objAlarmClient = null;
        private List<Item> _camerasTemp = null;
        /// <summary>
        /// Prohibition create instance of this class outside.
        /// </summary>
        private MilestoneDataInteraction()
        {
            _camerasTemp = new List<Item>();
        }
        /// <summary>
        /// Runs only if the instance is collected; with the static field holding it, that does not
        /// happen while the process lives. If Init failed before the communication object was set,
        /// this would throw on a null reference.
        /// </summary>
        ~MilestoneDataInteraction()
        {
            _objMessageCommunication.UnRegisterCommunicationFilter(_objAlarm);
            _objAlarm = null;
        }
        /// <summary>
        /// Acquire singleton instance of this class.
        /// </summary>
        /// <returns>singleton Instance</returns>
        public static MilestoneDataInteraction GetInstance()
        {
            // Double-checked creation: the outer test skips the lock once the instance exists, and
            // the inner test stops a second thread that waited on the lock from building another
            // one.
            if (_objInstance == null)
            {
                lock (_csLock)
                {
                    if (_objInstance == null)
                    {
                        MilestoneDataInteraction objInstance = new MilestoneDataInteraction();
                        // Init runs before the field is set, so no other thread can get the
                        // instance before its alarm and chat handlers are registered.
                        objInstance.Init();
                        _objInstance = objInstance;
                    }
                }
            }
            return _objInstance;
        }
        /// <summary>
        /// Callback for Chat event 
        /// </summary>
        /// <param name="message">Message data</param>
        /// <param name="dest">dest</param>
        /// <param name="source">source</param>
        /// <returns></returns>
        private object fnChatCallBack(Message message, FQID dest, FQID source)
        {
            try
            {
                lock (_csLock)
                {
                    // Only chat messages whose type is the response string go on to subscribers;
                    // requests sent by SendChat carry a different type, so they are not echoed
                    // back.
                    if (message.Data != null)
                    {
                        ChatData tmp = message.Data as ChatData;
                        if (tmp == null)
                        {
                            VideoOS.Platform.EnvironmentManager.Instance.Log("ZalmeMex", true, "MilestoneDataInteraction fnChatCallBack()", "tmp == null", null);
                            return null;
                        }

                        // Equals on szType throws if szType is null; the catch below turns that
                        // into a log entry and a null result.
                        if (tmp.szType.Equals("PeopleCounting_Response"))
                        {
                            OnChat(message, dest, source);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VideoOS.Platform.EnvironmentManager.Instance.Log("ZalmeMex", true, "MilestoneDataInteraction fnChatCallBack()", ex.Message, null);
            }
            return null;
        }
        /// <summary>
        /// Callback for new alarm message
        /// </summary>
        /// <param name="message">alarm message</param>
        /// <param name="dest">FQID</param>
        /// <param name="source">FQID</param>
        /// <returns>object</returns>
        private object fnAlarmCallBack(Message message, FQID dest, FQID source)
        {
            try
            {
                lock (_csLock)
                {
                    //People counting only received alarm.
                    VideoOS.Platform.Data.Alarm receivedAlarm = message.Data as VideoOS.Platform.Data.Alarm;
                    // Messages without an Alarm payload are ignored, and only alarms whose event
                    // header message is exactly "PeopleCounting" are passed on.
                    if (receivedAlarm == null) return null;
                    if (receivedAlarm.EventHeader.Message == "PeopleCounting")
                    {
                        OnAlarm(message, dest, source);
                    }
                }
            }
            catch (Exception ex)
            {
                VideoOS.Platform.EnvironmentManager.Instance.Log("ZalmeMex", true, "MilestoneDataInteraction fnAlarmCallBack()", ex.Message, null);
            }
            return null;
        }
        /// <summary>
        /// Call this function to call function MilestoneAlarmNotify for notify alarm data to external class
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="dest">dest</param>
        /// <param name="source">source</param>
        private void OnAlarm(Message message, FQID dest, FQID source)
        {
            // Subscribers run inside the callback's lock, so a handler that blocks also holds back
            // every later alarm and chat message.
            if (MilestoneAlarmNotify != null)
            {
                MilestoneAlarmNotify(message, dest, source);
            }
        }
        /// <summary>
        /// Call this function to call function ChatNotify for notify alarm data to external class
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="dest">dest</param>
        /// <param name="source">source</param>
        private void OnChat(Message message, FQID dest, FQID source)
        {
            if (ChatNotify != null)
            {
                ChatNotify(message, dest, source);
            }
        }
        /// <summary>
        /// Init callback
        /// </summary>
        private void Init()
        {
            try
            {
                // The communication manager for the master site must be started before Get returns
                // a usable object for the same server id.
                MessageCommunicationManager.Start(EnvironmentManager.Instance.MasterSite.ServerId);
                _objMessageCommunication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);
                _objAlarmClientManager = new AlarmClientManager();
                _objAlarmClient = _objAlarmClientManager.GetAlarmClient(EnvironmentManager.Instance.MasterSite.ServerId);
                //Register for new alarm
                _objAlarm = _objMessageCommunication.RegisterCommunicationFilter(this.fnAlarmCallBack
                                                   , new CommunicationIdFilter(MessageId.Server.NewAlarmIndication)
                                                   , null
                                                   , EndPointType.RecorderSender);

                //Register for new chat
                ChatClient.GetInstance().ChatEvent += fnChatCallBack;
            }
            catch (Exception)
            {
                // Every failure here is only logged, so the instance is still returned to callers
                // with whatever fields were set before the failure, possibly none.
                VideoOS.Platform.EnvironmentManager.Instance.Log("ZalmeMex", true, "MilestoneDataInteraction InitAlarm()", "Init exception", null);
            }
        }
        /// <summary>
        /// Get intraday history alarm from service
        /// </summary>
        /// <param name="lstCamera">list of camera used for people counting</param>
        /// <returns>List<List<EventLine>></returns>
        public List<List<EventLine>> GetIntradayHistoryAlarmFromService(List<Item> lstCamera)
        {
            try
            {
                List<List<EventLine>> lstReturned = new List<List<EventLine>>();
                // Each camera gets its own query and its own inner list, so the outer list keeps
                // the same order and count as lstCamera.
                foreach(Item cameraItem in lstCamera)
                {
                    DateTime startOfDay = DateTime.Today;
                    // ToUniversalTime returns a new value and the result is not kept, so
                    // startOfDay stays in local time; the filter below converts DateTime.Today
                    // itself.
                    startOfDay.ToUniversalTime();
                    // Takes every event since local midnight, shown in UTC, for this camera's
                    // name, newest first; a camera with no events still adds an empty list.
                    EventLine[] tmp = _objAlarmClient.GetEventLines(0, int.MaxValue, new EventFilter()
                    {
                        Conditions = new Condition[]
                    {
                        new Condition(){Operator= Operator.Equals, Target= Target.EventMessage, Value = "PeopleCounting" },
                        new Condition(){Operator= Operator.Equals, Target= Target.CameraName, Value = cameraItem.Name },
                        new Condition(){Operator= Operator.GreaterThan, Target= Target.TimeBegin, Value = DateTime.Today.ToUniversalTime() }
                    },
                        //Get newest data (Because People counting is special)
                        Orders = new OrderBy[] {
                    new OrderBy() { Order = Order.Descending, Target = Target.TimeBegin }
                }
                    });
                    List<EventLine> eventLines = new List<EventLine>();
                    eventLines.AddRange(tmp.ToList());
                    lstReturned.Add(eventLines);
                }
                return lstReturned;
            }
            catch (Exception)
            {
                VideoOS.Platform.EnvironmentManager.Instance.Log("ZalmeMex", true, "MilestoneDataInteraction GetIntradayHistoryAlarmFromService()", "Get intraday history alarm exception", null);
                // A failure for any camera throws away the results already gathered for the other
                // cameras and returns null.
                return null;
            }
        }
        /// <summary>
        /// Get cameras from milestone
        /// </summary>
        /// <returns>List<Item></returns>
        public List<Item> GetCameras()
        {
            try
            {
                // Get configuration item structure
                List<Item> lstItem = Configuration.Instance.GetItems(ItemHierarchy.SystemDefined);
                // The cache is cleared before the search so that the fallback returned on error
                // holds only cameras found in this search.
                _camerasTemp.Clear();
                // Create camera item structure
                List<Item> lstReturned = FindAllCameras(lstItem);
                return lstReturned;
            }
            catch (Exception)
            {
                VideoOS.Platform.EnvironmentManager.Instance.Log("ZalmeMex", true, "MilestoneDataInteraction GetCameras()", "Get list of camera exception", null);
                return null;
            }
        }
        /// <summary>
        /// Find all cameras include in the list item.
        /// </summary>
        /// <param name="lstItem">tree item to search camera</param>
        /// <returns>List camera include in lstItem</returns>
        private List<Item> FindAllCameras(List<Item> lstItem)
        {
            try
            {
                List<Item> lstReturned = new List<Item>();
                if (lstItem != null)
                {
                    //Get camera only
                    foreach (Item item in lstItem)
                    {
                        // A non-folder item is kept only when it is a camera. Folders are searched
                        // recursively instead, so cameras at any depth are found.
                        if (item.FQID.FolderType == FolderType.No && item.FQID.Kind == Kind.Camera)
                        {
                            lstReturned.Add(item);
                        }

                        if (item.FQID.FolderType != FolderType.No)
                        {
                            List<Item> itemTemp = FindAllCameras(item.GetChildren());
                            if (itemTemp != null && itemTemp.Count > 0)
                            {
                                lstReturned.AddRange(itemTemp);
                                // The fallback cache gets only cameras found below folders, never
                                // ones taken directly from the top-level list.
                                _camerasTemp.AddRange(itemTemp);
                            }
                        }
                    }
                    return lstReturned;
                }
                else
                {
                    // A null child list gives null here; the caller above treats that the same as
                    // finding no cameras.
                    return null;
                }
            }
            catch (Exception)
            {
                //Exception => Default return value;
                return _camerasTemp;
            }
        }
        /// <summary>
        /// Send command request.Structure of command is [Command "string of XML data"]
        /// </summary>
        /// <param name="szIp">server receive message</param>
        /// <param name="szData">Data sent to server.</param>
        public void SendChat(string szIp, string szData)
        {
            try
            {
                ChatData chatData = new ChatData();
                chatData.szIp = szIp;
                chatData.szData = szData;
                // The request type differs from the response type that fnChatCallBack accepts,
                // which keeps requests and responses apart on the shared chat channel.
                chatData.szType = "PeopleCounting_Request";
                ChatClient.GetInstance().OnClickSend(chatData);
            }
            catch (Exception)
            {
                VideoOS.Platform.EnvironmentManager.Instance.Log("ZalmeMex", true, "MilestoneDataInteraction ChatISAPI()", "unable to send", null);
                return;
            }
        }
    }
}
