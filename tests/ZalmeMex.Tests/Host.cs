using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SmartClient;
using DHPeopleCounting;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using ZalmeMex.Conditions;
using ZalmeMex.Display;
using Message = VideoOS.Platform.Messaging.Message;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalmeMex.Tests
{
    /// <summary>
    /// Starts the plug-in on a site as the host example does, with its camera and event-server
    /// stand-ins, and drives its controls as a user does.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        public readonly ZalmeMexDefinition Definition = new ZalmeMexDefinition();
        public readonly HostWindow Window;
        private readonly CameraStandIn _objCamera;
        private readonly EventServerStandIn _objEventServer;
        /// <summary>
        /// Each held command's arguments: the message, its camera and its sender
        /// </summary>
        private readonly Queue<object[]> _queHeldCommands = new Queue<object[]>();
        private readonly object _objReportReceiver;
        private object _objHoldReceiver;

        /// <summary>
        /// People entered in each bucket of each camera, as each report of a search was sent
        /// </summary>
        public readonly List<int[][]> Reports = new List<int[][]>();

        public Host(string szGroups, DateTime startTime)
        {
            Site site = Site.Parse("<Site>" + szGroups + "</Site>", startTime);
            EnvironmentManager.Instance.EnvironmentType = EnvironmentType.SmartClient;
            Definition.Init();
            _objCamera = new CameraStandIn(site);
            _objEventServer = new EventServerStandIn(site);
            Window = new HostWindow(Definition);
            // At the screen's corner, where each test's window is whole on screen
            Window.StartPosition = FormStartPosition.Manual;
            Window.Location = Point.Empty;
            Window.Show();
            _objReportReceiver = EnvironmentManager.Instance.RegisterReceiver((message, dest, source) =>
            {
                Reports.Add(((PeopleCountingDataAndParams)message.Data).peopleCountingData.Select(m => m.lstPeopleCountingData.Select(b => b.iEnter).ToArray()).ToArray());
                return null;
            }, new MessageIdFilter((string)typeof(PluginIntenalData).GetField("SearchPeopleCountData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)));
        }

        /// <summary>
        /// From here on the plug-in's driver commands wait, as on their way to real cameras, until
        /// AnswerCommands; the reports are counted anew
        /// </summary>
        public void HoldCommands()
        {
            _objCamera.Close();
            _objHoldReceiver = EnvironmentManager.Instance.RegisterReceiver((message, dest, source) =>
            {
                _queHeldCommands.Enqueue(new object[] { message, dest, source });
                return null;
            }, new MessageIdFilter("Control.DriverCommand"));
            Reports.Clear();
        }

        /// <summary>
        /// The cameras answer the waiting commands in the order they were sent, then those the
        /// answers lead to; a reply that fnOwnReply gives is sent in the camera's place. Returns
        /// how many were answered.
        /// </summary>
        public int AnswerCommands(Func<DriverCommandData, string> fnOwnReply = null)
        {
            MethodInfo answer = typeof(CameraStandIn).GetMethod("fnHandleDriverCommand", BindingFlags.NonPublic | BindingFlags.Instance);
            int iCount = 0;
            for (; _queHeldCommands.Count > 0; iCount++)
            {
                object[] command = _queHeldCommands.Dequeue();
                DriverCommandData data = (DriverCommandData)((Message)command[0]).Data;
                string szReply = fnOwnReply == null ? null : fnOwnReply(data);
                if (szReply == null)
                {
                    answer.Invoke(_objCamera, command);
                }
                else
                {
                    EnvironmentManager.Instance.SendMessage(new Message("Control.DriverResponse", new DriverResponseData { Success = true, Response = szReply, SyncObject = data.SyncObject }));
                }
            }
            return iCount;
        }

        public SCWorkSpaceSidePanelUserControl SidePanel
        {
            get { return Definition._objConditionSidePanel.GetSCWorkSpaceSidePanelUserControlInstance(); }
        }

        public DisplayUserControl Display
        {
            get { return Definition._objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance(); }
        }

        public static T Get<T>(Control control, string szName)
        {
            return (T)control.GetType().GetField(szName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        public void Click(string szButton)
        {
            Get<Button>(SidePanel, szButton).PerformClick();
        }

        public void ClickTab(string szTitle)
        {
            Window.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == szTitle).PerformClick();
        }

        public string[] Nodes(string szTreeView)
        {
            return Get<TreeView>(SidePanel, szTreeView).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>
        /// Camera, check the named cameras, OK
        /// </summary>
        public void SelectCameras(params string[] names)
        {
            Click("SelectCameraBtn");
            foreach (TreeNode node in Get<TreeView>(SidePanel, "SelectCameraTreeView").Nodes)
            {
                node.Checked = names.Contains(node.Text);
            }
            Click("SelectedBtn");
        }

        /// <summary>
        /// Sets the range and the combo boxes by index (-1 leaves one as it is), then Search
        /// </summary>
        public void Search(DateTime start, DateTime end, int iRule = -1, int iReport = -1, int iStatistics = -1)
        {
            Get<DateTimePicker>(SidePanel, "startDateTimePicker").Value = start;
            Get<DateTimePicker>(SidePanel, "endDateTimePicker").Value = end;
            foreach (var combo in new[] { Tuple.Create("StatisticsTypeComboBox", iStatistics), Tuple.Create("ruleTypeCbx", iRule), Tuple.Create("ReportTypeComboBox", iReport) })
            {
                if (combo.Item2 >= 0)
                {
                    Get<ComboBox>(SidePanel, combo.Item1).SelectedIndex = combo.Item2;
                }
            }
            Click("SearchBtn");
        }

        /// <summary>
        /// The display's list: the header, then each row
        /// </summary>
        public string[][] Table(string szListView)
        {
            ListView listView = Get<ListView>(Display, szListView);
            return new[] { listView.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray() }
                .Concat(listView.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()))
                .ToArray();
        }

        /// <summary>
        /// Name of the list in front at the display's centre: the one the user sees
        /// </summary>
        public string ShownList()
        {
            return Display.GetChildAtPoint(new Point(Display.Width / 2, Display.Height / 2), GetChildAtPointSkip.Invisible).Name;
        }

        /// <summary>
        /// Dark pixels on the screen inside the list's header row, once pending paints are done
        /// </summary>
        public int HeaderInk(string szListView)
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            ListView listView = Get<ListView>(Display, szListView);
            using (Bitmap header = new Bitmap(listView.Width - 8, 12))
            {
                using (Graphics graphics = Graphics.FromImage(header))
                {
                    graphics.CopyFromScreen(listView.PointToScreen(new Point(4, 2)), Point.Empty, header.Size);
                }
                return Enumerable.Range(0, header.Width * header.Height).Count(i => header.GetPixel(i % header.Width, i / header.Width).R < 200);
            }
        }

        public static Item Camera(string szName)
        {
            return Find(Configuration.Instance.GetItems(ItemHierarchy.SystemDefined).ToArray(), szName);
        }

        private static Item Find(Item[] items, string szName)
        {
            return items.Select(i => i.Name == szName ? i : Find(i.GetChildren().ToArray(), szName)).FirstOrDefault(i => i != null);
        }

        public void Dispose()
        {
            EnvironmentManager.Instance.UnRegisterReceiver(_objReportReceiver);
            if (_objHoldReceiver != null)
            {
                EnvironmentManager.Instance.UnRegisterReceiver(_objHoldReceiver);
            }
            Window.Close();
            _objCamera.Close();
            _objEventServer.Close();
        }
    }
}
