namespace GoogleMobileAds.Api
{
    //
    // Сводка:
    //     Ad request gender options.
    public enum Gender
    {
        //
        // Сводка:
        //     User gender is unknown.
        Unknown = 0,
        //
        // Сводка:
        //     User gender is male.
        Male = 1,
        //
        // Сводка:
        //     User gender is female.
        Female = 2
    }
}
