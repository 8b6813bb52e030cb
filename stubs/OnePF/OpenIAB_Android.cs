// Stand-in for OnePF.OpenIAB_Android, the OpenIAB plugin's Android store names; the game names
// only the Google Play store.

namespace OnePF
{
    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "google_play";
    }
}
