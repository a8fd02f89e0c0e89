/*
 * Sells coin packs. purchase sends a pack's item name to InAppPurchaseService as the sku, with
 * this store as the handler. The service's OnInAppPurchaseFinished call then maps the result's
 * product id back to a pack in IAPValues. That pack's coins go to PlayerProfile.Instance and are
 * saved; then the result is finished, the sale is logged with GameManager.I when one exists, and
 * the registered callback gets the item.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace PrivadorPlugin
{
    /// <summary>
    /// The coin store: hands a pack's purchase to the billing service and, once a purchase is
    /// finished, gives the pack's coins to the profile.
    /// </summary>
    public class PrivadorStore : MonoBehaviour, IInAppPurchaseHandler
    {
        /// <summary>
        /// OnInAppPurchaseFinished passes the pack's IAPItems value as args[0].
        /// </summary>
        public delegate void PurchaseSuccessCallback(params object[] args);

        private static PrivadorStore _instance = null;

        /// <summary>
        /// The packs: item, price text and coins given.
        /// </summary>
        public IAPData[] IAPValues;

        [SerializeField]
        private string androidPublicKey = string.Empty;

        private PurchaseSuccessCallback m_SuccessCallback;

        public string AndroidPublicKey
        {
            get
            {
                return androidPublicKey;
            }
        }

        /// <summary>
        /// Null until this component's Awake has run; a later Awake replaces the instance.
        /// </summary>
        public static PrivadorStore GetInstance()
        {
            return _instance;
        }

        void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Holds a single callback; each call replaces the previous one.
        /// </summary>
        public void setSuccessCallback(PurchaseSuccessCallback a_callback)
        {
            m_SuccessCallback = a_callback;
        }

        /// <summary>
        /// The sku of a pack is its item name.
        /// </summary>
        public void purchase(IAPItems a_item)
        {
            Debug.Log(":: PrivadorStore :: purchase :: " + a_item);
            InAppPurchaseService.Purchase(a_item.ToString(), this);
        }

        /// <summary>
        /// Linear search that compares each pack's item name to the sku; the first match wins, and
        /// null means no pack has that name.
        /// </summary>
        private IAPData GetData(string a_sku)
        {
            for (int i = 0; i < IAPValues.Length; i++)
            {
                if (IAPValues[i].Item.ToString() == a_sku)
                {
                    return IAPValues[i];
                }
            }
            return null;
        }

        public bool IsValidPurchase(string sku)
        {
            return GetData(sku) != null;
        }

        public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
        {
            IAPData data = GetData(result.ProductId);
            // The coins are added and written to PlayerPrefs before FinishPurchase marks the
            // result finished.
            PlayerProfile.Instance.AddCoins(data.reward);
            PlayerProfile.Instance.SaveProgress();
            result.FinishPurchase();
            if (GameManager.I)
            {
                GameManager.I.LogBuySuccess(data.Item.ToString());
            }
            if (m_SuccessCallback != null)
            {
                m_SuccessCallback(data.Item);
            }
        }
    }

    [System.Serializable]
    public class IAPData
    {
        public IAPItems Item;
        public string cost;
        public int reward;

        public override string ToString()
        {
            return Item + " cost:" + cost + " reward:" + reward;
        }
    }
}
