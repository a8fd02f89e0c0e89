/*
 * Store screen that binds the in-app purchase catalogue from PrivadorStore to the IAPButtonInfo
 * buttons under it, starts purchases when those buttons are clicked, and keeps a coin total label
 * current. InitValues runs in Awake and again every time the screen opens, so the button texts
 * follow the store's current data. It also registers PurchaseSuccess with the store, so the coin
 * label is refreshed after a purchase goes through.
 */
using UnityEngine;
using Privador.UI;
using PrivadorPlugin;
using GreedyGame.Runtime;
using UnityEngine.UI;

public class StoreScreen : UIScreen
{
    bool initilised;

    [SerializeField]
    private Text coinsLabel;

    PrivadorStore m_StoreReff;
    public StoreScreen() { }

    public override void Awake()
    {
        base.Awake();
        // Escape on this screen only writes a log line.
        onEscape = delegate
        {

            Debug.Log("store screen OnEscape");


        };
        InitValues();



    }

    void InitValues()
    {
        Debug.Log("------------- Store page initvalues ---------------------------");
        m_StoreReff = PrivadorStore.GetInstance();

        if (m_StoreReff)
        {
            //get IAPButtonInfo childrens -> store these childrens 
            IAPButtonInfo[] allButtons = gameObject.GetComponentsInChildren<IAPButtonInfo>(true);
            int count = 0;
            //with storeData, init the corresponding IAP button

            for (int i = 0; i < m_StoreReff.IAPValues.Length; i++)
            {
                IAPData iapDt = m_StoreReff.IAPValues[i];
                bool updated = false;
                
                Debug.Log("StoreData:" +iapDt.ToString()+ "  inapp buttons:" + allButtons.Length);
                for (int j = 0; j < allButtons.Length; j++)
                {
                    IAPButtonInfo btn = allButtons[j];
                    
                    updated = btn.UpdateValues(iapDt.Item, iapDt.cost, iapDt.reward + " coins");

                    if (updated)
                    {
                        Debug.Log("IAP ButtonUpdated::");
                        count++;
                        break;

                    }
                }
            }
            // initilised is set only when every entry found a button; nothing here resets it.
            if (count >= m_StoreReff.IAPValues.Length)
                initilised = true;

        }

        // The success callback is registered again on each InitValues call, that is, on Awake and
        // on every opening.
        if (m_StoreReff)
            m_StoreReff.setSuccessCallback(PurchaseSuccess);


        Debug.Log("------------- Store page initvalues END ---------------------------");
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);
        // Without a store instance, every click, Close included, just returns to the previous
        // screen.
        if (!m_StoreReff)
        {
            Debug.LogWarning("StoreScreen:: onButtonClick::store reff is null");
            UIScreenManager.Instance.GoBack();
            return;
        }
        switch (button.name)
        {
            case "Close":
                UIScreenManager.Instance.GoBack();
                GameManager.I.PageNavigation(button.name,"store","main_menu");
                break;
            // Button names btn1 to btn5 map to the five coin packs, and each click also logs the
            // attempted item to GameManager.
            case "btn1":
                m_StoreReff.purchase(IAPItems.Coins_Level1);
                GameManager.I.LogTryBuy(IAPItems.Coins_Level1.ToString());
                break;
            case "btn2":
                m_StoreReff.purchase(IAPItems.Coins_Level2);
                GameManager.I.LogTryBuy(IAPItems.Coins_Level2.ToString());
                break;
            case "btn3":
                m_StoreReff.purchase(IAPItems.Coins_Level3);
                GameManager.I.LogTryBuy(IAPItems.Coins_Level3.ToString());
                break;
            case "btn4":
                m_StoreReff.purchase(IAPItems.Coins_Level4);
                GameManager.I.LogTryBuy(IAPItems.Coins_Level4.ToString());
                break;
            case "btn5":
                m_StoreReff.purchase(IAPItems.Coins_Level5);
                GameManager.I.LogTryBuy(IAPItems.Coins_Level5.ToString());
                break;

        }


    }


    public override void MenuStateChanged(bool opening)
    {
        base.MenuStateChanged(opening);
        if (opening)
        {
            GameManager.I.ViewPage("store");
            InitValues();
            AdsManager.S_ShowBanner();
        }
        else
            AdsManager.S_HideBannerAd();
    }

    void OnEnable ()
    {
        // Coins are read again on each enable, so reopening the screen shows the current total.
        coinsLabel.text = string.Empty + PlayerProfile.Instance.GetTotalCoins();
    }

    void PurchaseSuccess (params object[] args)
    {
        coinsLabel.text = string.Empty + PlayerProfile.Instance.GetTotalCoins();
    }
}
