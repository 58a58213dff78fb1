namespace GoogleMobileAds.Api
{
    // Specifies where on the screen the ad view will be placed.
    public enum AdPosition
    {
        // Displays the ad view at the top of the screen (centered horizontally).
        Top,

        // Displays the ad view at the bottom of the screen (centered horizontally).
        Bottom
    }
}
