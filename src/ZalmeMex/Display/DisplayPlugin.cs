using System;
using System.Drawing;
using System.Reflection;
using VideoOS.Platform.Client;

namespace ZalmeMex.Display
{
    /// <summary>
    /// People counting work space
    /// </summary>
    public class DisplayPlugin: ViewItemPlugin
    {
        /// <summary>
        /// A single manager is shared by every view item, so all views of this plugin show the same
        /// user control and state.
        /// </summary>
        private DisplayManager _objDisplayManager = new DisplayManager();
        /// <summary>
        /// Static, so every new plugin instance loads the icon again and replaces the icon shared
        /// by all instances.
        /// </summary>
        private static Image _treeNodeImage = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayPlugin"/> class.
        /// </summary>
        public DisplayPlugin()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string executingAssemblyName = executingAssembly.GetName().Name;
            // The resource name must be the assembly name plus the full path; if it is missing,
            // GetManifestResourceStream returns null and loading the image throws.
            _treeNodeImage = Image.FromStream(executingAssembly.GetManifestResourceStream(executingAssemblyName + ".Resources.ZalmeMexWorkSpace.bmp"));
        }

        /// <summary>
        /// Generates a ViewItemManager for each ViewItem. ViewItemPlugins that only work with
        /// a single ViewItem, can return the same instance each time this method is called.
        /// </summary>
        /// <returns>ViewItemManager instance</returns>
        public override ViewItemManager GenerateViewItemManager()
        {
            return _objDisplayManager;
        }

        /// <summary>
        /// Returns a unique id for this plugin
        /// </summary>
        public override Guid Id { get { return ZalmeMexDefinition.ZalmeMexWorkSpaceViewItemPluginId; } }

        /// <summary>
        /// Return an icon (16x16 pixels) representing this plugin.
        /// (This icon will only be visible when the user has not yet made any selection of the available view layouts)
        /// </summary>
        public override Image Icon { get { return _treeNodeImage; } }

        /// <summary>
        /// Return user a visual name of this plugin.
        /// (This will be shown to the user only when they have not yet made any selection of the available view layouts)
        /// </summary>
        public override string Name { get { return "WorkSpace Plugin View Item"; } }

        /// <summary>
        /// Init
        /// </summary>
        public override void Init()
        {

        }

        /// <summary>
        /// Close
        /// </summary>
        public override void Close()
        {

        }

        public override bool HideSetupItem
        {
            get { return false; }
        }

        public DisplayManager GetDisplayManagerInstance()
        {
            return _objDisplayManager;
        }
    }
}
