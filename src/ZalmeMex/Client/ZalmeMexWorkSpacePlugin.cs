using System;
using System.Drawing;
using VideoOS.Platform.Client;
using ZalmeMex.Display;

namespace ZalmeMex.Client
{
    /// <summary>
    /// People counting workspace: one pane holding the display view item
    /// </summary>
    public class ZalmeMexWorkSpacePlugin : WorkSpacePlugin
    {
        private DisplayPlugin _objDisplayPlugin = new DisplayPlugin();

        /// <summary>
        /// Returns a unique id for this plugin
        /// </summary>
        public override Guid Id { get { return ZalmeMexDefinition.ZalmeMexWorkSpacePluginId; } }

        /// <summary>
        /// Name of the workspace
        /// </summary>
        public override string Name { get { return "People Counting"; } }

        /// <summary>
        /// Lays the workspace out as one pane filling it, holding the display
        /// </summary>
        public override void Init()
        {
            ViewAndLayoutItem.Layout = new Rectangle[] { new Rectangle(0, 0, 1000, 1000) };
            ViewAndLayoutItem.InsertViewItemPlugin(0, _objDisplayPlugin);
        }

        /// <summary>
        /// Close
        /// </summary>
        public override void Close()
        {

        }

        public DisplayPlugin GetDisplayPluginInstance()
        {
            return _objDisplayPlugin;
        }
    }
}
