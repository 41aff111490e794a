using VideoOS.Platform.Client;

namespace ZalmeMex.Tab
{
    /// <summary>
    /// Toolbar plugin of one tab button; the title names the tab.
    /// </summary>
    public class SetViewItemBackgroundColorWorkSpaceToolbarPlugin : WorkSpaceToolbarPlugin
    {
        /// <summary>
        /// Created once, so the subscriptions made in the definition's Init reach the button the
        /// host shows.
        /// </summary>
        private SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance _objInstance = new SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance();

        public SetViewItemBackgroundColorWorkSpaceToolbarPlugin(string title)
        {
            _objInstance.SetTitle(title);
        }

        public override WorkSpaceToolbarPluginInstance GenerateWorkSpaceToolbarPluginInstance()
        {
            return _objInstance;
        }

        public SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance GetSetViewItemBackgroundColorWorkSpaceToolbarPluginInstance()
        {
            return _objInstance;
        }
    }
}
