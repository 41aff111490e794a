// Host example: stands in for the host's Smart Client, which can't run here. It loads the site
// file given as the argument, starts the plug-in as the host does and shows its parts.
using System;
using System.IO;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Background;
using ZalmeMex;

namespace SmartClient
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Site site = Site.Parse(File.ReadAllText(args[0]), DateTime.Now);
            EnvironmentManager.Instance.EnvironmentType = EnvironmentType.SmartClient;
            ZalmeMexDefinition definition = new ZalmeMexDefinition();
            definition.Init();
            foreach (BackgroundPlugin backgroundPlugin in definition.BackgroundPlugins)
            {
                backgroundPlugin.Init();
            }
            CameraStandIn camera = new CameraStandIn(site);
            EventServerStandIn eventServer = new EventServerStandIn(site);
            Application.Run(new HostWindow(definition));
            eventServer.Close();
            camera.Close();
        }
    }
}
