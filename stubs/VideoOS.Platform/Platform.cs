// Stand-in for the host's SDK (VideoOS.Platform): the host program can't run here. It holds only
// what the plug-in and the host example call, and keeps their state in this process.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using Message = VideoOS.Platform.Messaging.Message;

namespace VideoOS.Platform
{
    /// <summary>
    /// What a plug-in tells the host about itself and its parts.
    /// </summary>
    public abstract class PluginDefinition
    {
        public abstract List<string> PluginDefinedMessageIds { get; }
        public abstract List<SecurityAction> SecurityActions { get; set; }
        public abstract void Init();
        public abstract void Close();
        public abstract Guid Id { get; }
        public abstract Guid SharedNodeId { get; }
        public abstract string Name { get; }
        public abstract string Manufacturer { get; }
        public abstract string VersionString { get; }
        public abstract Image Icon { get; }
        public abstract List<ItemNode> ItemNodes { get; }
        public abstract bool UserControlFillEntirePanel { get; }
        public abstract UserControl GenerateUserControl();
        public abstract List<ViewItemPlugin> ViewItemPlugins { get; }
        public abstract List<OptionsDialogPlugin> OptionsDialogPlugins { get; }
        public abstract List<SidePanelPlugin> SidePanelPlugins { get; }
        public abstract List<WorkSpacePlugin> WorkSpacePlugins { get; }
        public abstract List<WorkSpaceToolbarPlugin> WorkSpaceToolbarPlugins { get; }
        public abstract List<BackgroundPlugin> BackgroundPlugins { get; }
    }

    public enum EnvironmentType
    {
        SmartClient,
        Service
    }

    /// <summary>
    /// The host's environment and its message bus, which calls receivers at once on the caller's
    /// thread.
    /// </summary>
    public class EnvironmentManager
    {
        private static readonly EnvironmentManager _objInstance = new EnvironmentManager();
        private readonly MessageReceivers _objReceivers = new MessageReceivers();

        public static EnvironmentManager Instance
        {
            get { return _objInstance; }
        }

        /// <summary>
        /// Set by whoever starts the plug-in.
        /// </summary>
        public EnvironmentType EnvironmentType { get; set; }

        /// <summary>
        /// A fixed item named localhost on port 80 with a new id each run, where the SDK gives the
        /// site the user logged in to.
        /// </summary>
        public Item MasterSite { get; } = new Item(new FQID(Guid.NewGuid(), Guid.Empty, FolderType.No), "localhost") { ServerId = new ServerId("localhost", 80) };

        /// <summary>
        /// The current Windows user name with an empty password, where the SDK gives the credential
        /// used at login.
        /// </summary>
        public NetworkCredential LoginNetworkCredential { get; } = new NetworkCredential(Environment.UserName, string.Empty);

        /// <summary>
        /// Writes one line to standard error and drops the exception, where the SDK writes to its
        /// log file.
        /// </summary>
        public void Log(string source, bool isError, string where, string text, Exception exception)
        {
            Console.Error.WriteLine("{0} {1} {2}: {3}", source, isError ? "error" : "info", where, text);
        }

        public object RegisterReceiver(MessageReceiver receiver, MessageIdFilter filter)
        {
            return _objReceivers.Register(filter, receiver);
        }

        public void UnRegisterReceiver(object registration)
        {
            _objReceivers.UnRegister(registration);
        }

        public void SendMessage(Message message)
        {
            SendMessage(message, null, null);
        }

        public void SendMessage(Message message, FQID destination)
        {
            SendMessage(message, destination, null);
        }

        public void SendMessage(Message message, FQID destination, FQID sender)
        {
            _objReceivers.Send(message, destination, sender);
        }
    }

    public class ServerId
    {
        public ServerId(string szHostname, int iPort)
        {
            ServerHostname = szHostname;
            Serverport = iPort;
        }

        public string ServerHostname { get; private set; }
        public int Serverport { get; private set; }
    }

    public enum FolderType
    {
        No,
        UserDefined
    }

    public static class Kind
    {
        public static readonly Guid Camera = new Guid("5135ba21-f1dc-4321-806a-6ce2017343c0");
    }

    /// <summary>
    /// Identifies an item; two with the same id, kind and folder type are equal.
    /// </summary>
    public class FQID
    {
        public FQID(Guid objectId, Guid kind, FolderType folderType)
        {
            ObjectId = objectId;
            Kind = kind;
            FolderType = folderType;
        }

        public Guid ObjectId { get; private set; }
        public Guid Kind { get; private set; }
        public FolderType FolderType { get; private set; }

        public override bool Equals(object obj)
        {
            FQID other = obj as FQID;
            return other != null && other.ObjectId == ObjectId && other.Kind == Kind && other.FolderType == FolderType;
        }

        public override int GetHashCode()
        {
            return ObjectId.GetHashCode();
        }
    }

    /// <summary>
    /// A configured thing: a site, a folder or a camera. Folders hold their children.
    /// </summary>
    public class Item
    {
        private readonly List<Item> _lstChildren = new List<Item>();

        public Item(FQID fqid, string szName)
        {
            FQID = fqid;
            Name = szName;
        }

        public string Name { get; set; }
        public FQID FQID { get; private set; }
        public ServerId ServerId { get; set; }
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        public List<Item> GetChildren()
        {
            return _lstChildren;
        }

        public void AddChild(Item item)
        {
            _lstChildren.Add(item);
        }
    }

    public enum ItemHierarchy
    {
        SystemDefined
    }

    /// <summary>
    /// The site's configuration: the top items that the host loaded.
    /// </summary>
    public class Configuration
    {
        private static readonly Configuration _objInstance = new Configuration();
        private readonly List<Item> _lstTopItems = new List<Item>();

        public static Configuration Instance
        {
            get { return _objInstance; }
        }

        /// <summary>
        /// The hierarchy argument is ignored here, where the SDK picks items by hierarchy; the
        /// result is a copy, so adding to it does not change the configuration.
        /// </summary>
        public List<Item> GetItems(ItemHierarchy hierarchy)
        {
            return new List<Item>(_lstTopItems);
        }

        public void AddItem(Item item)
        {
            _lstTopItems.Add(item);
        }

        public void Clear()
        {
            _lstTopItems.Clear();
        }
    }

    public class SecurityAction
    {
    }

    public class ItemNode
    {
    }
}
