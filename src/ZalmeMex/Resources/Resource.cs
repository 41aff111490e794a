using System.Drawing;
using System.Reflection;

namespace ZalmeMex.Resources
{
    /// <summary>
    /// Images embedded under Resources
    /// </summary>
    internal class Resource
    {
        private static Image _icontree_camera = null;

        /// <summary>
        /// Camera icon of the camera lists
        /// </summary>
        internal static Image icontree_camera
        {
            get
            {
                if (_icontree_camera == null)
                {
                    _icontree_camera = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZalmeMex.Resources.icontree_camera.png"));
                }
                return _icontree_camera;
            }
        }
    }
}
