// Stand-in for the host's configuration API and its client: the management server can't be had
// here. The host example loads the camera groups that the client returns.
using System;
using System.Collections.Generic;

namespace VideoOS.ConfigurationAPI
{
    public class ConfigurationItem
    {
        public string ItemType { get; set; }
        public string DisplayName { get; set; }
        public string Path { get; set; }
    }
}

namespace ConfigAPIClient
{
    using VideoOS.ConfigurationAPI;

    public class ConfigApiClient
    {
        private static readonly Dictionary<string, List<ConfigurationItem>> _dicChildItems = new Dictionary<string, List<ConfigurationItem>>();
        private bool _bInitialized = false;

        public string ServerAddress { get; set; }
        public int Serverport { get; set; }
        public bool BasicUser { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public void Initialize()
        {
            _bInitialized = true;
        }

        /// <summary>
        /// The children of a path; an unknown path has none.
        /// </summary>
        public ConfigurationItem[] GetChildItems(string szPath)
        {
            if (!_bInitialized)
            {
                throw new InvalidOperationException("ConfigApiClient is not initialized");
            }
            lock (_dicChildItems)
            {
                List<ConfigurationItem> lstChildren;
                return _dicChildItems.TryGetValue(szPath, out lstChildren) ? lstChildren.ToArray() : new ConfigurationItem[0];
            }
        }

        /// <summary>
        /// Puts an item on the server under szParentPath.
        /// </summary>
        public static void AddChildItem(string szParentPath, ConfigurationItem item)
        {
            lock (_dicChildItems)
            {
                if (!_dicChildItems.ContainsKey(szParentPath))
                {
                    _dicChildItems.Add(szParentPath, new List<ConfigurationItem>());
                }
                _dicChildItems[szParentPath].Add(item);
            }
        }

        public static void ClearItems()
        {
            lock (_dicChildItems)
            {
                _dicChildItems.Clear();
            }
        }
    }
}
