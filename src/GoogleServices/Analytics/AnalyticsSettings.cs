/*
 * Three nullable flags, named after the matching gtag settings keys.
 */
namespace QuaraNo.Cms.GoogleServices.Analytics
{
    public class AnalyticsSettings
    {
        public bool? anonymize_ip { get; set; }
        public bool? ad_user_data { get; set; }
        public bool? ad_personalization { get; set; }

    }
}
