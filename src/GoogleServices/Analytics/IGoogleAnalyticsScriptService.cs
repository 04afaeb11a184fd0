namespace QuaraNo.Cms.GoogleServices.Analytics
{
    /// <summary>
    /// Contains code to reference the correct file for google analytics
    /// </summary>
    public interface IGoogleAnalyticsScriptService
    {
        /// <summary>
        /// Load the script required for Google Analytics. 
        /// </summary>
        /// <param name="requestContext"></param>
        /// <param name="siteOwner"></param>
        /// <returns></returns>
        string RenderLoadScript(CmsRequestContext requestContext, SiteOwnerModel siteOwner);

        /// <summary>
        /// Create a javascript call to the gtag function to add an event for user tracking.
        /// This is done by javascript and not from within the dotnet code
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="eventAction"></param>
        /// <returns></returns>
        string JSSendEvent(string eventName, string eventAction);


    }

}
