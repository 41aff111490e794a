using System;
using VideoOS.Platform.Client;

namespace ZalmeMex.Conditions
{
    /// <summary>
    /// Side panel of search conditions and camera choice
    /// </summary>
    public class SCWorkSpaceSidePanelPlugin : SidePanelPlugin
    {
        /// <summary>
        /// Created once, so the definition can subscribe to it before the host asks for it.
        /// </summary>
        private SCWorkSpaceSidePanelUserControl _objSidePanelUserControl = new SCWorkSpaceSidePanelUserControl();

        /// <summary>
        /// Returns a unique id for this plugin
        /// </summary>
        public override Guid Id { get { return ZalmeMexDefinition.ZalmeMexSidePanel; } }

        /// <summary>
        /// Name of the side panel
        /// </summary>
        public override string Name { get { return "People Counting Conditions"; } }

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

        public override SidePanelUserControl GenerateUserControl()
        {
            return _objSidePanelUserControl;
        }

        public SCWorkSpaceSidePanelUserControl GetSCWorkSpaceSidePanelUserControlInstance()
        {
            return _objSidePanelUserControl;
        }
    }
}
