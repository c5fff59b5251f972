namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the location of an ad on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions an ad at top of the device screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positions an ad at the bottom of the device screen.
        /// </summary>
        Bottom
    }

    /// <summary>
    /// Indicates the gender options supported by Mobile Ads SDK.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown user gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    };
}
