/*
 * Checks how the plug-in definition registers its parts, and how its side panel and display
 * behave. The first test builds ZalmeMexDefinition directly, under the Smart Client and Service
 * environment types. The others start the plug-in through Host on a site of named groups and
 * cameras. They then click controls, switch tabs, or inject alarms and chat messages, and read
 * results back from the side panel's tree views and the display's list views by field name. The
 * environment type is global state, and test parallelization is disabled for the assembly, so
 * tests that change it do not clash.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Chat.Client;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using Xunit;
using ZalmeMex.Background;
using Message = VideoOS.Platform.Messaging.Message;

namespace ZalmeMex.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Record times are offsets from the time given to Host. With DateTime.Now, North has one
        /// record two seconds old and one a day and six hours old, and South has one three seconds
        /// old.
        /// </summary>
        private const string _szTwoCameras = "<Group Name='Lobby'><Camera Name='North' Channel='1'><Record Time='-00:00:02' In='4' Out='1' Stay='9'/>"
            + "<Record Time='-1.06:00:00' In='1' Out='1' Stay='9'/></Camera><Camera Name='South' Channel='2'><Record Time='-00:00:03' In='2' Out='2' Stay='9'/></Camera></Group>";

        [Fact]
        public void InitRegistersEveryPartInTheSmartClientAndCloseEmptiesTheLists()
        {
            EnvironmentManager.Instance.EnvironmentType = EnvironmentType.SmartClient;
            ZalmeMexDefinition definition = new ZalmeMexDefinition();
            definition.Init();

            // In the Smart Client, Init registers one plug-in of each kind. The workspace,
            // view-item and side-panel entries must be the very instances the definition keeps in
            // its fields.
            Assert.Same(definition._objZalmeMex, Assert.Single(definition.WorkSpacePlugins));
            Assert.Same(definition._objZalmeMex.GetDisplayPluginInstance(), Assert.Single(definition.ViewItemPlugins));
            Assert.Same(definition._objConditionSidePanel, Assert.Single(definition.SidePanelPlugins));
            // Two toolbar plug-ins, realtime first and history second; each generated instance is
            // initialised before its Title is read.
            Assert.Equal(new[] { ZalmeMexDefinition.g_szRealtimeTabName, ZalmeMexDefinition.g_szHistoryTabName }, definition.WorkSpaceToolbarPlugins.Select(p =>
            {
                WorkSpaceToolbarPluginInstance instance = p.GenerateWorkSpaceToolbarPluginInstance();
                instance.Init(null);
                return instance.Title;
            }));
            Assert.IsType<ZalmeMexBackgroundPlugin>(Assert.Single(definition.BackgroundPlugins));

            // Close must empty all five lists.
            definition.Close();
            Assert.Empty(definition.WorkSpacePlugins);
            Assert.Empty(definition.ViewItemPlugins);
            Assert.Empty(definition.SidePanelPlugins);
            Assert.Empty(definition.WorkSpaceToolbarPlugins);
            Assert.Empty(definition.BackgroundPlugins);

            // Under the Service environment only the background plug-in is registered. Each Host
            // constructor sets the environment back to Smart Client for later tests.
            EnvironmentManager.Instance.EnvironmentType = EnvironmentType.Service;
            ZalmeMexDefinition service = new ZalmeMexDefinition();
            service.Init();
            Assert.Empty(service.WorkSpacePlugins);
            Assert.Single(service.BackgroundPlugins);
        }

        [Fact]
        public void CameraListsTheCamerasAtAnyFolderDepthLessTheChosenOnesAndDeleteAndClearRemoveThem()
        {
            // Deep sits three groups down, so the camera list must search nested groups and not
            // only the top level.
            using (Host host = new Host("<Group Name='Floor 1'><Camera Name='North' Channel='1'/><Group Name='Wing'><Group Name='Room'><Camera Name='Deep' Channel='2'/></Group></Group></Group>"
                + "<Group Name='Floor 2'><Camera Name='South' Channel='3'/></Group>", DateTime.Now))
            {
                host.Click("SelectCameraBtn");
                // Sorted before comparing, so the order of the list is not fixed here. The next
                // click closes the list again.
                Assert.Equal(new[] { "Deep", "North", "South" }, host.Nodes("SelectCameraTreeView").OrderBy(n => n));
                host.Click("SelectCameraBtn");

                host.SelectCameras("North", "Deep");
                // The chosen cameras move to CameraTreeView, and the selectable list then offers
                // only South.
                Assert.Equal(new[] { "North", "Deep" }, host.Nodes("CameraTreeView"));
                host.Click("SelectCameraBtn");
                Assert.Equal(new[] { "South" }, host.Nodes("SelectCameraTreeView"));
                host.Click("SelectCameraBtn");

                TreeView cameraTreeView = Host.Get<TreeView>(host.SidePanel, "CameraTreeView");
                // Deleting the selected first node, North, leaves only Deep.
                cameraTreeView.SelectedNode = cameraTreeView.Nodes[0];
                Host.Get<ToolStripMenuItem>(host.SidePanel, "DeleteToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "Deep" }, host.Nodes("CameraTreeView"));

                // Clearing empties the chosen list and returns all three cameras to the selectable
                // one.
                host.Click("ClearListBtn");
                Assert.Empty(host.Nodes("CameraTreeView"));
                host.Click("SelectCameraBtn");
                Assert.Equal(3, host.Nodes("SelectCameraTreeView").Length);

                // Typed text filters; opening the list again shows every camera
                Host.Get<TextBox>(host.SidePanel, "SearchTextBox").Text = "Sou";
                // Setting the text is enough to filter, and Sou matches only South.
                Assert.Equal(new[] { "South" }, host.Nodes("SelectCameraTreeView"));
                host.Click("SelectCameraBtn");
                host.Click("SelectCameraBtn");
                Assert.Equal(3, host.Nodes("SelectCameraTreeView").Length);

                // Disposing the side panel must also dispose its camera tree.
                host.SidePanel.Dispose();
                Assert.True(Host.Get<TreeView>(host.SidePanel, "CameraTreeView").IsDisposed);
            }
        }

        [Fact]
        public void RealTimeTabHidesTheReportConditionsAndShowsTheRealTimeListHistoryBringsThemBack()
        {
            using (Host host = new Host(_szTwoCameras, DateTime.Now))
            {
                // On the realtime tab the report-type panel and the Search button are hidden.
                // ShownList finds the realtime list in front at the display's centre.
                host.ClickTab(ZalmeMexDefinition.g_szRealtimeTabName);
                Assert.False(Host.Get<Panel>(host.SidePanel, "ReportTypePanel").Visible);
                Assert.False(Host.Get<Button>(host.SidePanel, "SearchBtn").Visible);
                Assert.Equal("RealtimeListView", host.ShownList());

                // The history tab shows them again and brings the history list to the front.
                host.ClickTab(ZalmeMexDefinition.g_szHistoryTabName);
                Assert.True(Host.Get<Panel>(host.SidePanel, "ReportTypePanel").Visible);
                Assert.True(Host.Get<Button>(host.SidePanel, "SearchBtn").Visible);
                Assert.Equal("HistoryListView", host.ShownList());
            }
        }

        [Fact]
        public void HistoryTableRebuiltByCamerasChosenInRealTimeKeepsItsHeaderOnScreen()
        {
            using (Host host = new Host(_szTwoCameras, DateTime.Now))
            {
                // North is chosen on the history tab, then both cameras on the realtime tab. Back
                // on history, the table's columns must follow the latest choice.
                host.SelectCameras("North");
                host.ClickTab(ZalmeMexDefinition.g_szRealtimeTabName);
                host.SelectCameras("North", "South");
                host.ClickTab(ZalmeMexDefinition.g_szHistoryTabName);

                Assert.Equal(new[] { "Time", "North", "South" }, host.Table("HistoryListView")[0]);
                // HeaderInk copies the header row from the screen; any dark pixel shows the header
                // was painted after the rebuild. This needs the window visible on a desktop.
                Assert.NotEqual(0, host.HeaderInk("HistoryListView"));
            }
        }

        [Fact]
        public void ConditionsChangeListsTodaysEventsAndOnlyPeopleCountingAlarmsOfSelectedCamerasFollow()
        {
            using (Host host = new Host(_szTwoCameras, DateTime.Now))
            {
                host.SelectCameras("North");
                string[][] table = host.Table("RealtimeListView");
                // Choosing North lists today's events. The record two seconds old gives one row,
                // and the one a day and six hours old is left out, so the table is the header plus
                // one row.
                Assert.Equal(2, table.Length);
                Assert.Equal("North", table[1][0]);

                MessageCommunication communication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);
                // Three alarms are sent: North people counting, North motion and South people
                // counting.
                foreach (var alarm in new[] { Tuple.Create("North", "PeopleCounting"), Tuple.Create("North", "Motion"), Tuple.Create("South", "PeopleCounting") })
                {
                    Item camera = Host.Camera(alarm.Item1);
                    communication.TransmitMessage(new Message(MessageId.Server.NewAlarmIndication, new Alarm
                    {
                        EventHeader = new EventHeader { Message = alarm.Item2, Source = new EventSource { Name = camera.Name, FQID = camera.FQID }, Timestamp = new DateTime(2026, 5, 1, 9, 30, 0, DateTimeKind.Local) }
                    }));
                }

                table = host.Table("RealtimeListView");
                // Only the first alarm adds a row, because the motion alarm and the alarm from
                // unselected South are dropped. The row shows the camera, the local timestamp as
                // yyyy/MM/dd HH:mm:ss and the alarm message.
                Assert.Equal(3, table.Length);
                Assert.Equal(new[] { "North", "2026/05/01 09:30:00", "PeopleCounting" }, table[1]);
            }
        }

        [Fact]
        public void PeopleCountingChatResponsesReachTheRealTimeListAndRequestsDoNot()
        {
            using (Host host = new Host(_szTwoCameras, DateTime.Now))
            {
                // Closed and started again, the plug-in still takes each response once
                host.Definition.Close();
                host.Definition.Init();
                // A response and a request are sent through the chat client, and only the response
                // may appear.
                ChatClient.GetInstance().OnClickSend(new ChatData { szIp = "127.0.0.1", szData = "in 3", szType = "PeopleCounting_Response" });
                ChatClient.GetInstance().OnClickSend(new ChatData { szIp = "127.0.0.1", szData = "count?", szType = "PeopleCounting_Request" });

                string[][] table = host.Table("RealtimeListView");
                // Header plus one row: the sender's IP in the first column and the data in the
                // third.
                Assert.Equal(2, table.Length);
                Assert.Equal("127.0.0.1", table[1][0]);
                Assert.Equal("in 3", table[1][2]);
            }
        }
    }
}
