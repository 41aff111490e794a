using System;
using VideoOS.Platform.Background;

namespace ZalmeMex.Background
{
    /// <summary>
    /// Background plugin of ZalmeMex
    /// </summary>
    public class ZalmeMexBackgroundPlugin : BackgroundPlugin
    {
        /// <summary>
        /// Returns a unique id for this plugin
        /// </summary>
        public override Guid Id { get { return ZalmeMexDefinition.ZalmeMexBackgroundPlugin; } }

        /// <summary>
        /// Name of the background plugin
        /// </summary>
        public override string Name { get { return "ZalmeMex BackgroundPlugin"; } }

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
    }
}
