// Stand-in for OnePF.Options, OnePF.OptionsVerifyMode and OnePF.SearchStrategy, the OpenIAB
// billing plugin's setup options, with the fields and values src/OpenIABTest.cs sets.
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_SKIP
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }
}
