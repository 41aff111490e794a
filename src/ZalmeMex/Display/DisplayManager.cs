using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace ZalmeMex.Display
{
    /// <summary>
    /// Worl space manager
    /// </summary>
    public class DisplayManager : ViewItemManager
    {
        /// <summary>
        /// Created once per manager and returned for every view item, so two view items of this
        /// plugin cannot show different content.
        /// </summary>
        private DisplayUserControl _objDisplayUserControl = new DisplayUserControl();

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayManager"/> class.
        /// </summary>
        public DisplayManager() : base("HistoryViewItemManager")
        {

        }

        /// <summary>
        /// Generates ViewItemPlugin.UserControl for each ViewItem. ViewItemManagers that only work with
        /// a single ViewItem, can return the same instance each time this method is called.
        /// </summary>
        /// <returns>ViewItemUserControl instance</returns>
        public override VideoOS.Platform.Client.ViewItemUserControl GenerateViewItemUserControl()
        {
            return _objDisplayUserControl;
        }

        /// <summary>
        /// Generates PropertiesUserControl for each ViewItem. ViewItemManagers that only work with
        /// a single ViewItem, can return the same instance each time this method is called.
        /// </summary>
        /// <returns>PropertiesUserControl instance</returns>
        public override PropertiesUserControl GeneratePropertiesUserControl()
        {
            // Unlike the display control, this returns a new properties control on every call.
            return new PropertiesUserControl();
        }

        public DisplayUserControl GetDisplayUserControlInstance()
        {
            return _objDisplayUserControl;
        }
    }
}
