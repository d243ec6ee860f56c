/*
 * Shop panel with three tabs (clover, coin, seed). Each tab keeps its toggle and its item list in
 * step, so exactly one is checked and shown, and the starting tab comes from the Type field.
 */
using UnityEngine;

public class InappManage : MonoBehaviour {
    public UIToggle CloverShopCheck;
    public UIToggle CoinShopCheck;
    public UIToggle SeedShopCheck;

    public GameObject CloverShopList;
    public GameObject CoinShopList;
    public GameObject SeedShopList;
    /// <summary>
    /// Starting tab: 1 clover, 2 coin, 3 seed; any other value leaves the toggles and lists as set
    /// in the scene.
    /// </summary>
    public int Type;

    void Start() {

        switch (Type)
        {
            case 1:
                onClickCloverShop();
                break;
            case 2:
                onClickCoinShop();
                break;
            case 3:
                onClickSeedShop();
                break;
        }      
    }

    void Update() {
    }

    /// <summary>
    /// Checks this tab's toggle, clears the other two, and shows only its list; the two handlers
    /// below do the same for their own tab.
    /// </summary>
    void onClickCloverShop() {
        CloverShopCheck.value = true; CoinShopCheck.value = false; SeedShopCheck.value = false;
        CloverShopList.SetActive(true); CoinShopList.SetActive(false); SeedShopList.SetActive(false);
    }

    void onClickCoinShop() {
        CloverShopCheck.value = false; CoinShopCheck.value = true; SeedShopCheck.value = false;
        CloverShopList.SetActive(false); CoinShopList.SetActive(true); SeedShopList.SetActive(false);
    }

    void onClickSeedShop() {
        CloverShopCheck.value = false; CoinShopCheck.value = false; SeedShopCheck.value = true;
        CloverShopList.SetActive(false); CoinShopList.SetActive(false); SeedShopList.SetActive(true);
    }

    /// <summary>
    /// Destroys the whole shop object rather than hiding it, so reopening it requires a new
    /// instance.
    /// </summary>
    void onClickBackButton() {
        GameObject.Destroy(this.gameObject);
    }
}
