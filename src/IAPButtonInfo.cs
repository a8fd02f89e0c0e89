using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On each store button: the pack it sells and the labels showing its price and reward.
/// </summary>
public class IAPButtonInfo : MonoBehaviour
{
    [SerializeField]
    private IAPItems item;
    [SerializeField]
    private Text costText;
    [SerializeField]
    private Text rewardText;

    /// <summary>
    /// Fills the labels when a_item is this button's pack; answers whether it was.
    /// </summary>
    public bool UpdateValues(IAPItems a_item, string a_cost, string a_rewardText)
    {
        if (a_item != item)
        {
            return false;
        }
        costText.text = a_cost;
        rewardText.text = a_rewardText;
        return true;
    }
}
