/*
 * Builds people-counting search conditions from the panel's controls and camera picks, asks each
 * chosen camera for counts, and merges the replies into time buckets. A search runs from the
 * Search or OK button through SendGetPeopleCountingRequest, which makes one DataMap per camera and
 * posts a start request to each. Replies come back through DeviceResponseReceiver, which Init
 * registers and Close unregisters. The receiver follows each camera's search token page by page
 * and fills that camera's buckets. When every asked camera has its last page, one message carries
 * all buckets and the conditions. Condition edits refresh _struConditionsParam and raise
 * ConditionsChangedNotify.
 */
using DHPeopleCounting;
using ZalmeMex.Data;
using ZalmeMex.Resources;
using ZalmeMex.Tab;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VideoOS.ConfigurationAPI;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Login;
using VideoOS.Platform.Messaging;
using Message = VideoOS.Platform.Messaging.Message;

namespace ZalmeMex.Conditions
{
    public partial class SCWorkSpaceSidePanelUserControl : SidePanelUserControl
    {
        /// <summary>
        /// 最大可选的相机数量
        /// </summary>
        private const int _iSelectedCamreaMaxNum = 20;

        /// <summary>
        /// The device endpoint for every request in this control: start searches and page requests
        /// alike send "POST:" plus this path as the driver command.
        /// </summary>
        public static readonly String GetPeopleCountingDataURL = "onvif/PrivateExt_service";

        /// <summary>
        /// 报表类型
        /// </summary>
        public static readonly String DailyReport = "Daily Report";
        /// <summary>
        /// Compared against ReportTypeComboBox.SelectedItem throughout the control, so these
        /// strings must stay identical to the combo box items set in the designer; any other
        /// selection matches neither branch.
        /// </summary>
        public static readonly String MonthlyReport = "Monthly Report";
        public static readonly String YearlyReport = "Yearly Report";

        /// <summary>
        /// 统计类型
        /// </summary>
        public static readonly String RegionalRuleType = "Regional Count";
        public static readonly String LineRuleType = "Line Count";

        /// <summary>
        /// Holds each token RegisterReceiver returns in Init, so Close can hand every one back to
        /// UnRegisterReceiver and stop replies reaching this control.
        /// </summary>
        private List<object> _messageRegistrationObjects = new List<object>();

        /// <summary>
        /// Set by InitLstAllCameraPeopleCountingData from the picked range, as full date and minute
        /// for a daily report and date only for a monthly one; used as the axis title of the result
        /// built after a final page.
        /// </summary>
        private string axisXTitle = string.Empty;

        /// <summary>
        /// Line-rule points, appended as each page arrives, for every camera of the current search.
        /// They are not merged by key, so two cameras that report the same hour add two entries
        /// with the same key. SendGetPeopleCountingRequest empties both lists.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, int>> peopleInList = new ObservableCollection<KeyValuePair<string, int>>();

        /// <summary>
        /// Exit counterpart of peopleInList, filled from OutsideSubtotal of the same points in the
        /// same order.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, int>> peopleOutList = new ObservableCollection<KeyValuePair<string, int>>();

        /// <summary>
        /// Regional-rule series keyed like the buckets. Each key starts at zero and a matching
        /// point replaces its value in place, so the key order set by
        /// InitLstAllCameraPeopleCountingData is kept.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, int>> peopleGreater0List = new ObservableCollection<KeyValuePair<string, int>>();

        /// <summary>
        /// Series of people who stayed at least the residence time. The final page pairs it by
        /// position with peopleGreater0List, so the two lists must keep the same keys in the same
        /// order.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, int>> peopleGreaterLimitList = new ObservableCollection<KeyValuePair<string, int>>();

        /// <summary>
        /// One DataMap for each camera that a request was actually built for in the current search.
        /// The receiver finds a reply's entry here by reference, and the search counts as finished
        /// only when every entry has its flag set.
        /// </summary>
        private List<DataMap> _lstAllCameraPeopleCountingData = new List<DataMap>();

        /// <summary>
        /// Per-camera result holder. iIndex is the camera's position in the selection, and
        /// isReceiveDataFinish turns true after that camera's last page. It travels as the
        /// requests' SyncObject, so a reply finds its camera, its search and its search token.
        /// </summary>
        public class DataMap
        {
            public int iIndex = 0;
            public bool isReceiveDataFinish = false;
            /// <summary>
            /// Filled with zeroed buckets before the request goes out; the receiver only updates
            /// buckets whose dateTimeStr equals a point's local time text.
            /// </summary>
            public List<PeopleCountingData> lstPeopleCountingData = null;
            public Item cameraItem = null;
            /// <summary>
            /// Zero until the device's first reply; every page request for this camera then sends
            /// it back.
            /// </summary>
            public int iSearchToken = 0;
        }

        /// <summary>
        /// One time bucket of one camera. For a line rule it holds the entered and exited counts.
        /// For a regional rule, iEnter holds the count of people who stayed at least the residence
        /// time.
        /// </summary>
        public class PeopleCountingData
        {
            public int iEnter = 0;           //进入人数
            public int iExit = 0;            //离开人数
            public int iPass = 0;            //经过人数（包含进入和离开）
            public DateTime struStartTime;   //时间段统计-起始时间（精确到小时）或 按天统计-起始时间（精确到时分秒）
            public DateTime struEndTime;     //时间段统计-终止时间（精确到小时）或 按天统计-终止时间（精确到时分秒）
            /// <summary>
            /// Bucket key, "MM/dd HH:mm" for a daily report and "MM/dd" for a monthly one; the
            /// receiver finds buckets only through this exact string.
            /// </summary>
            public string dateTimeStr;
        }

        /// <summary>
        /// Starts false and is cleared again while a final page is merged, so regional points on
        /// these paths are written to peopleGreaterLimitList.
        /// </summary>
        private bool _isNeedSearchAgain { get; set; }

        /// <summary>
        /// 已经初始化过状态标志，避免其他页面初始化已经被初始化过的用户控件。
        /// </summary>
        private bool _bReportTypePanelState = true;

        /// <summary>
        /// 判断相机列表显示区域是否正在显示
        /// </summary>
        private bool _bCameraListAreaState = false;

        /// <summary>
        /// 判断区域列表显示区域是否正在显示
        /// </summary>
        private bool _bAreaState = false;

        /// <summary>
        /// 缓存可选择的相机数量
        /// </summary>
        private List<Item> _lstServerCamera = new List<Item>();

        /// <summary>
        /// 报表类型
        /// </summary>
        public enum ReportType : byte
        {
            /// <summary>
            /// UpdateConditionsParam maps the report combo box's SelectedIndex to these values in
            /// declared order, 0 to Day, 1 to Week and so on.
            /// </summary>
            Day = 0,   // 日报表
            Week = 1,  // 周报表
            Month = 2, // 月报表
            Year = 3,  // 年报表
        };

        /// <summary>
        /// 统计类型枚举
        /// </summary>
        public enum ActionType : byte
        {
            /// <summary>
            /// Set from StatisticsTypeComboBox's index: 0 gives Enter and 1 gives Exit.
            /// </summary>
            Enter = 0, // 进入
            Exit = 1,  // 离开
        };

        /// <summary>
        /// The cameras the user picked, in picking order. UpdateConditionsParam stores this same
        /// list object in _struConditionsParam, so later edits show through wherever that field has
        /// been copied. The request loop also uses this order for DataMap.iIndex.
        /// </summary>
        private List<Item> _lstSelectedCamera = new List<Item>();

        /// <summary>
        /// 侧边栏状态变化回调函数
        /// </summary>
        /// <param name="struParam">当前侧边栏状态数据</param>
        public delegate void ConditionsChangedAlarmEvent(ConditionsParam struParam);

        /// <summary>
        /// 参数结构体
        /// </summary>
        public struct ConditionsParam
        {
            /// <summary>
            /// Copied from the report combo box index by UpdateConditionsParam; an index outside 0
            /// to 3 leaves the earlier value, which starts as Day.
            /// </summary>
            public ReportType enumReportType;
            public ActionType enumActionType;
            public DateTime struTime;
            /// <summary>
            /// Null until UpdateConditionsParam first runs, and after that the same list object as
            /// _lstSelectedCamera.
            /// </summary>
            public List<Item> lstSelectedCamera;
            /// <summary>
            /// Taken straight from the pickers, in local time; the requests send the UTC form of
            /// these values.
            /// </summary>
            public DateTime startTime;
            public DateTime endTime;

            public int residenceTime;

            /// <summary>
            /// The three strings copy the combo boxes' Text, so they hold whatever the box shows,
            /// typed text included, and not only list items.
            /// </summary>
            public string reportTypeStr;
            public string actionTypeStr;
            public string ruleTypeStr;
        };

        /// <summary>
        /// A struct, so OnAlarm hands each subscriber a copy and the outgoing message gets a copy
        /// as well. The camera list inside is still the one shared list object.
        /// </summary>
        private ConditionsParam _struConditionsParam = new ConditionsParam();

        /// <summary>
        /// Taken only by SearchTextBox_TextChanged around the rebuild of the camera pick list.
        /// </summary>
        private object _csSearchLock = new object();

        /// <summary>
        /// Configuration API client, logged in from the constructor with the master site's address,
        /// port and current credentials. The area panel uses it to walk the camera group tree.
        /// </summary>
        ConfigAPIClient.ConfigApiClient client = new ConfigAPIClient.ConfigApiClient();

        /// <summary>
        /// 构造函数。向界面添加事件
        /// </summary>
        public SCWorkSpaceSidePanelUserControl()
        {
            // Must run first, since every later line in the constructor sets properties on the
            // designer's controls.
            InitializeComponent();

            //设置初始状态,报表类型和区域设置不显示状态，设置相机与报表类型同时显示
            HideTableTypePanel();
            // Hides both pick panels at start. They share one location and size inside
            // CameraPanel, so at most one may show at a time.
            HideSelectCameraArea();
            HideSelectAreaArea();

            //设置控件的背景色
            StatisticsTypeComboBox.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            ReportTypeComboBox.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            SearchTextBox.BackColor = System.Drawing.Color.DarkGray;
            SelectCameraPanel.BackColor = System.Drawing.Color.DarkGray;
            SelectCameraTreeView.BackColor = System.Drawing.Color.DarkGray;
            ContextMenuStrip.Items[0].BackColor = System.Drawing.Color.FromArgb(40, 40, 40);

            //获取登陆信息
            LoginSettings loginSettings = LoginSettingsCache.GetLoginSettings(EnvironmentManager.Instance.MasterSite);

            // Host and port of the master site, with the current login's user name and password,
            // so the configuration client reaches the same server as the client itself.
            client.ServerAddress = EnvironmentManager.Instance.MasterSite.ServerId.ServerHostname;
            client.Serverport = EnvironmentManager.Instance.MasterSite.ServerId.Serverport;
            client.BasicUser = loginSettings.IsBasicUser;
            client.Username = EnvironmentManager.Instance.LoginNetworkCredential.UserName;
            client.Password = EnvironmentManager.Instance.LoginNetworkCredential.Password;

            // Called after all connection properties are set, so it starts with the complete
            // settings.
            client.Initialize();

            //隐藏区域按钮
            this.SelectAreaBtn.Visible = false;

            //初始化年月日时分秒精度
            this.startDateTimePicker.CustomFormat = "yyyy/MM/dd HH:mm";
            // Minute precision is shown because the daily buckets and the request times are read
            // from these values.
            this.endDateTimePicker.CustomFormat = "yyyy/MM/dd HH:mm";

            //初始化时间
            DateTime dateTime = DateTime.Now;
            //初始化结束时间为上一个整点
            this.endDateTimePicker.Value = dateTime.AddMinutes(-dateTime.Minute);
            //初始化开始时间为上一个整点的1小时前
            this.startDateTimePicker.Value = this.endDateTimePicker.Value.AddHours(-1);

            // Calls the handler directly to set the enabled state of the residence and statistics
            // boxes for the initial rule type; the handler ignores both arguments.
            this.ruleTypeCbx_SelectedIndexChanged(null, null);

            //初始化报表类型和区域设置不显示状态，设置相机与报表类型同时显示
            ShowTableTypePanel();
            // Ends with the report panel shown and both pick panels hidden, the state used when
            // the window is not the realtime tab.
            HideSelectCameraArea();
            HideSelectAreaArea();
        }

        #region 方法重写和事件通知

        /// <summary>
        /// Raised through OnAlarm after every condition refresh, carrying a copy of the current
        /// conditions.
        /// </summary>
        public event ConditionsChangedAlarmEvent ConditionsChangedNotify;

        /// <summary>
        /// The null check lets the control run with no subscriber; without it, raising the event
        /// would throw.
        /// </summary>
        private void OnAlarm()
        {
            if (ConditionsChangedNotify != null)
            {
                ConditionsChangedNotify(_struConditionsParam);
            }
        }
        #endregion

        #region 方法重写

        public override void Init()
        {
            // Every driver reply in the environment goes to DeviceResponseReceiver while this
            // registration lasts; a search started before Init gets its replies unhandled.
            _messageRegistrationObjects.Add(EnvironmentManager.Instance.RegisterReceiver(
             new MessageReceiver(DeviceResponseReceiver),
             new MessageIdFilter("Control.DriverResponse")));
            base.Init();
        }

        public override void Close()
        {
            // Unregisters every token and empties the list, so a later Init starts with no stale
            // registrations.
            foreach (var o in _messageRegistrationObjects)
            {
                EnvironmentManager.Instance.UnRegisterReceiver(o);
            }
            _messageRegistrationObjects.Clear();
            base.Close();
        }

        #endregion

        /// <summary>
        /// Builds the empty buckets one camera needs for the current report type and range, and
        /// resets the two regional series to the same keys at zero. A monthly range starting and
        /// ending at midnight two days apart gives Days = 2 and three buckets keyed MM/dd. A daily
        /// range of exactly 24 hours from 09:00 gives 25 hourly buckets. When the end comes before
        /// the start, the loop bound is negative and no buckets are made.
        /// </summary>
        public void InitLstAllCameraPeopleCountingData(List<PeopleCountingData> peopleCountingDataLst)
        {
            // The series keep one set of buckets, made anew for each camera of each search.
            peopleGreater0List.Clear();
            peopleGreaterLimitList.Clear();

            // A daily range longer than 24 hours makes no buckets, so every point of that reply
            // finds no bucket and is skipped.
            if ((string)this.ReportTypeComboBox.SelectedItem == DailyReport)
            {
                TimeSpan MaxDefaultQueryRange = endDateTimePicker.Value - startDateTimePicker.Value;
                if (MaxDefaultQueryRange.TotalHours > 24)
                {
                    return;
                }

                axisXTitle = startDateTimePicker.Value.ToString("yyyy/MM/dd HH:mm") + "-" + endDateTimePicker.Value.ToString("yyyy/MM/dd HH:mm");

                // Each hour from the start hour to the end hour gets a bucket, both ends included.
                // Start 09:40 and end 11:10 are counted from 09:00, so i runs 0..2 and yields keys
                // "05/01 09:00" to "05/01 11:00". Keys use "MM/dd HH:mm" and must match the
                // strings the receiver builds from ToLocalTime, or the lookup finds nothing.
                for (int i = 0; i <= (int)((endDateTimePicker.Value - startDateTimePicker.Value.Date.AddHours(startDateTimePicker.Value.Hour)).TotalHours); i++)
                {
                    peopleGreater0List.Add(new KeyValuePair<string, int>(new DateTime(startDateTimePicker.Value.Year, startDateTimePicker.Value.Month, startDateTimePicker.Value.Day, startDateTimePicker.Value.Hour, 0, 0).AddHours(i).ToString("MM/dd HH:mm"), 0));
                    peopleGreaterLimitList.Add(new KeyValuePair<string, int>(new DateTime(startDateTimePicker.Value.Year, startDateTimePicker.Value.Month, startDateTimePicker.Value.Day, startDateTimePicker.Value.Hour, 0, 0).AddHours(i).ToString("MM/dd HH:mm"), 0));
                    peopleCountingDataLst.Add(new PeopleCountingData() { dateTimeStr = new DateTime(startDateTimePicker.Value.Year, startDateTimePicker.Value.Month, startDateTimePicker.Value.Day, startDateTimePicker.Value.Hour, 0, 0).AddHours(i).ToString("MM/dd HH:mm") });
                }
                // Returns here so the daily path ends with its buckets in place; the monthly
                // branch below is only for the other report type.
                return;
            }
            else if ((string)this.ReportTypeComboBox.SelectedItem == MonthlyReport)
            {
                TimeSpan MaxDefaultQueryRange = endDateTimePicker.Value - startDateTimePicker.Value;
                // Ranges over 31 days make no buckets and leave axisXTitle as it was.
                if (MaxDefaultQueryRange.TotalDays > 31)
                {
                    return;
                }

                axisXTitle = startDateTimePicker.Value.ToString("yyyy/MM/dd") + "-" + endDateTimePicker.Value.ToString("yyyy/MM/dd");

                // Counts whole days only, then adds the day offset to the start time, so each key
                // is the start's month and day moved on by i days.
                for (int i = 0; i <= ((endDateTimePicker.Value - startDateTimePicker.Value).Days); i++)
                {
                    peopleGreater0List.Add(new KeyValuePair<string, int>(startDateTimePicker.Value.AddDays(i).ToString("MM/dd"), 0));
                    peopleGreaterLimitList.Add(new KeyValuePair<string, int>(startDateTimePicker.Value.AddDays(i).ToString("MM/dd"), 0));
                    peopleCountingDataLst.Add(new PeopleCountingData() { dateTimeStr = startDateTimePicker.Value.AddDays(i).ToString("MM/dd") });
                }
            }
        }

        /// <summary>
        /// Starts a search for every selected camera. The earlier results are dropped, the
        /// conditions are refreshed, and one DataMap with fresh buckets is made per camera. A start
        /// request is built for each camera, and all requests are posted after the loop. A camera
        /// whose request cannot be built is logged and left out of the search, so it never holds
        /// back completion.
        /// </summary>
        public void SendGetPeopleCountingRequest()
        {
            // Earlier results and points are dropped so that the list holds only the cameras
            // this search asks.
            this._lstAllCameraPeopleCountingData.Clear();
            peopleInList.Clear();
            peopleOutList.Clear();
            // Refreshes the conditions so the loop below reads the current selection; before the
            // first refresh lstSelectedCamera is null.
            UpdateConditionsParam();
            // One DataMap is made per selected camera that a request can be built for, in list
            // order. The requests are sent only after the loop, so even a camera that answers at
            // once finds every asked camera's entry in the list.
            List<DriverCommandData> lstDriverCommandData = new List<DriverCommandData>();
            // Walks the shared selection list. iIndex records the camera's place in that list, not
            // its place in _lstAllCameraPeopleCountingData, so the two differ once a camera is
            // skipped.
            for (int i = 0; i < this._struConditionsParam.lstSelectedCamera.Count; i++)
            {
                DriverCommandData driverCommandData = new DriverCommandData();

                Item item = this._struConditionsParam.lstSelectedCamera[i];

                DataMap dataMap = new DataMap();
                dataMap.iIndex = i;
                dataMap.cameraItem = item;
                dataMap.lstPeopleCountingData = new List<PeopleCountingData>();

                // Each call also clears and rebuilds the two regional series, so after the loop
                // they hold one set of zeroed keys for the whole search.
                InitLstAllCameraPeopleCountingData(dataMap.lstPeopleCountingData);

                DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart.Envelope searchPeopleMsg;

                try
                {
                    searchPeopleMsg = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart.Envelope
                    {
                        Body = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart.EnvelopeBody
                        {
                            SearchPeopleCount = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart.SearchPeopleCount()
                        }
                    };

                    // The device gets the range in UTC; the receiver turns point times back to
                    // local time before building keys, so they line up with the locally built
                    // bucket keys.
                    searchPeopleMsg.Body.SearchPeopleCount.StartTime = DHPeopleCounting.DeviceMessageXML.GetDateTimeString(startDateTimePicker.Value.ToUniversalTime());
                    searchPeopleMsg.Body.SearchPeopleCount.EndTime = DHPeopleCounting.DeviceMessageXML.GetDateTimeString(endDateTimePicker.Value.ToUniversalTime());

                    // Sends the regional rule type only when the selected item equals the
                    // library's regional name; any other selection, or none, sends the line rule
                    // type.
                    searchPeopleMsg.Body.SearchPeopleCount.RuleType = (string)ruleTypeCbx.SelectedItem == DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.RuleTypeRegional
                        ? DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeRegional : DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeLine;

                    // Anything other than a daily report, including no selection, asks for month
                    // granularity.
                    searchPeopleMsg.Body.SearchPeopleCount.ReportType = (string)ReportTypeComboBox.SelectedItem == DailyReport
                        ? DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.ReportTypeDay : DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.ReportTypeMonth;

                    string channelStr = string.Empty;

                    item.Properties.TryGetValue("Channel", out channelStr);

                    // The channel comes from the item's "Channel" property. If the property is
                    // missing, channelStr is null and Parse throws; the catch below logs it and
                    // sends nothing to this camera.
                    searchPeopleMsg.Body.SearchPeopleCount.channel = (byte)Int32.Parse(channelStr);

                    // Non-digits are stripped from the stay-time text, so "30S" becomes "30". The
                    // byte cast wraps anything above 255; for example, 300 becomes 44. Text with
                    // no digits makes Int32.Parse throw, which the catch logs.
                    var timeNumber = System.Text.RegularExpressions.Regex.Replace(residenceTimeCbx.Text, @"[^0-9]+", "");
                    searchPeopleMsg.Body.SearchPeopleCount.MinStayTime = (byte)Int32.Parse(timeNumber);

                    // Built last, so a failure in any earlier step skips this camera before a
                    // DataMap is listed for it.
                    driverCommandData.Parameter = DeviceMessageXML.SerializeXml(searchPeopleMsg);
                }
                catch(Exception ex)
                { 
                    EnvironmentManager.Instance.Log("ZalmeMex", true, "SCWorkSpaceSidePanelUserControl SendGetPeopleCountingRequest()", "No search sent to " + item.Name + ": " + ex.Message, ex);
                    // Skips to the next camera with no DataMap listed for this one, so the
                    // completion check never waits for it.
                    continue;
                }
                
                // Same endpoint for start and page requests; the XML body tells the device which
                // kind it is.
                driverCommandData.Command = "POST:" + GetPeopleCountingDataURL;
                // The camera's DataMap travels as SyncObject so that DeviceResponseReceiver can
                // tell which camera and which search a reply belongs to.
                driverCommandData.SyncObject = dataMap;   //硬件通道FQID，同步对象   
                this._lstAllCameraPeopleCountingData.Add(dataMap);
                lstDriverCommandData.Add(driverCommandData);
            }
            // Posts only after every DataMap is listed, so an early reply finds its entry and the
            // completion check sees every camera of the search.
            foreach (DriverCommandData driverCommandData in lstDriverCommandData)
            {
                Item item = ((DataMap)driverCommandData.SyncObject).cameraItem;
                EnvironmentManager.Instance.SendMessage(new Message("Control.DriverCommand", driverCommandData), item?.FQID, item.FQID);
            }
        }

        /// <summary>
        /// Handles each driver reply. A reply holding a search token stores it and asks for the
        /// first page. A page marked "Searching" is merged and the next page is requested. Any
        /// other result page is merged as the last one and marks its camera finished. A reply that
        /// fails, belongs to an earlier search or has no result body is dropped; its camera then
        /// never finishes, so no combined message goes out for that search. Every path returns
        /// null.
        /// </summary>
        public object DeviceResponseReceiver(Message message, FQID sender, FQID related)
        {
            // Failed or non-driver replies are dropped; the Control.DriverResponse filter still
            // delivers replies for every driver command.
            DriverResponseData driverResponseData = message.Data as DriverResponseData;
            if (driverResponseData == null || !driverResponseData.Success)
            {
                return null;
            }

            // The index is the camera's entry in _lstAllCameraPeopleCountingData, which holds only
            // the cameras this search asked. A reply to an earlier search carries a DataMap that
            // is no longer in the list, and is dropped.
            DataMap dataMap = driverResponseData.SyncObject as DataMap;
            int index = _lstAllCameraPeopleCountingData.IndexOf(dataMap);
            Item cameraItem = index == -1 ? null : dataMap.cameraItem;

            // A reply whose DataMap belongs to an earlier search, or is missing, gets no page
            // request, so that earlier search stops here.
            if (index == -1 || cameraItem == null) return null;

            try
            {
                // Token replies are told apart by their text, so this test runs before the page
                // test below.
                if (driverResponseData.Response.Contains("SearchToken") && driverResponseData.Response.Contains("SearchPeopleCountResponse"))
                {
                    DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvTokenMsg.Envelope respobseSearchPeopleMsg
                        = DHPeopleCounting.DeviceMessageXML.DeserializeXml(driverResponseData.Response, typeof(DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvTokenMsg.Envelope))
                        as DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvTokenMsg.Envelope;

                    // Each camera keeps its own token, which its continuation requests send.
                    dataMap.iSearchToken = respobseSearchPeopleMsg.Body.SearchPeopleCountResponse.SearchToken;

                    // Page request for this camera only; it carries the camera's own token and the
                    // same DataMap, so the next reply lands in the same entry.
                    var tokenMsg = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountContinue.Envelope
                    {
                        Body = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountContinue.EnvelopeBody
                        {
                            GetPeopleCountResult = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountContinue.GetPeopleCountResult()
                        }
                    };
                    tokenMsg.Body.GetPeopleCountResult.SearchToken = dataMap.iSearchToken;
                    var tokenDriverCommandData = new DriverCommandData();
                    tokenDriverCommandData.Command = "POST:" + GetPeopleCountingDataURL;
                    tokenDriverCommandData.Parameter = DHPeopleCounting.DeviceMessageXML.SerializeXml(tokenMsg);
                    tokenDriverCommandData.SyncObject = dataMap;
                    // Returns at once: a token reply holds no counts to merge.
                    EnvironmentManager.Instance.SendMessage(new VideoOS.Platform.Messaging.Message("Control.DriverCommand", tokenDriverCommandData), cameraItem?.FQID);
                    return null;
                }
                else if (driverResponseData.Response.Contains("GetPeopleCountResultResponse"))
                {
                    DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvPeopleListMsg.Envelope respobseGetPeopleMsg
                        = DHPeopleCounting.DeviceMessageXML.DeserializeXml(driverResponseData.Response, typeof(DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvPeopleListMsg.Envelope))
                        as DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvPeopleListMsg.Envelope;

                    // A page with no result body is dropped without a further request, so this
                    // camera stays unfinished.
                    if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse == null)
                    {
                        return null;
                    }
                    
                    // "Searching" anywhere in the reply means more pages follow: points are
                    // merged, then the next page is asked for with the same token.
                    if (driverResponseData.Response.Contains("Searching"))
                    {
                        foreach (var dataPoint in respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.ResultList)
                        {
                            // Line-rule points fill the in and out series and set both counts of
                            // the matching bucket.
                            if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.RuleType == DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeLine)
                            {
                                if ((string)ReportTypeComboBox.SelectedItem == DailyReport)//日报表
                                {
                                    // Appended, not matched, so these series keep every point in
                                    // arrival order and may hold points that have no bucket.
                                    peopleInList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.InsideSubtotal));
                                    peopleOutList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.OutsideSubtotal));

                                    // FirstOrDefault returns null when the device reports a time
                                    // with no bucket, and that point is skipped.
                                    var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"))).FirstOrDefault();
                                    if (temp == null) continue;
                                    temp.iEnter = dataPoint.InsideSubtotal;
                                    temp.iExit = dataPoint.OutsideSubtotal;
                                }
                                else if ((string)ReportTypeComboBox.SelectedItem == MonthlyReport)//月报表
                                {
                                    peopleInList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.InsideSubtotal));
                                    peopleOutList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.OutsideSubtotal));

                                    var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))).FirstOrDefault();
                                    if (temp == null) continue;
                                    temp.iEnter = dataPoint.InsideSubtotal;
                                    temp.iExit = dataPoint.OutsideSubtotal;
                                }

                            }
                            // Regional points go to the series and buckets chosen by
                            // _isNeedSearchAgain.
                            if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.RuleType == DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeRegional)
                            {
                                if (_isNeedSearchAgain)//页面未出发搜索逻辑，说明是内部搜索再次请求
                                {
                                    if ((string)ReportTypeComboBox.SelectedItem == DailyReport)
                                    {
                                        int listindex = peopleGreater0List.IndexOf(peopleGreater0List.First(p => p.Key.Contains(dataPoint.DateTime.ToLocalTime().Hour.ToString() + ":")));
                                        peopleGreater0List.RemoveAt(listindex);
                                        peopleGreater0List.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.OutsideSubtotal));

                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"))).FirstOrDefault();
                                        temp.iExit = dataPoint.OutsideSubtotal;
                                    }
                                    else if ((string)ReportTypeComboBox.SelectedItem == MonthlyReport)
                                    {
                                        int listindex = peopleGreater0List.IndexOf(peopleGreater0List.First(p => p.Key.Contains(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))));
                                        peopleGreater0List.RemoveAt(listindex);
                                        peopleGreater0List.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.OutsideSubtotal));

                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))).FirstOrDefault();
                                        temp.iExit = dataPoint.OutsideSubtotal;
                                    }
                                }
                                else
                                {
                                    // Writes the point into the residence-limit series by exact
                                    // key and stores its count in the camera's bucket.
                                    if ((string)ReportTypeComboBox.SelectedItem == DailyReport)
                                    {
                                        // FirstOrDefault yields a pair with a null key when
                                        // nothing matches, IndexOf then gives -1, and the point is
                                        // skipped.
                                        int listindex = peopleGreaterLimitList.IndexOf(peopleGreaterLimitList.FirstOrDefault(p => p.Key == dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm")));
                                        if (listindex < 0) continue;
                                        peopleGreaterLimitList.RemoveAt(listindex);
                                        peopleGreaterLimitList.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.OutsideSubtotal));

                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"))).FirstOrDefault();
                                        // With the first pass switched off, the bucket holds the
                                        // camera's count of people who stayed at least the
                                        // residence time.
                                        temp.iEnter = dataPoint.OutsideSubtotal;
                                    }
                                    else if ((string)ReportTypeComboBox.SelectedItem == MonthlyReport)
                                    {
                                        // Keys in this series are all "MM/dd", so Contains matches
                                        // only the equal key. The series and the buckets share
                                        // keys, so a found index means the bucket exists too.
                                        int listindex = peopleGreaterLimitList.IndexOf(peopleGreaterLimitList.FirstOrDefault(p => p.Key.Contains(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))));
                                        if (listindex < 0) continue;
                                        peopleGreaterLimitList.RemoveAt(listindex);
                                        peopleGreaterLimitList.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.OutsideSubtotal));

                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))).FirstOrDefault();
                                        temp.iEnter = dataPoint.OutsideSubtotal;
                                    }
                                }
                            }
                        }

                        // Asks for the next page only after the whole page is merged, so points
                        // are handled in page order for each camera.
                        var tokenMsg = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountContinue.Envelope
                        {
                            Body = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountContinue.EnvelopeBody
                            {
                                GetPeopleCountResult = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountContinue.GetPeopleCountResult()
                            }
                        };
                        tokenMsg.Body.GetPeopleCountResult.SearchToken = dataMap.iSearchToken;
                        var tokenDriverCommandData = new DriverCommandData();
                        tokenDriverCommandData.Command = "POST:" + GetPeopleCountingDataURL;
                        tokenDriverCommandData.Parameter = DHPeopleCounting.DeviceMessageXML.SerializeXml(tokenMsg);
                        tokenDriverCommandData.SyncObject = dataMap;
                        EnvironmentManager.Instance.SendMessage(new VideoOS.Platform.Messaging.Message("Control.DriverCommand", tokenDriverCommandData), cameraItem?.FQID);
                        return null;
                    }
                    else
                    {
                        // A final page with no results has no points to merge, but still marks the
                        // camera finished below.
                        if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.ResultList == null || respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.ResultList.Length < 1)
                        {
                            // An empty array lets the loop below run zero times while the rest of
                            // the final-page work still runs.
                            respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.ResultList = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvPeopleListMsg.PeopleCountPoint[0];
                        }
                        // Same merge as the paging branch, for the points on the last page.
                        foreach (var dataPoint in respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.ResultList)
                        {
                            if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.RuleType == DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeLine)
                            {
                                if ((string)ReportTypeComboBox.SelectedItem == DailyReport)//日报表
                                {
                                    peopleInList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.InsideSubtotal));
                                    peopleOutList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.OutsideSubtotal));

                                    var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"))).FirstOrDefault();
                                    if (temp == null) continue;
                                    temp.iEnter = dataPoint.InsideSubtotal;
                                    temp.iExit = dataPoint.OutsideSubtotal;

                                }
                                else if ((string)ReportTypeComboBox.SelectedItem == MonthlyReport)//月报表
                                {
                                    peopleInList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.InsideSubtotal));
                                    peopleOutList.Add(new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.OutsideSubtotal));

                                    var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))).FirstOrDefault();
                                    if (temp == null) continue;
                                    temp.iEnter = dataPoint.InsideSubtotal;
                                    temp.iExit = dataPoint.OutsideSubtotal;
                                }
                            }
                            if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.RuleType == DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeRegional)
                            {
                                // With the flag cleared, regional points on a final page go to the
                                // residence-limit series in the else branch below.
                                _isNeedSearchAgain = false; //按测试人员要求去掉剩余停留人数的统计

                                if (_isNeedSearchAgain)//页面未出发搜索逻辑，说明是内部搜索再次请求
                                {
                                    if ((string)ReportTypeComboBox.SelectedItem == DailyReport)
                                    {
                                        int listindex = peopleGreater0List.IndexOf(peopleGreater0List.First(p => p.Key.Contains(dataPoint.DateTime.ToLocalTime().Hour.ToString() + ":")));
                                        peopleGreater0List.RemoveAt(listindex);
                                        peopleGreater0List.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.OutsideSubtotal));
                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"))).FirstOrDefault();
                                        temp.iExit = dataPoint.OutsideSubtotal;
                                    }
                                    else if ((string)ReportTypeComboBox.SelectedItem == MonthlyReport)
                                    {
                                        int listindex = peopleGreater0List.IndexOf(peopleGreater0List.First(p => p.Key.Contains(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))));
                                        peopleGreater0List.RemoveAt(listindex);
                                        peopleGreater0List.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.OutsideSubtotal));
                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))).FirstOrDefault();
                                        temp.iExit = dataPoint.OutsideSubtotal;
                                    }
                                }
                                else
                                {
                                    // The key test is exact, so a point whose local hour is
                                    // outside the range's buckets is skipped.
                                    if ((string)ReportTypeComboBox.SelectedItem == DailyReport)
                                    {
                                        int listindex = peopleGreaterLimitList.IndexOf(peopleGreaterLimitList.FirstOrDefault(p => p.Key == dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm")));
                                        if (listindex < 0) continue;
                                        peopleGreaterLimitList.RemoveAt(listindex);
                                        peopleGreaterLimitList.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"), dataPoint.OutsideSubtotal));
                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd HH:mm"))).FirstOrDefault();

                                        temp.iEnter = dataPoint.OutsideSubtotal;
                                    }
                                    else if ((string)ReportTypeComboBox.SelectedItem == MonthlyReport)
                                    {
                                        int listindex = peopleGreaterLimitList.IndexOf(peopleGreaterLimitList.FirstOrDefault(p => p.Key.Contains(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))));
                                        if (listindex < 0) continue;
                                        peopleGreaterLimitList.RemoveAt(listindex);
                                        peopleGreaterLimitList.Insert(listindex, new KeyValuePair<string, int>(dataPoint.DateTime.ToLocalTime().ToString("MM/dd"), dataPoint.OutsideSubtotal));
                                        var temp = _lstAllCameraPeopleCountingData[index].lstPeopleCountingData.Where(c => c.dateTimeStr == (dataPoint.DateTime.ToLocalTime().ToString("MM/dd"))).FirstOrDefault();

                                        temp.iEnter = dataPoint.OutsideSubtotal;
                                    }
                                }
                            }
                        }

                        // Stays zero for the line rule; for the regional rule it is parsed again
                        // from the residence box as it reads now, not as it read when the search
                        // began.
                        int residenceTime = 0;
                        // Series handed to the result built below: in and out for the line rule,
                        // or a difference series and the limit series for the regional rule.
                        List<ObservableCollection<KeyValuePair<string, int>>> dataResultList = new List<ObservableCollection<KeyValuePair<string, int>>>();

                        if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.RuleType == DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeLine)
                        {
                            dataResultList.Add(peopleInList);
                            dataResultList.Add(peopleOutList);
                            residenceTime = 0;
                        }
                        // The residence text goes through the same digit stripping and byte cast
                        // as in the request, so "60S" gives 60.
                        if (respobseGetPeopleMsg.Body.GetPeopleCountResultResponse.RuleType == DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeRegional)
                        {
                        
                            var timeNumber = System.Text.RegularExpressions.Regex.Replace(residenceTimeCbx.Text, @"[^0-9]+", "");
                            residenceTime = (byte)Int32.Parse(timeNumber);

                            if (_isNeedSearchAgain)//还需要继续搜索（第二次搜索）
                            {
                                DriverCommandData driverCommandData = new DriverCommandData();

                                var searchPeopleMsg = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart.Envelope
                                {
                                    Body = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart.EnvelopeBody
                                    {
                                        SearchPeopleCount = new DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.GetPeopleCountStart.SearchPeopleCount()
                                    }
                                };

                                searchPeopleMsg.Body.SearchPeopleCount.StartTime = DHPeopleCounting.DeviceMessageXML.GetDateTimeString(startDateTimePicker.Value);
                                searchPeopleMsg.Body.SearchPeopleCount.EndTime = DHPeopleCounting.DeviceMessageXML.GetDateTimeString(endDateTimePicker.Value);

                                searchPeopleMsg.Body.SearchPeopleCount.RuleType = (string)ruleTypeCbx.SelectedItem == DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.RuleTypeRegional
                                    ? DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeRegional : DHPeopleCounting.DeviceMessageXML.PeopleCountMetadata.RuleTypeLine;

                                searchPeopleMsg.Body.SearchPeopleCount.ReportType = (string)ReportTypeComboBox.SelectedItem == DailyReport
                                    ? DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.ReportTypeDay : DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.ReportTypeMonth;

                                string channelStr = string.Empty;

                                cameraItem.Properties.TryGetValue("Channel", out channelStr);

                                searchPeopleMsg.Body.SearchPeopleCount.channel = (byte)Int32.Parse(channelStr);

                                searchPeopleMsg.Body.SearchPeopleCount.MinStayTime = (byte)residenceTime; 

                                driverCommandData.Parameter = DeviceMessageXML.SerializeXml(searchPeopleMsg);

                                driverCommandData.Command = "POST:" + GetPeopleCountingDataURL;
                                driverCommandData.SyncObject = dataMap;   //硬件通道FQID，同步对象   
                                _isNeedSearchAgain = false;
                                EnvironmentManager.Instance.SendMessage(new Message("Control.DriverCommand", driverCommandData), cameraItem?.FQID);
                                return null;
                            }

                            // Pairs the two series by position, up to the shorter length: with 3
                            // and 5 entries, three values are made. Each takes its key from
                            // peopleGreater0List and its value as that entry minus the limit
                            // entry.
                            var temPeopleModle = new ObservableCollection<KeyValuePair<string, int>>();
                            
                            for (int i = 0, j = peopleGreater0List.Count < peopleGreaterLimitList.Count ? peopleGreater0List.Count : peopleGreaterLimitList.Count; i < j; i++)
                            {
                                temPeopleModle.Add(new KeyValuePair<string, int>(peopleGreater0List[i].Key, peopleGreater0List[i].Value - peopleGreaterLimitList[i].Value));
                            }
                            dataResultList.Add(temPeopleModle);
                            dataResultList.Add(peopleGreaterLimitList);
                        }
                        // Set only here, after a last page is merged, so a camera whose pages stop
                        // early never counts as finished.
                        _lstAllCameraPeopleCountingData[index].isReceiveDataFinish = true;

                        // The message carrying all cameras' data is sent once, when every asked
                        // camera has finished.
                        if (_lstAllCameraPeopleCountingData.All(item => item.isReceiveDataFinish))
                        {
                            // Both fields hold references: the DataMap list is the live list a
                            // later search clears, and the conditions are a struct copy whose
                            // camera list is still shared.
                            PeopleCountingDataAndParams peopleCountingDataAndParams = new PeopleCountingDataAndParams();
                            peopleCountingDataAndParams.peopleCountingData = _lstAllCameraPeopleCountingData;
                            peopleCountingDataAndParams.conditionParams = _struConditionsParam;

                            // Sent without a destination, so receivers registered for this message
                            // id across the environment get it.
                            var msg = new Message(PluginIntenalData.SearchPeopleCountData, peopleCountingDataAndParams);
                            EnvironmentManager.Instance.SendMessage(msg);
                        }
                        PluginIntenalData.PeopleCountData peopleCountData = new PluginIntenalData.PeopleCountData(residenceTime, axisXTitle, dataResultList);
                        // Pauses the thread that delivered this reply for 300 ms after each last
                        // page.
                        Thread.Sleep(300);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }

            // The messaging callback's return value is always null here.
            return null;
        }

        /// <summary>
        /// 通过FQID获取已选中的摄像头项目
        /// </summary>
        /// <param name="fqid"></param>
        /// <returns></returns>
        public Item GetItemByFQID(FQID fqid)
        {
            // Matches on ObjectId alone and returns the first hit, or null. It needs
            // UpdateConditionsParam to have run, since the list is null before that.
            foreach (Item item in _struConditionsParam.lstSelectedCamera)
            {
                if (item.FQID.ObjectId == fqid.ObjectId)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// 通过FQID获取所选中查询的相机的索引
        /// </summary>
        /// <param name="fqid"></param>
        /// <returns></returns>
        public int GetIndexByFQID(FQID fqid)
        {
            // The guard reads _lstSelectedCamera, but the loop walks the conditions' copy of the
            // list; these are the same object once UpdateConditionsParam has run.
            if (_lstSelectedCamera == null || _lstSelectedCamera.Count < 1)
            {
                return -1;
            }

            for (int i = 0; i < _struConditionsParam.lstSelectedCamera.Count; i++)
            {
                if (_struConditionsParam.lstSelectedCamera[i].FQID.ObjectId == fqid.ObjectId)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 当前视图窗口改变事件
        /// </summary>
        /// <param name="enumCurTab">当前视图窗口类型</param>
        public void fnHandleTabChangedEvent(SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance.CurrentTab enumCurTab)
        {
            // The realtime tab hides the report settings and both pick panels; any other tab shows
            // the report settings again. The state flag keeps a repeat of the same tab from
            // redoing the work.
            if (enumCurTab == SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance.CurrentTab.Realtime)
            {
                if (_bReportTypePanelState == true)
                {
                    HideTableTypePanel();
                    HideSelectCameraArea();
                    HideSelectAreaArea();
                }
            }
            else
            {
                if (_bReportTypePanelState == false)
                {
                    ShowTableTypePanel();
                    HideSelectCameraArea();
                    HideSelectAreaArea();
                }
            }
        }

        #region 左侧面板相关私有方法

        /// <summary>
        /// 隐藏报表类型和区域设置的界面元素
        /// </summary>
        private void HideTableTypePanel()
        {
            // With the report panel hidden, the camera panel docks to the top, and the Search
            // button is hidden, so no search can start from this tab.
            ReportTypePanel.Hide();
            CameraPanel.Dock = DockStyle.Top;
            SearchBtn.Visible = false;
            //更新状态
            _bReportTypePanelState = false;
        }

        /// <summary>
        /// 显示报表类型和区域设置的界面元素
        /// </summary>
        private void ShowTableTypePanel()
        {
            // Docking the camera panel to the bottom puts it below the report panel again.
            ReportTypePanel.Show();
            CameraPanel.Dock = DockStyle.Bottom;
            SearchBtn.Visible = true;
            //更新状态
            _bReportTypePanelState = true;
        }

        /// <summary>
        /// Both report combo boxes only refresh the conditions and notify subscribers; neither
        /// starts a search.
        /// </summary>
        private void ActionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConditionsParamChanged();
        }

        private void TableTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //更新查询条件
            ConditionsParamChanged();
        }

        private void MonthCalendar_DateChanged(object sender, DateRangeEventArgs e)
        {
            //更新查询条件
            ConditionsParamChanged();
        }

        /// <summary>
        /// A second press closes the camera pick panel. Otherwise the server camera list is
        /// reloaded, the panel is filled with cameras not yet picked, and the panel is shown.
        /// </summary>
        private void SelectCameraBtn_Click(object sender, EventArgs e)
        {
            if (_bCameraListAreaState)
            {
                HideSelectCameraArea();
                return;
            }

            // The area panel sits in the same place as the camera panel, so it is closed before
            // the camera panel opens.
            HideSelectAreaArea();

            //获取服务器相机列表
            UpdateMilestoneServerCameraList();

            //添加已选中相机列表
            AddItemToSelectCameraTreeView();

            // Showing the panel resets the search box, and the TextChanged that follows rebuilds
            // the list with no filter.
            ShowSelectCameraArea();
        }

        /// <summary>
        /// Toggles the area panel the same way, reloading server cameras first so area cameras can
        /// be matched to them.
        /// </summary>
        private void SelectAreaBtn_Click(object sender, EventArgs e)
        {
            if (_bAreaState)
            {
                HideSelectAreaArea();
                return;
            }

            HideSelectCameraArea();

            //获取服务器相机列表
            UpdateMilestoneServerCameraList();

            AddItemToSelectAreaTreeView();
            ShowSelectAreaArea();
        }


        /// <summary>
        /// Drops picked cameras whose name no longer matches a server camera, adds cameras of the
        /// highlighted area not already picked (compared by FQID), then rebuilds the picked tree,
        /// closes the panel and refreshes the conditions. No search is started here.
        /// </summary>
        private void AreaOKBtn_Click(object sender, EventArgs e)
        {
            //删除已选中相机列表中的设备
            foreach (var item in _lstSelectedCamera.ToList())
            {
                // Matching is by Name, so a renamed camera counts as gone and is removed.
                Item camera = _lstServerCamera.Find(s => s.Name == item.Name);
                {
                    if (camera == null)
                    {
                        _lstSelectedCamera.Remove(item);
                    }
                }
            }

            // 添加所选区域内的相机
            List<Item> areaItems = GetSelectedAreaCameraItemList();
            foreach (var item in areaItems)
            {
                bool bAdd = false;
                foreach (var select in _lstSelectedCamera)
                {
                    // The loop keeps scanning after a match; bAdd only records whether any picked
                    // camera has the same FQID.
                    if (item.FQID.Equals(select.FQID))
                    {
                        bAdd = true;
                    }
                }
                if (!bAdd)
                {
                    _lstSelectedCamera.Add(item);
                }
            }

            //重建右边相机列表，并隐藏左边列表
            ClearCameraTreeView();
            AddItemToCameraTreeView();
            HideSelectAreaArea();

            //更新查询条件
            ConditionsParamChanged();
        }

        /// <summary>
        /// Empties both the tree and the shared selection list; a later search then builds no
        /// requests.
        /// </summary>
        private void ClearListBtn_Click(object sender, EventArgs e)
        {
            //清空相机列表
            ClearCameraTreeView();
            _lstSelectedCamera.Clear();

            //更新查询条件
            ConditionsParamChanged();
        }

        /// <summary>
        /// Refreshes and notifies first, so subscribers hold the same conditions the requests are
        /// built from.
        /// </summary>
        private void SearchBtn_Click(object sender, EventArgs e)
        {
            //更新查询条件
            ConditionsParamChanged();
            //发送查询消息
            SendGetPeopleCountingRequest();
        }

        /// <summary>
        /// Clears the icons with the nodes, because AddItemToCameraTreeView adds one icon per
        /// camera and would otherwise keep growing the image list.
        /// </summary>
        private void ClearCameraTreeView()
        {
            this.CameraImageList.Images.Clear();
            this.CameraTreeView.Nodes.Clear();
        }

        /// <summary>
        /// Drops stale picks by name, appends the checked cameras, rebuilds the picked tree, closes
        /// the panel and starts a search at once. The pick list only shows cameras not already
        /// picked, so appending does not repeat a camera.
        /// </summary>
        private void SelectedBtn_Click(object sender, EventArgs e)
        {
            //删除已选中相机列表中的设备
            foreach (var item in _lstSelectedCamera.ToList())
            {
                Item camera = _lstServerCamera.Find(s => s.Name == item.Name);
                {
                    if (camera == null)
                    {
                        _lstSelectedCamera.Remove(item);
                    }
                }
            }

            List<Item> cameraItems = GetSelectedCameraItemList();
            _lstSelectedCamera.AddRange(cameraItems);

            //重建右边相机列表，并隐藏左边列表
            ClearCameraTreeView();
            AddItemToCameraTreeView();
            HideSelectCameraArea();

            //更新查询条件
            ConditionsParamChanged();

            SendGetPeopleCountingRequest();
        }

        /// <summary>
        /// 隐藏相机选择区域
        /// </summary>
        private void HideSelectCameraArea()
        {
            // Clearing the nodes drops any checks; reopening the panel builds the list again from
            // the server list.
            this.SelectCameraTreeView.Nodes.Clear();
            this.SelectCameraPanel.Hide();
            _bCameraListAreaState = false;
        }

        /// <summary>
        /// 隐藏区域选择区域
        /// </summary>
        private void HideSelectAreaArea()
        {
            this.SelectAreaTreeView.Nodes.Clear();
            this.SelectAreaPanel.Hide();
            _bAreaState = false;
        }

        /// <summary>
        /// 现实相机选择区域
        /// </summary>
        private void ShowSelectCameraArea()
        {
            // Resets the placeholder. Setting the text raises TextChanged, which reads the
            // placeholder as no filter.
            SearchTextBox.Text = "Search cameras...";
            // Shown after the text reset, so the list is already rebuilt when the panel appears.
            SelectCameraPanel.Show();
            _bCameraListAreaState = true;
        }
        /// <summary>
        /// 显示区域选择区域
        /// </summary>
        private void ShowSelectAreaArea()
        {
            this.SelectAreaPanel.Show();
            _bAreaState = true;
        }
        #endregion

        #region 左侧控件事件
        /// <summary>
        /// 左侧相机列表增加镜头
        /// </summary>
        private void AddItemToCameraTreeView()
        {
            // Nodes are named after the camera, and DeleteToolStripMenuIte_Click later finds the
            // camera through the node's ToolTipText, which holds the same name.
            this.CameraTreeView.ImageList = this.CameraImageList;
            this.CameraTreeView.BeginUpdate();

            foreach (Item item in _lstSelectedCamera)
            {
                this.CameraImageList.Images.Add(Resource.icontree_camera);
                TreeNode node = new TreeNode();
                node.ToolTipText = item.Name;
                node.Text = item.Name;
                node.Name = item.Name;
                CameraTreeView.Nodes.Add(node);
            }
            this.CameraTreeView.EndUpdate();
        }

        /// <summary>
        /// 相机选择列表增加镜头
        /// </summary>
        private void AddItemToSelectCameraTreeView()
        {
            // With no server cameras the panel opens empty.
            if (_lstServerCamera == null || _lstServerCamera.Count == 0)
            {
                return;
            }

            //获取未选中相机列表
            List<Item> itemList = new List<Item>();
            foreach (Item item in _lstServerCamera)
            {
                // Picked cameras are left out by name, so the list offers only cameras not yet
                // picked.
                Item camera = _lstSelectedCamera.Find(s => s.Name == item.Name);
                {
                    if (camera == null)
                    {
                        itemList.Add(item);
                    }
                }
            }

            this.SelectCameraTreeView.BeginUpdate();
            foreach (Item item in itemList)
            {
                TreeNode rootNode = new TreeNode();
                rootNode.Text = item.Name;
                rootNode.Name = item.Name;
                // The NodeType tag marks the node as a camera; FindAllCameraTreeNodes reads it to
                // collect checked cameras.
                rootNode.Tag = NodeType.Camera;
                
                SelectCameraTreeView.Nodes.Add(rootNode);
            }
            SelectCameraTreeView.EndUpdate();
        }

        /// <summary>
        /// Builds one root node for each CameraGroup under "/CameraGroupFolder" and fills its
        /// subgroups through AddChildren. Each node's Tag keeps the ConfigurationItem, which
        /// GetSelectedAreaCameraItemList casts back.
        /// </summary>
        private void AddItemToSelectAreaTreeView()
        {
            this.SelectAreaTreeView.ImageList = this.CameraImageList;
            this.CameraImageList.Images.Add(Resource.icontree_camera);
            foreach (ConfigurationItem item in client.GetChildItems("/CameraGroupFolder"))
            {
                if (item.ItemType == "CameraGroup")
                {
                    TreeNode rootNode = new TreeNode();
                    rootNode.Text = item.DisplayName;
                    rootNode.Name = item.DisplayName;
                    rootNode.Tag = item;
                    AddChildren(item, rootNode);

                    this.SelectAreaTreeView.Nodes.Add(rootNode);
                }
            }
        }
        
        /// <summary>
        /// Adds a node for each item inside a child CameraGroupFolder and recurses into it, so
        /// nested groups form the tree. Items in a CameraFolder are read, but no node is attached
        /// for them.
        /// </summary>
        private void AddChildren(ConfigurationItem parentItem, TreeNode node)
        {
            ConfigurationItem[] childrenItems = client.GetChildItems(parentItem.Path);
            foreach (ConfigurationItem item in childrenItems)
            {
                if (item.ItemType == "CameraGroupFolder")
                {
                    //查找分组文件夹，说明是小区域级别组
                    ConfigurationItem[] cameras = client.GetChildItems(item.Path);//进入文件夹
                    foreach (ConfigurationItem camera in cameras)//遍历该分组文件夹下的所有相机分组
                    {
                        TreeNode cameraGroupNode = new TreeNode();
                        cameraGroupNode.Text = camera.DisplayName;
                        cameraGroupNode.Name = camera.DisplayName;
                        cameraGroupNode.Tag = camera;

                        AddChildren(camera, cameraGroupNode);//为每一个相机分组继续遍历

                        node.Nodes.Add(cameraGroupNode);
                    }
                }
                if (item.ItemType == "CameraFolder")
                {
                    ConfigurationItem[] cameras = client.GetChildItems(item.Path);
                    foreach (ConfigurationItem camera in cameras)
                    {
                        TreeNode cameraNode = new TreeNode();
                        cameraNode.Text = camera.DisplayName;
                        cameraNode.Name = camera.DisplayName;
                        cameraNode.Tag = camera;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// A right click on a node gives it the delete menu and selects it, so Delete acts on the
        /// node under the pointer; a right click on empty space changes nothing.
        /// </summary>
        private void CameraTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                System.Drawing.Point p = new System.Drawing.Point(e.X, e.Y);
                TreeNode nodeAt = CameraTreeView.GetNodeAt(p);
                if (nodeAt != null)
                {
                    nodeAt.ContextMenuStrip = this.ContextMenuStrip;
                    CameraTreeView.SelectedNode = nodeAt;
                }
            }
        }

        /// <summary>
        /// Finds the picked camera by the selected node's name; if none matches, Remove gets null
        /// and the list stays the same. The conditions are refreshed even when no node was
        /// selected.
        /// </summary>
        private void DeleteToolStripMenuIte_Click(object sender, EventArgs e)
        {
            if (this.CameraTreeView.SelectedNode != null)
            {
                Item tempItem = _lstSelectedCamera.Find(s => s.Name == this.CameraTreeView.SelectedNode.ToolTipText);
                _lstSelectedCamera.Remove(tempItem);
                this.CameraTreeView.SelectedNode.Remove();
            }
            //更新查询参数
            ConditionsParamChanged();
        }

        /// <summary>
        /// Runs only for user clicks: e.Action is Unknown when code sets Checked, so the child and
        /// parent updates made here do not run this logic again. A parent ends checked only when
        /// all its children are checked. The pick list holds only root nodes, so in that list
        /// Parent is null.
        /// </summary>
        private void SelectCameraTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SelectCameraTreeView.Enabled = false;
            if (e.Action != TreeViewAction.Unknown)
            {
                TreeNode treeNode = e.Node;
                CheckAllChildNodes(treeNode, treeNode.Checked);//当选中节点的复选框时，实现它下面所有孩子节点复选框全部选中动作
                bool boolRootChecked = true;
                if (e.Node.Parent != null)
                {
                    for (int i = 0; i < e.Node.Parent.Nodes.Count; i++)
                    {
                        if (e.Node.Parent.Nodes[i].Checked == false)
                        {
                            boolRootChecked = false;
                        }
                    }
                    e.Node.Parent.Checked = boolRootChecked;
                }
            }
            SelectCameraTreeView.Enabled = true;
        }

        /// <summary> 
        /// 选中某个父节点的复选框时，实现它下面所有孩子节点复选框中全部选中动作 
        /// </summary> 
        /// <param name="treeNode"></param> 
        private void CheckAllChildNodes(TreeNode treeNode, bool bNodeChecked)
        {
            // Sets every descendant, depth first, to the given state.
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = bNodeChecked;
                if (node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(node, bNodeChecked);
                }
            }
        }

        #region 相关私有方法
        /// <summary>
        /// 更新XProtect服务器已存在的相机列表
        /// </summary>
        private void UpdateMilestoneServerCameraList()
        {
            // Replaces the cache with a fresh camera list on each call, so later name matches use
            // the server's current cameras.
            _lstServerCamera.Clear();
            _lstServerCamera = MilestoneDataInteraction.GetInstance().GetCameras();
        }

        /// <summary>
        /// 获取右侧已选中的相机列表
        /// </summary>
        /// <returns></returns>
        private List<Item> GetSelectedCameraItemList()
        {
            // Maps each checked node to a server camera by name; a name that matches no server
            // camera is skipped.
            List<Item> lstSelectedCamera = new List<Item>();
            List<TreeNode> cameraNodeList = GetSelectedCameraTreeNodeList();
            foreach (TreeNode node in cameraNodeList)
            {
                Item camera = _lstServerCamera.Find(s => s.Name == node.Name);
                if (camera != null)
                {
                    lstSelectedCamera.Add(camera);
                }
            }
            return lstSelectedCamera;
        }

        /// <summary>
        /// 获取右侧已选中的区域相机列表
        /// </summary>
        /// <returns></returns>
        private List<Item> GetSelectedAreaCameraItemList()
        {
            // Uses the highlighted node, not checkboxes; with nothing highlighted the result is
            // empty. Area cameras are matched to server cameras by display name, and those without
            // a match are left out.
            List<ConfigurationItem> lstAreaCamera = new List<ConfigurationItem>();
            List<Item> lstSelectedAreaCamera = new List<Item>();

            TreeNode node = SelectAreaTreeView.SelectedNode;
            if (node != null)
            {
                GetAreaCameras((ConfigurationItem)node.Tag, lstAreaCamera);
                foreach (var item in lstAreaCamera)
                {
                    if (_lstServerCamera.Exists(s => s.Name == item.DisplayName))
                    {
                        lstSelectedAreaCamera.Add(_lstServerCamera.Find(s => s.Name == item.DisplayName));
                    }
                }
            }

            return lstSelectedAreaCamera;
        }

        /// <summary>
        /// TreeNode即展示树节点信息，从摄像头分组中一路遍历找到设备
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="cameraList"></param>
        private void GetAreaCameras(ConfigurationItem parentItem, List<ConfigurationItem> cameraList)
        {
            // Collects the children of every CameraFolder under the given item, recursing through
            // each item inside a CameraGroupFolder, so cameras at any depth of nested groups are
            // gathered.
            ConfigurationItem[] childrenItems = client.GetChildItems(parentItem.Path);//获取该小区域组的所有孩子节点，可能是camera或者小区域组
            foreach (ConfigurationItem item in childrenItems)
            {
                if (item.ItemType == "CameraGroupFolder")//如果是区域级别组，则继续遍历
                {
                    ConfigurationItem[] cameras = client.GetChildItems(item.Path);
                    foreach (ConfigurationItem camera in cameras)
                    {
                        GetAreaCameras(camera, cameraList);
                    }
                }
                if (item.ItemType == "CameraFolder")//如果是camera则加入结果集
                {
                    ConfigurationItem[] cameras = client.GetChildItems(item.Path);
                    foreach (ConfigurationItem camera in cameras)
                    {
                        cameraList.Add(camera);
                    }
                }
            }
        }

        /// <summary>
        /// Boxed into TreeNode.Tag, and unboxed with a cast in FindAllCameraTreeNodes, so only
        /// NodeType values or null may be stored there.
        /// </summary>
        private enum NodeType : byte
        {
            Group = 0,
            Camera = 1
        }


        /// <summary>
        /// 获取SelectCameraTreeView中已经勾选的节点Node
        /// </summary>
        /// <returns></returns>
        private List<TreeNode> GetSelectedCameraTreeNodeList()
        {
            // Gathers the checked camera nodes under every root. With the flat pick list, each
            // checked root gives itself.
            List<TreeNode> cameraNodeList = new List<TreeNode>();
            List<TreeNode> cameraNodeSelectedList;
            foreach (TreeNode treeNode in SelectCameraTreeView.Nodes)
            {
                cameraNodeSelectedList = FindAllCameraTreeNodes(treeNode);
                if (cameraNodeSelectedList != null && cameraNodeSelectedList.Count > 0)
                {
                    cameraNodeList.AddRange(cameraNodeSelectedList);
                }
            }
            return cameraNodeList;
        }

        /// <summary>
        /// Checks the node itself and its direct children, then recurses into any child that has
        /// children of its own.
        /// </summary>
        private List<TreeNode> FindAllCameraTreeNodes(TreeNode treeNode)
        {
            List<TreeNode> cameraNodeSelectedList = new List<TreeNode>();
            if (treeNode.Tag != null && (NodeType)treeNode.Tag == NodeType.Camera && treeNode.Checked == true)
            {
                cameraNodeSelectedList.Add(treeNode);
            }
            if (treeNode.Nodes.Count > 0)
            {
                List<TreeNode> lstTemp;
                foreach (TreeNode node in treeNode.Nodes)
                {
                    if (node.Tag != null && (NodeType)node.Tag == NodeType.Camera && node.Checked == true)
                    {
                        cameraNodeSelectedList.Add(node);
                    }
                    if (node.Nodes.Count > 0)
                    {
                        lstTemp = FindAllCameraTreeNodes(node);
                        if (lstTemp != null && lstTemp.Count > 0)
                        {
                            cameraNodeSelectedList.AddRange(lstTemp);
                        }
                    }
                }
            }
            return cameraNodeSelectedList;
        }

        #endregion

        #region 查询条件相关业务逻辑
        /// <summary>
        /// 查询参数改变
        /// </summary>
        private void ConditionsParamChanged()
        {
            //更新相关数据
            UpdateConditionsParam();
            // Notifies only after the update, so subscribers get the new values.
            OnAlarm();
        }

        /// <summary>
        /// 更新相关数据
        /// </summary>
        private void UpdateConditionsParam()
        {
            //报表类型：Day、Week、Month、Year
            int iReportIndx = this.ReportTypeComboBox.SelectedIndex;
            // The index follows the combo box item order; -1, when nothing is selected, leaves the
            // earlier report type in place.
            switch (iReportIndx)
            {
                case 0:
                    _struConditionsParam.enumReportType = ReportType.Day;
                    break;
                case 1:
                    _struConditionsParam.enumReportType = ReportType.Week;
                    break;
                case 2:
                    _struConditionsParam.enumReportType = ReportType.Month;
                    break;
                case 3:
                    _struConditionsParam.enumReportType = ReportType.Year;
                    break;
            }

            //统计类型：Enter、Exit
            int iActionIndex = this.StatisticsTypeComboBox.SelectedIndex;
            // Index -1 or any other value leaves the earlier action type in place.
            switch (iActionIndex)
            {
                case 0:
                    _struConditionsParam.enumActionType = ActionType.Enter;
                    break;
                case 1:
                    _struConditionsParam.enumActionType = ActionType.Exit;
                    break;
                default:
                    break;
            }

            // The text fields are copied even when the box is disabled, so a regional search still
            // carries the statistics text.
            _struConditionsParam.actionTypeStr = StatisticsTypeComboBox.Text;
            _struConditionsParam.reportTypeStr = ReportTypeComboBox.Text;
            _struConditionsParam.ruleTypeStr = ruleTypeCbx.Text;
            //显示开始/结束时间
            _struConditionsParam.startTime = startDateTimePicker.Value;
            // Picker values are taken as they are, without any range check; range limits are
            // applied only when buckets are built.
            _struConditionsParam.endTime = endDateTimePicker.Value;

            //镜头
            _struConditionsParam.lstSelectedCamera = _lstSelectedCamera;
        }
        #endregion

        #region 左侧控件事件
        /// <summary>
        /// 检测界面输入的摄像头Name进行查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the pick list for the typed filter and keeps the check on cameras that are
            // still listed. If "A" and "B" are checked and the new filter shows only "A", "A"
            // stays checked and "B" is gone from the list and unchecked.
            lock (_csSearchLock)
            {
                // Returns before touching the tree, so with no server cameras loaded the list
                // keeps its current nodes.
                if (_lstServerCamera.Count == 0)
                {
                    return;
                }

                //所选的摄像头
                List<Item> lstSelectedItem = GetSelectedCameraItemList();

                // The placeholder text counts as no filter, so resetting it in
                // ShowSelectCameraArea lists every unpicked camera.
                String inputText = "Search cameras..." == SearchTextBox.Text ? "" : SearchTextBox.Text;
                List<Item> itemList = new List<Item>();

                //获取XProtect的所有摄像头,找到没有添加的摄像头
                foreach (Item item in _lstServerCamera)
                {
                    // Cameras already picked are left out by name, as in
                    // AddItemToSelectCameraTreeView.
                    Item camera = _lstSelectedCamera.Find(s => s.Name == item.Name);
                    {
                        if (camera == null)
                        {
                            itemList.Add(item);    //未添加的元素
                        }

                    }
                }

                //模糊检索
                List<Item> searchResults = new List<Item>();
                foreach (Item item in itemList)
                {
                    // IndexOf with a string argument is culture-sensitive and case-sensitive. An
                    // empty input, or the placeholder, returns 0 and matches every camera.
                    int index = item.Name.IndexOf(inputText);
                    if (0 <= index)
                    {//如果在item.Name中找到了模糊字符
                        searchResults.Add(item);
                    }
                }

                // Cleared after the checked cameras were read above; the other order would lose
                // every check.
                SelectCameraTreeView.Nodes.Clear();
                SelectCameraTreeView.BeginUpdate();

                foreach (Item item in searchResults)
                {
                    TreeNode rootNode = new TreeNode();
                    rootNode.Text = item.Name;
                    rootNode.Name = item.Name;
                    rootNode.Tag = NodeType.Camera;

                    foreach (Item selectedCamera in lstSelectedItem)
                    {
                        if (selectedCamera.Name == item.Name)
                        {
                            rootNode.Checked = true;
                        }
                    }

                    SelectCameraTreeView.Nodes.Add(rootNode);
                }

                SelectCameraTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Clicking the box removes the placeholder; the TextChanged this raises rebuilds the list
        /// unfiltered, the same as the placeholder.
        /// </summary>
        private void SearchTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if ("Search cameras..." == SearchTextBox.Text)
            {
                SearchTextBox.Text = "";
            }
        }

        #endregion

        /// <summary>
        /// 当选中区域统分类型时，让人员在区域内限制停留时间有效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ruleTypeCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compared against the library's regional name: when it matches, only the residence
            // time applies and the statistics type is locked; otherwise it is the reverse.
            if ((string)this.ruleTypeCbx.SelectedItem == DHPeopleCounting.DeviceMessageXML.GetPeopleCountSendMsg.RuleTypeRegional)
            {
                residenceTimeCbx.Enabled = true;
                StatisticsTypeComboBox.Enabled = false;
            }
            else
            {
                residenceTimeCbx.Enabled = false;
                StatisticsTypeComboBox.Enabled = true;
            }
        }
    }
}
