namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents different positions within your app to place an AdView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position an AdView at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Position an AdView at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Position an AdView at the top-left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Position an AdView at the top-right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Position an AdView at the bottom-left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Position an AdView at the bottom-right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Position an AdView at the center of the screen.
        /// </summary>
        Center,
    }
}
