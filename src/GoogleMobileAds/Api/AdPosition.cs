namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the banner ad positioning on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Every member has an explicit number, so reordering keeps the values.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    };
}
