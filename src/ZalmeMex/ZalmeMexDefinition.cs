/*
 * Registers the plugin with the video platform and builds the plugin objects that the platform
 * reads through the list properties. In a Smart Client environment, Init creates two tab toolbars,
 * a side panel and a workspace, lists them, and wires their events. Tab changes reach the display
 * control and the side panel, while condition changes, alarms and chat reach the display control.
 * Close removes those subscriptions and empties the lists but keeps the objects, so Init and Close
 * are meant to alternate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZalmeMex.Background;
using ZalmeMex.Conditions;
using ZalmeMex.Data;
using ZalmeMex.Tab;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;
using ZalmeMex.Client;
using VideoOS.Platform.Data;

namespace ZalmeMex
{
    public class ZalmeMexDefinition : VideoOS.Platform.PluginDefinition
    {
        /// <summary>
        /// Init appends to these lists and Close clears them, so they only hold what the most
        /// recent Init added.
        /// </summary>
        private List<BackgroundPlugin> _backgroundPlugins = new List<BackgroundPlugin>();
        private List<ViewItemPlugin> _viewItemPlugin = new List<ViewItemPlugin>();
        private List<WorkSpacePlugin> _workSpacePlugins = new List<WorkSpacePlugin>();
        private List<SidePanelPlugin> _workSpaceSidePanelPlugins = new List<SidePanelPlugin>();
        private List<WorkSpaceToolbarPlugin> _workSpaceToolbarPlugins= new List<WorkSpaceToolbarPlugin>();
        /// <summary>
        /// Activate raises a tab event only for a toolbar title that equals one of these strings
        /// exactly, padding spaces included.
        /// </summary>
        public static string g_szRealtimeTabName = "  Real-Time   ";
        public static string g_szHistoryTabName = "   History     ";

        /// <summary>
        /// Init creates each of these at most once, and Close keeps them, so a later Init reuses
        /// the same objects.
        /// </summary>
        public SetViewItemBackgroundColorWorkSpaceToolbarPlugin _objRealtimeToolbar=null;
        public SetViewItemBackgroundColorWorkSpaceToolbarPlugin _objHistoryToolbar=null;
        public SCWorkSpaceSidePanelPlugin _objConditionSidePanel = null;
        public ZalmeMexWorkSpacePlugin _objZalmeMex = null;
        
        internal static System.Guid ZalmeMexPluginId = new System.Guid("95d06bf4-26ca-4025-9466-a9cc6f6f9d60");
        internal static System.Guid ZalmeMexKind = new System.Guid("3cef90ca-04ec-425a-b604-fcfd57ec5d98");
        internal static System.Guid ZalmeMexSidePanel = new System.Guid("6bae4ee9-ba89-48a0-b30f-5fa4c0882bdd");
        internal static System.Guid ZalmeMexViewItemPlugin = new System.Guid("f0d59858-2f0d-4da5-a34b-c3e60115e3e7");
        internal static System.Guid ZalmeMexOptionsDialog = new System.Guid("6b32f181-8d7f-4d8c-9f39-76132f67d98c");
        internal static System.Guid ZalmeMexBackgroundPlugin = new System.Guid("db623404-f7ba-48f5-a3eb-c5adeadde423");
        internal static System.Guid ZalmeMexWorkSpacePluginId = new System.Guid("f3dbdb3d-3e00-466b-a0ee-11298ab7e52f");
        internal static System.Guid ZalmeMexWorkSpaceViewItemPluginId = new System.Guid("567dd26f-3ba3-4010-a15e-86c98731523a");

        private static Image _treeNodeImage;
        private static Image _topTreeNodeImage;

        private UserControl _treeNodeInofUserControl;

        internal static Image TreeNodeImage
        {
            get { return _treeNodeImage; }
        }

        /// <summary>
        /// Loads images embedded in this assembly under names built from the assembly name; for an
        /// assembly named ZalmeMex, the first lookup is ZalmeMex.Resources.ZalmeMex.bmp. When a
        /// resource is missing, its stream is null and the image field stays null.
        /// </summary>
        static ZalmeMexDefinition()
        {
            System.Reflection.Assembly myAssembly = Assembly.GetExecutingAssembly();
            string assemblyName = myAssembly.GetName().Name;
            // The stream is left open, since Image.FromStream needs it to stay open for as long as
            // the image is used.
            Stream imageStream = myAssembly.GetManifestResourceStream(assemblyName + ".Resources.ZalmeMex.bmp");
            if (imageStream != null)
                _treeNodeImage = Image.FromStream(imageStream);

            Stream topImage = myAssembly.GetManifestResourceStream(assemblyName + ".Resources.Server.png");
            if (topImage != null)
                _topTreeNodeImage = Image.FromStream(topImage);
        }

        #region PluginDefinition Members

        /// <summary>
        /// Returning null here and in SecurityActions, ItemNodes and OptionsDialogPlugins means the
        /// plugin offers none of these; the SecurityActions setter discards any value it is given.
        /// </summary>
        public override List<string> PluginDefinedMessageIds
        {
            get { return null; }
        }

        public override List<SecurityAction> SecurityActions
        {
            get { return null; }
            set {}
        }

        /// <summary>
        /// Only the Smart Client environment gets the toolbars, side panel and workspace, whereas
        /// every environment gets a background plugin.
        /// </summary>
        public override void Init()
        {
            if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
            {
                // The null checks keep objects from an earlier Init, but the list additions and
                // subscriptions below repeat on every call. They therefore depend on Close running
                // in between; otherwise each plugin is listed twice and each handler runs twice
                // per event.
                if (_objRealtimeToolbar == null)
                {
                    _objRealtimeToolbar = new SetViewItemBackgroundColorWorkSpaceToolbarPlugin(g_szRealtimeTabName);
                }

                if (_objHistoryToolbar == null)
                {
                    _objHistoryToolbar = new SetViewItemBackgroundColorWorkSpaceToolbarPlugin(g_szHistoryTabName);
                }
                
                if (_objConditionSidePanel == null)
                {
                    _objConditionSidePanel = new SCWorkSpaceSidePanelPlugin();
                }

                if (_objZalmeMex == null)
                {
                    _objZalmeMex = new ZalmeMexWorkSpacePlugin();
                
                }
                
                

                _workSpacePlugins.Add(_objZalmeMex);
                
                // The display user control reached through this display plugin is the target of
                // every subscription below except the side panel's tab handler.
                _viewItemPlugin.Add(_objZalmeMex.GetDisplayPluginInstance());
                
                _workSpaceSidePanelPlugins.Add(_objConditionSidePanel);
                _workSpaceToolbarPlugins.Add(_objRealtimeToolbar);
                _workSpaceToolbarPlugins.Add(_objHistoryToolbar);

                _objConditionSidePanel.GetSCWorkSpaceSidePanelUserControlInstance().ConditionsChangedNotify += _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleConditionsParamChangedAlarm;

                // Each toolbar raises TabClickNotify from Activate. A multicast event calls its
                // handlers in subscription order, so the display control hears of a tab change
                // before the side panel does.
                _objHistoryToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify += _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleTabChangedEvent;
                _objRealtimeToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify += _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleTabChangedEvent;

                _objHistoryToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify += _objConditionSidePanel.GetSCWorkSpaceSidePanelUserControlInstance().fnHandleTabChangedEvent;
                _objRealtimeToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify += _objConditionSidePanel.GetSCWorkSpaceSidePanelUserControlInstance().fnHandleTabChangedEvent;

                MilestoneDataInteraction.GetInstance().MilestoneAlarmNotify += _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleMilestoneAlarmCallBack;
                MilestoneDataInteraction.GetInstance().ChatNotify += _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleMilestoneChatCallBack;
            }

            // This sits outside the environment check, so every Init creates a new background
            // plugin in any environment.
            _backgroundPlugins.Add(new ZalmeMexBackgroundPlugin());
        }

        /// <summary>
        /// The lists are emptied and the event subscriptions made in Init are removed, so a later
        /// Init makes them once again; the instance fields remain.
        /// </summary>
        public override void Close()
        {
            // Only the Smart Client branch of Init sets _objZalmeMex, and that branch also sets
            // the side panel and both toolbars, so this single check covers them too. Outside
            // Smart Client nothing was subscribed, and the block is skipped.
            if (_objZalmeMex != null)
            {
                // Each removal passes the same handler as one addition in Init, which is what lets
                // -= find it.
                _objConditionSidePanel.GetSCWorkSpaceSidePanelUserControlInstance().ConditionsChangedNotify -= _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleConditionsParamChangedAlarm;
                _objHistoryToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify -= _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleTabChangedEvent;
                _objRealtimeToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify -= _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleTabChangedEvent;
                _objHistoryToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify -= _objConditionSidePanel.GetSCWorkSpaceSidePanelUserControlInstance().fnHandleTabChangedEvent;
                _objRealtimeToolbar.GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance().TabClickNotify -= _objConditionSidePanel.GetSCWorkSpaceSidePanelUserControlInstance().fnHandleTabChangedEvent;
                MilestoneDataInteraction.GetInstance().MilestoneAlarmNotify -= _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleMilestoneAlarmCallBack;
                MilestoneDataInteraction.GetInstance().ChatNotify -= _objZalmeMex.GetDisplayPluginInstance().GetDisplayManagerInstance().GetDisplayUserControlInstance().fnHandleMilestoneChatCallBack;
            }

            // Once these lists are empty, the platform sees no plugins through the properties
            // until Init runs again.
            _viewItemPlugin.Clear();
            _backgroundPlugins.Clear();

            _workSpacePlugins.Clear();

            _workSpaceSidePanelPlugins.Clear();

            _workSpaceToolbarPlugins.Clear();
        }

        public override Guid Id
        {
            get { return ZalmeMexPluginId; }
        }

        public override Guid SharedNodeId
        {
            get { return Guid.Empty; }
        }

        public override string Name
        {
            get { return "ZalmeMex"; }
        }

        public override string Manufacturer
        {
            get { return "RALDATIA"; }
        }

        public override string VersionString
        {
            get { return "1.0.4.5"; }
        }

        /// <summary>
        /// Returns the image loaded from Server.png in the static constructor, or null when that
        /// resource was not found.
        /// </summary>
        public override Image Icon
        {
            get
            {
                return _topTreeNodeImage;
            }
        }

        public override List<ItemNode> ItemNodes
        {
            get
            {
                return null;
            }
        }

        // True if user control is a full panel
        public override bool UserControlFillEntirePanel
        {
            get { return false; }
        }

        public override UserControl GenerateUserControl()
        {
            return null;
        }

        /// <summary>
        /// Like SidePanelPlugins, WorkSpacePlugins, WorkSpaceToolbarPlugins and BackgroundPlugins,
        /// this returns the live list. It is therefore empty rather than null before Init, and it
        /// reflects every change that Init and Close make.
        /// </summary>
        public override List<ViewItemPlugin> ViewItemPlugins
        {
            get { return _viewItemPlugin; }
        }

        public override List<OptionsDialogPlugin> OptionsDialogPlugins
        {
            get { return null; }
        }
        
        public override List<SidePanelPlugin> SidePanelPlugins
        {
            get { return _workSpaceSidePanelPlugins; }
        }

        public override List<WorkSpacePlugin> WorkSpacePlugins
        {
            get { return _workSpacePlugins; }
        }
        
        public override List<WorkSpaceToolbarPlugin> WorkSpaceToolbarPlugins
        {
            get
            {
                return _workSpaceToolbarPlugins;
            }
        }

        public override List<BackgroundPlugin> BackgroundPlugins
        {
            get { return _backgroundPlugins; }
        }

        #endregion

    }
}
