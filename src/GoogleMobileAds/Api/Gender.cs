namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is zero, so a default Gender value means Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
