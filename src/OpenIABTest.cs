/*
 * Sets up OpenIAB billing for the Google store when the component starts. Once billing is
 * supported, it asks for the inventory of one SKU. Each inventory or purchase result writes
 * purchaseStatus on the object named "GameController(Clone)" and then calls its createProFileTask.
 * Handlers are attached in OnEnable and removed in OnDisable. buyAdFreeVersion starts a purchase
 * of the same SKU, and its outcome comes back through the same handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using OnePF;

public class OpenIABTest : MonoBehaviour
{
    /// <summary>
    /// The product id that is both queried and bought. HasPurchase on it decides purchaseStatus.
    /// </summary>
    private const string SKU = "adfreeversion";
    private const float X_OFFSET = 10.0f;
    private const float Y_OFFSET = 10.0f;
    /// <summary>
    /// If either screen side is at least this many pixels, Button uses the large height.
    /// </summary>
    private const int SMALL_SCREEN_SIZE = 800;
    private const int LARGE_FONT_SIZE = 34;
    private const int SMALL_FONT_SIZE = 24;
    private const int LARGE_WIDTH = 380;
    private const int SMALL_WIDTH = 160;
    private const int LARGE_HEIGHT = 100;
    private const int SMALL_HEIGHT = 40;
    /// <summary>
    /// Set true once billing is reported as supported.
    /// </summary>
    private bool _isInitialized;
    private Inventory _inventory;
    private string _label = string.Empty;
    /// <summary>
    /// Grid cursor for the next Button call. Button fills two columns and then moves to the next
    /// row.
    /// </summary>
    private int _column;
    private int _row;

    private void OnEnable()
    {
        // Listen to all events for illustration purposes
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added, so the static events stop calling this
    /// component while it is disabled or destroyed.
    /// </summary>
    private void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void Start()
    {
        // Unity runs OnEnable before Start, so the handlers are already attached when init can
        // raise events.
        initIAP();
    }

    private bool Button(string text)
    {
        // With an 800-pixel-wide screen, width is 400-20=380 and height is 100. A button in column
        // 1, row 1 then sits at x=10+20+380=410 and y=10+10+100=120.
        var width = Screen.width / 2f - X_OFFSET * 2;
        var height = Screen.width >= SMALL_SCREEN_SIZE || Screen.height >= SMALL_SCREEN_SIZE ? LARGE_HEIGHT : SMALL_HEIGHT;
        var result = GUI.Button(
                         new Rect(X_OFFSET + _column * X_OFFSET * 2 + _column * width,
                                  Y_OFFSET + _row * Y_OFFSET + _row * height,
                                  width,
                                  height),
                         text);
        _column++;
        // Wrapping after column 1 gives two buttons per row.
        if (_column > 1)
        {
            _column = 0;
            _row++;
        }
        return result;
    }

    private void initIAP()
    {

        var publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        var options = new Options();
        options.checkInventoryTimeoutMs = 20000;
        options.discoveryTimeoutMs = 10000;
        // The inventory is not checked during init. It is queried explicitly in
        // billingSupportedEvent.
        options.checkInventory = false;
        options.verifyMode = OptionsVerifyMode.VERIFY_SKIP;

        options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        options.availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        // The key is stored under the same store name that the preferred and available lists use.
        options.storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, publicKey } };
        options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

        OpenIAB.init(options);
        OpenIAB.restoreTransactions();
    }

    #region Event listeners

    private void billingSupportedEvent()
    {
        _isInitialized = true;

        Debug.Log("billingSupportedEvent");
        // The answer arrives in queryInventorySucceededEvent or queryInventoryFailedEvent.
        OpenIAB.queryInventory(new[] { SKU });
    }

    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
        // With a null inventory, GameController is not updated at all.
        if (inventory != null)
        {
            _label = inventory.ToString();
            _inventory = inventory;

            if (_inventory.HasPurchase(SKU))
            {
                // Find matches the exact object name. If no such object exists, it returns null
                // and GetComponent throws. The status is set before createProFileTask, so the
                // profile task sees the new value.
                GameObject.Find("GameController(Clone)").GetComponent<GameController>().purchaseStatus = true;
                GameObject.Find("GameController(Clone)").GetComponent<GameController>().createProFileTask();

            } else {
                GameObject.Find("GameController(Clone)").GetComponent<GameController>().purchaseStatus = false;
                GameObject.Find("GameController(Clone)").GetComponent<GameController>().createProFileTask();
            }

        }
    }

    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        _label = error;
        // A failed query is treated the same as not owning the product.
        GameObject.Find("GameController(Clone)").GetComponent<GameController>().purchaseStatus = false;
        GameObject.Find("GameController(Clone)").GetComponent<GameController>().createProFileTask();
    }

    private void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        _label = "PURCHASED:" + purchase;

        // A successful purchase marks the product as owned and rebuilds the profile, just as a
        // query that finds it does.
        GameObject.Find("GameController(Clone)").GetComponent<GameController>().purchaseStatus = true;
        GameObject.Find("GameController(Clone)").GetComponent<GameController>().createProFileTask();
    }

    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
        _label = "Purchase Failed: " + errorMessage;
        // A failed purchase clears purchaseStatus, even if an earlier query had set it true.
        GameObject.Find("GameController(Clone)").GetComponent<GameController>().purchaseStatus = false;

        GameObject.Find("GameController(Clone)").GetComponent<GameController>().createProFileTask();
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        // Consume results only update _label and never reach GameController.
        _label = "CONSUMED: " + purchase;
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        _label = "Consume Failed: " + error;
    }

    #endregion

    public void buyAdFreeVersion()
    {
        // The developer payload is empty. The result arrives in purchaseSucceededEvent or
        // purchaseFailedEvent.
        OpenIAB.purchaseProduct(SKU, string.Empty);
    }
}
