// Host example: stands in for the host's Smart Client window, which can't run here. Tab buttons on
// top, the side panel on the left, the workspace's view filling the rest.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;
using ZalmeMex;

namespace SmartClient
{
    public class HostWindow : Form
    {
        private readonly List<WorkSpaceToolbarPluginInstance> _lstToolbarInstances = new List<WorkSpaceToolbarPluginInstance>();

        public HostWindow(ZalmeMexDefinition definition)
        {
            Text = definition.Name;
            Size = new Size(1100, 860);

            // Only the first workspace, its first pane's view item and the first side panel are
            // shown, with the view filling the window and ignoring the pane layout, where the
            // Smart Client shows every part as laid out.
            WorkSpacePlugin workSpace = definition.WorkSpacePlugins[0];
            workSpace.Init();
            ViewItemUserControl view = workSpace.ViewAndLayoutItem.ViewItemPlugins[0].GenerateViewItemManager().GenerateViewItemUserControl();
            view.Init();
            view.Dock = DockStyle.Fill;
            Controls.Add(view);

            SidePanelUserControl sidePanel = definition.SidePanelPlugins[0].GenerateUserControl();
            sidePanel.Init();
            sidePanel.Dock = DockStyle.Left;
            Controls.Add(sidePanel);

            FlowLayoutPanel toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            foreach (WorkSpaceToolbarPlugin plugin in definition.WorkSpaceToolbarPlugins)
            {
                WorkSpaceToolbarPluginInstance instance = plugin.GenerateWorkSpaceToolbarPluginInstance();
                instance.Init(null);
                Button button = new Button { Text = instance.Title, AutoSize = true };
                button.Click += (sender, e) => instance.Activate();
                toolbar.Controls.Add(button);
                _lstToolbarInstances.Add(instance);
            }
            Controls.Add(toolbar);

            FormClosed += (sender, e) =>
            {
                _lstToolbarInstances.ForEach(i => i.Close());
                sidePanel.Close();
                view.Close();
                workSpace.Close();
                foreach (BackgroundPlugin backgroundPlugin in definition.BackgroundPlugins)
                {
                    backgroundPlugin.Close();
                }
                definition.Close();
            };
        }
    }
}
