using Chat.Client;
using DHPeopleCounting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Proxy.Alarm;
using ZalmeMex.Conditions;
using ZalmeMex.Data;
using ZalmeMex.Tab;
using Message = VideoOS.Platform.Messaging.Message;

namespace ZalmeMex.Display
{
    /// <summary>
    /// People counting view: the history table of the last search and the real-time list of
    /// people counting events
    /// </summary>
    public partial class DisplayUserControl : ViewItemUserControl
    {
        private const string _szTimeFormat = "yyyy/MM/dd HH:mm:ss";

        private object _objSearchDataReceiver = null;

        /// <summary>
        /// Latest conditions of the side panel; its cameras filter the alarms
        /// </summary>
        private SCWorkSpaceSidePanelUserControl.ConditionsParam _struConditionsParam = new SCWorkSpaceSidePanelUserControl.ConditionsParam();

        public DisplayUserControl()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            _objSearchDataReceiver = EnvironmentManager.Instance.RegisterReceiver(
                new MessageReceiver(fnHandleSearchPeopleCountData),
                new MessageIdFilter(PluginIntenalData.SearchPeopleCountData));
            base.Init();
        }

        public override void Close()
        {
            if (_objSearchDataReceiver != null)
            {
                EnvironmentManager.Instance.UnRegisterReceiver(_objSearchDataReceiver);
                _objSearchDataReceiver = null;
            }
            base.Close();
        }

        /// <summary>
        /// Search results of the side panel: a later message replaces the table
        /// </summary>
        private object fnHandleSearchPeopleCountData(Message message, FQID dest, FQID source)
        {
            PeopleCountingDataAndParams peopleCountingDataAndParams = message.Data as PeopleCountingDataAndParams;
            if (peopleCountingDataAndParams != null)
            {
                RunOnUiThread(() => ShowHistoryTable(peopleCountingDataAndParams));
            }
            return null;
        }

        /// <summary>
        /// 当前视图窗口改变事件
        /// </summary>
        /// <param name="enumCurTab">当前视图窗口类型</param>
        public void fnHandleTabChangedEvent(SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance.CurrentTab enumCurTab)
        {
            RunOnUiThread(() =>
            {
                // The lists stay visible and swap by z-order: a list whose columns are rebuilt while hidden loses its header under Mono.
                bool bRealtime = enumCurTab == SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance.CurrentTab.Realtime;
                (bRealtime ? RealtimeListView : HistoryListView).BringToFront();
            });
        }

        /// <summary>
        /// Keeps the conditions and lists today's events of the selected cameras, newest first
        /// </summary>
        public void fnHandleConditionsParamChangedAlarm(SCWorkSpaceSidePanelUserControl.ConditionsParam struParam)
        {
            RunOnUiThread(() =>
            {
                _struConditionsParam = struParam;
                List<List<EventLine>> lstEventLines = MilestoneDataInteraction.GetInstance().GetIntradayHistoryAlarmFromService(struParam.lstSelectedCamera);
                RealtimeListView.Items.Clear();
                if (lstEventLines == null)
                {
                    return;
                }
                foreach (EventLine eventLine in lstEventLines.SelectMany(l => l).OrderByDescending(l => l.Timestamp))
                {
                    RealtimeListView.Items.Add(new ListViewItem(new string[] { eventLine.CameraName, eventLine.Timestamp.ToLocalTime().ToString(_szTimeFormat), eventLine.Message }));
                }
            });
        }

        /// <summary>
        /// A people counting alarm of a selected camera goes to the top of the real-time list
        /// </summary>
        public object fnHandleMilestoneAlarmCallBack(Message message, FQID dest, FQID source)
        {
            Alarm alarm = message.Data as Alarm;
            RunOnUiThread(() =>
            {
                List<Item> lstSelectedCamera = _struConditionsParam.lstSelectedCamera;
                if (lstSelectedCamera != null && lstSelectedCamera.Exists(c => c.FQID.Equals(alarm.EventHeader.Source.FQID)))
                {
                    InsertRealtimeRow(alarm.EventHeader.Source.Name, alarm.EventHeader.Timestamp, alarm.EventHeader.Message);
                }
            });
            return null;
        }

        /// <summary>
        /// A people counting chat response goes to the top of the real-time list
        /// </summary>
        public object fnHandleMilestoneChatCallBack(Message message, FQID dest, FQID source)
        {
            ChatData chatData = message.Data as ChatData;
            RunOnUiThread(() => InsertRealtimeRow(chatData.szIp, DateTime.Now, chatData.szData));
            return null;
        }

        /// <summary>
        /// One column per camera, one row per time bucket: people entered, or exited
        /// </summary>
        private void ShowHistoryTable(PeopleCountingDataAndParams peopleCountingDataAndParams)
        {
            SCWorkSpaceSidePanelUserControl.ConditionsParam struParam = peopleCountingDataAndParams.conditionParams;
            List<SCWorkSpaceSidePanelUserControl.DataMap> lstDataMap = peopleCountingDataAndParams.peopleCountingData;
            // Region counting keeps its stay counts in iEnter, whatever the statistics type.
            bool bEnter = struParam.enumActionType == SCWorkSpaceSidePanelUserControl.ActionType.Enter
                || struParam.ruleTypeStr == DeviceMessageXML.GetPeopleCountSendMsg.RuleTypeRegional;

            TitleLabel.Text = string.Format("{0} - {1} - {2}    {3} ~ {4}", struParam.ruleTypeStr, struParam.reportTypeStr, struParam.actionTypeStr,
                struParam.startTime.ToString("yyyy/MM/dd HH:mm"), struParam.endTime.ToString("yyyy/MM/dd HH:mm"));

            HistoryListView.BeginUpdate();
            HistoryListView.Items.Clear();
            HistoryListView.Columns.Clear();
            HistoryListView.Columns.Add("Time", 120);
            foreach (SCWorkSpaceSidePanelUserControl.DataMap dataMap in lstDataMap)
            {
                HistoryListView.Columns.Add(struParam.lstSelectedCamera[dataMap.iIndex].Name, 120);
            }
            // Every camera's buckets are made for the same range, so they line up by index.
            for (int i = 0; lstDataMap.Count > 0 && i < lstDataMap[0].lstPeopleCountingData.Count; i++)
            {
                ListViewItem row = new ListViewItem(lstDataMap[0].lstPeopleCountingData[i].dateTimeStr);
                foreach (SCWorkSpaceSidePanelUserControl.DataMap dataMap in lstDataMap)
                {
                    SCWorkSpaceSidePanelUserControl.PeopleCountingData bucket = dataMap.lstPeopleCountingData[i];
                    row.SubItems.Add((bEnter ? bucket.iEnter : bucket.iExit).ToString());
                }
                HistoryListView.Items.Add(row);
            }
            HistoryListView.EndUpdate();
        }

        private void InsertRealtimeRow(string szCamera, DateTime time, string szMessage)
        {
            RealtimeListView.Items.Insert(0, new ListViewItem(new string[] { szCamera, time.ToLocalTime().ToString(_szTimeFormat), szMessage }));
        }

        /// <summary>
        /// A call that arrives off the UI thread is passed to it
        /// </summary>
        private void RunOnUiThread(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
