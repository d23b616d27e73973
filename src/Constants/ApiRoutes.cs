/*
 * Named relative endpoint paths for the business services, exposed as read-only static string
 * properties. Each path has no leading slash, and some contain several segments.
 */
namespace EARfit.BusinessServices.Constants
{
    public static class ApiRoutes
    {
        #region Static Properties

        public static string Login => "login";

        public static string Employee => "employees";

        public static string Operator => "operators";

        public static string Company => "companies";

        public static string Sync => "sync";

        public static string Incidence => "incidence";

        public static string Versions => "versions";

        /// <summary>
        /// Two segments nested under the Versions path, so both share the same "versions" prefix.
        /// </summary>
        public static string Download => "versions/download";

        public static string HowToVideoFeed => "feeds/howtovideo/xml";

        public static string FaqFeed => "feeds/faq/xml";

        public static string Links => "links";

        #endregion
    }
}
