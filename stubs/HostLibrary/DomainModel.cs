// Stand-in for the host program's domain model: only the members that the plug-ins call.
using System.Configuration;

namespace VivendoByteFsxLogger.DomainModel
{
    public class Metadata
    {
        /// <summary>
        /// The host's own metadata; UrlApi comes from the appSettings key "UrlApi".
        /// </summary>
        public static Metadata Instance { get; } = new Metadata
        {
            UrlApi = ConfigurationManager.AppSettings["UrlApi"] ?? "http://localhost:5080/Client/"
        };

        public string UrlApi { get; set; }

        public string DisplayName { get; set; }

        public string ClassName { get; set; }
    }

    public class NotificationContent
    {
        public string Content { get; set; }
    }
}
