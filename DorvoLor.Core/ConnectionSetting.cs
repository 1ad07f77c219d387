/*
 * Carries one named set of connection values: a config file path, an account, separate price-feed
 * and order-feed passwords, and a mapping.
 */
namespace DorvoLor.Core
{
    /// <summary>
    /// DTO class used during application launch startup
    /// </summary>
    public class ConnectionSetting
    {
        public string Name { get; set; }
        public string ConfigFilePath { get; set; }
        public string Account { get; set; }
        public string PwdPriceFeed { get; set; }
        public string PwdOrderFeed { get; set; }
        public string Mapping { get; set; }

        public ConnectionSetting()
        {
          
        }
    }
}
