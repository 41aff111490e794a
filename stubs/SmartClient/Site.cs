// Host example: stands in for the host's site, which can't be had here. It reads the site file
// into the host's configuration and the configuration API stand-in, and keeps the cameras'
// counting records and the counting service's chat responses for the camera and event-server
// stand-ins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using ConfigAPIClient;
using VideoOS.ConfigurationAPI;
using VideoOS.Platform;

namespace SmartClient
{
    public class Site
    {
        /// <summary>
        /// People counted by a camera at a time, and how long they stayed
        /// </summary>
        public class Record
        {
            public Item Camera;
            public DateTime Time;
            public int iIn;
            public int iOut;
            public int iStaySeconds;
        }

        /// <summary>
        /// A reply of the counting service, sent over the chat at a time
        /// </summary>
        public class ChatResponse
        {
            public DateTime Time;
            public string szFrom;
            public string szText;
        }

        public List<Record> Records { get; } = new List<Record>();

        public List<ChatResponse> ChatResponses { get; } = new List<ChatResponse>();

        /// <summary>
        /// Groups hold cameras and groups; the time of a record or a chat response is an offset from startTime.
        /// </summary>
        public static Site Parse(string szXml, DateTime startTime)
        {
            Configuration.Instance.Clear();
            ConfigApiClient.ClearItems();
            Site site = new Site();
            XElement siteElement = XElement.Parse(szXml);
            foreach (XElement group in siteElement.Elements("Group"))
            {
                site.AddGroup(group, null, "/CameraGroupFolder", startTime);
            }
            foreach (XElement chat in siteElement.Elements("Chat"))
            {
                site.ChatResponses.Add(new ChatResponse
                {
                    Time = startTime + TimeSpan.Parse((string)chat.Attribute("Time"), CultureInfo.InvariantCulture),
                    szFrom = (string)chat.Attribute("From"),
                    szText = (string)chat.Attribute("Text")
                });
            }
            return site;
        }

        private void AddGroup(XElement group, Item parentFolder, string szParentPath, DateTime startTime)
        {
            string szName = (string)group.Attribute("Name");
            string szPath = szParentPath + "/" + szName;
            Item folder = new Item(new FQID(Guid.NewGuid(), Kind.Camera, FolderType.UserDefined), szName);
            if (parentFolder == null)
            {
                Configuration.Instance.AddItem(folder);
            }
            else
            {
                parentFolder.AddChild(folder);
            }
            ConfigApiClient.AddChildItem(szParentPath, new ConfigurationItem { ItemType = "CameraGroup", DisplayName = szName, Path = szPath });
            ConfigApiClient.AddChildItem(szPath, new ConfigurationItem { ItemType = "CameraGroupFolder", DisplayName = "Groups", Path = szPath + "/CameraGroupFolder" });
            ConfigApiClient.AddChildItem(szPath, new ConfigurationItem { ItemType = "CameraFolder", DisplayName = "Cameras", Path = szPath + "/CameraFolder" });

            foreach (XElement cameraElement in group.Elements("Camera"))
            {
                Item camera = new Item(new FQID(Guid.NewGuid(), Kind.Camera, FolderType.No), (string)cameraElement.Attribute("Name"));
                if (cameraElement.Attribute("Channel") != null)
                {
                    camera.Properties["Channel"] = (string)cameraElement.Attribute("Channel");
                }
                folder.AddChild(camera);
                ConfigApiClient.AddChildItem(szPath + "/CameraFolder", new ConfigurationItem { ItemType = "Camera", DisplayName = camera.Name, Path = "Camera[" + camera.FQID.ObjectId + "]" });
                foreach (XElement record in cameraElement.Elements("Record"))
                {
                    Records.Add(new Record
                    {
                        Camera = camera,
                        Time = startTime + TimeSpan.Parse((string)record.Attribute("Time"), CultureInfo.InvariantCulture),
                        iIn = (int)record.Attribute("In"),
                        iOut = (int)record.Attribute("Out"),
                        iStaySeconds = (int)record.Attribute("Stay")
                    });
                }
            }
            foreach (XElement subGroup in group.Elements("Group"))
            {
                AddGroup(subGroup, folder, szPath + "/CameraGroupFolder", startTime);
            }
        }
    }
}
