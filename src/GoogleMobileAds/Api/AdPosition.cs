namespace GoogleMobileAds.Api
{
    //
    // Сводка:
    //     Ad position options.
    public enum AdPosition
    {
        //
        // Сводка:
        //     Display the ad at the top of the screen.
        Top = 0,
        //
        // Сводка:
        //     Display the ad at the bottom of the screen.
        Bottom = 1
    }
}
