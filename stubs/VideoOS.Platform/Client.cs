// Stand-in for the host's SDK (VideoOS.Platform.Client, .Admin, .Background, .Login, .Data): the
// host program can't run here. The Smart Client's plug-in parts, as the plug-in overrides them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.Platform.Client
{
    public abstract class ViewItemPlugin
    {
        public abstract Guid Id { get; }
        public abstract Image Icon { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public abstract ViewItemManager GenerateViewItemManager();

        public virtual bool HideSetupItem
        {
            get { return true; }
        }
    }

    public abstract class ViewItemManager
    {
        protected ViewItemManager(string szName)
        {
            Name = szName;
        }

        public string Name { get; private set; }
        public abstract ViewItemUserControl GenerateViewItemUserControl();
        public abstract PropertiesUserControl GeneratePropertiesUserControl();
    }

    public class ViewItemUserControl : UserControl
    {
        public virtual void Init()
        {
        }

        public virtual void Close()
        {
        }
    }

    public class PropertiesUserControl : UserControl
    {
    }

    public abstract class SidePanelPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public abstract SidePanelUserControl GenerateUserControl();
    }

    public class SidePanelUserControl : UserControl
    {
        public virtual void Init()
        {
        }

        public virtual void Close()
        {
        }
    }

    /// <summary>
    /// A workspace: its Init lays out the panes of ViewAndLayoutItem, which the host shows.
    /// </summary>
    public abstract class WorkSpacePlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();

        public ViewAndLayoutItem ViewAndLayoutItem { get; } = new ViewAndLayoutItem();
    }

    /// <summary>
    /// Pane rectangles on a 1000 x 1000 grid, and the view item plugin placed in each.
    /// </summary>
    public class ViewAndLayoutItem
    {
        private Rectangle[] _layout = new Rectangle[0];

        public Rectangle[] Layout
        {
            get { return _layout; }
            set
            {
                _layout = value;
                ViewItemPlugins = new ViewItemPlugin[value.Length];
            }
        }

        public ViewItemPlugin[] ViewItemPlugins { get; private set; } = new ViewItemPlugin[0];

        public void InsertViewItemPlugin(int iIndex, ViewItemPlugin plugin)
        {
            ViewItemPlugins[iIndex] = plugin;
        }
    }

    public abstract class WorkSpaceToolbarPlugin
    {
        public abstract WorkSpaceToolbarPluginInstance GenerateWorkSpaceToolbarPluginInstance();
    }

    public abstract class WorkSpaceToolbarPluginInstance
    {
        public string Title { get; set; }
        public abstract void Init(Item window);
        public abstract void Activate();
        public abstract void Close();
    }
}

namespace VideoOS.Platform.Admin
{
    public abstract class OptionsDialogPlugin
    {
    }
}

namespace VideoOS.Platform.Background
{
    public abstract class BackgroundPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
    }
}

namespace VideoOS.Platform.Login
{
    public class LoginSettings
    {
        public bool IsBasicUser { get; set; }
    }

    /// <summary>
    /// Sign-in can't be had here: every site reads as logged in by its Windows user.
    /// </summary>
    public static class LoginSettingsCache
    {
        /// <summary>
        /// The site is ignored, and each call gives a new settings object with IsBasicUser false,
        /// where the SDK returns the settings the given site was logged in with.
        /// </summary>
        public static LoginSettings GetLoginSettings(Item site)
        {
            return new LoginSettings();
        }
    }
}

namespace VideoOS.Platform.Data
{
    public class Alarm
    {
        public EventHeader EventHeader { get; set; }
    }

    public class EventHeader
    {
        public string Message { get; set; }
        public EventSource Source { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class EventSource
    {
        public string Name { get; set; }
        public FQID FQID { get; set; }
    }
}
