namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown Gender
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender Male
        /// </summary>
        Male,

        /// <summary>
        /// Gender Female
        /// </summary>
        Female,
    }
}
