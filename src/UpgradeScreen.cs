/*
 * Upgrade screen that lets the player spend coins to raise eight ship equipment levels, stored in
 * PlayerProfile under string keys such as HEALTH_LEVEL. UpdateCosts is the single refresh point.
 * It caches the coin total and each next-level cost, writes them to the labels, hides a cost
 * label's parent once its level reaches PlayerProfile.MaxUpgradeLevel, and repaints the level
 * bars. Awake loads saved progress before the first refresh. Each upgrade click that its cached
 * coins can cover upgrades, charges, refreshes and saves, in that order.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class UpgradeScreen : UIScreen
{

    [SerializeField]
    private Text HealthText, MainCannonText,  SecCannonText, MissilesText, RescueText, MegabombText, BarrageText, ShieldText, CoinsText;

    [SerializeField]
    private GameObject healthBar, mainCannonBar, secCannonBar, missilesBar, rescueBar, megabombBar, barrageBar, shieldBar;

    /// <summary>
    /// These are next-upgrade prices for each item at its current level, filled by UpdateCosts. The
    /// = 0 initializer applies only to rescueCost; the others start at the int default of 0.
    /// </summary>
    private int healthCost, cannonCost, secCannonCost, missileCost, megabombCost, barrageCost, shieldCost, rescueCost = 0;
    /// <summary>
    /// This is the coin total cached at the last UpdateCosts; purchase checks compare against this
    /// copy, not a fresh read.
    /// </summary>
    private int coins;

    public UpgradeScreen() { }

    public override void Awake()
    {
        base.Awake();
        // Progress must be loaded before UpdateCosts reads levels and coins. Awake runs once, so
        // after that the values are refreshed only by upgrade clicks.
        PlayerProfile.Instance.LoadProgress();
         AudioManager.PlaySound(ESounds.UPGRADE);
        UpdateCosts();
    }

    public override void OnButtonClick(Button button)
    {
        base.OnButtonClick(button);
        var pp = PlayerProfile.Instance; // playerprofile ref
        // Each Button case follows the same steps: compare the cached cost with the cached coins,
        // try to raise the level, and charge the cost only if the level went up. It then refreshes
        // and saves even when the upgrade was refused. For example, with 300 coins and healthCost
        // 250, a successful upgrade leaves 50 coins, and UpdateCosts then reads the price of the
        // following level.
        switch (button.name)
        {
            case "Close":
                UIScreenManager.Instance.GoBack();
                GameManager.I.PageNavigation(button.name, "upgrade", "main_menu");
                break;
            case "ButtonHealth":
                if (healthCost <= coins)
                {
                    // The price charged is the one computed before the upgrade, for the level the
                    // player was on.
                    if (pp.UpgradeOneLevel("HEALTH_LEVEL"))
                    {
                        pp.UseCoins(healthCost);
                        GameManager.I.LogUpgradeItem("HEALTH_LEVEL", pp.GetUpgradeLevel("HEALTH_LEVEL"));
                    }

                    // Refreshing here updates coins and every cost, so the next click is checked
                    // against current values.
                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
            case "ButtonMainCannon":
                if (cannonCost <= coins)
                {
                    if( pp.UpgradeOneLevel("MAINCANNON_LEVEL") )
                    {
                        pp.UseCoins(cannonCost);
                        GameManager.I.LogUpgradeItem("MAINCANNON_LEVEL", pp.GetUpgradeLevel("MAINCANNON_LEVEL"));
                    }

                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
            case "ButtonSecondaryCannon":
                if (secCannonCost <= coins)
                {
                    if (pp.UpgradeOneLevel("SECCANNON_LEVEL"))
                    {
                        pp.UseCoins(secCannonCost);
                        GameManager.I.LogUpgradeItem("SECCANNON_LEVEL", pp.GetUpgradeLevel("SECCANNON_LEVEL"));
                    }

                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
            case "ButtonMissiles":
                if (missileCost <= coins)
                {
                    if (pp.UpgradeOneLevel("MISSILES_LEVEL"))
                    {
                        pp.UseCoins(missileCost);
                        GameManager.I.LogUpgradeItem("MISSILES_LEVEL", pp.GetUpgradeLevel("MISSILES_LEVEL"));
                    }

                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
            case "ButtonRescue":
                if (rescueCost <= coins)
                {
                    if (pp.UpgradeOneLevel("RESCUE_LEVEL"))
                    {
                        pp.UseCoins(rescueCost);
                        GameManager.I.LogUpgradeItem("RESCUE_LEVEL", pp.GetUpgradeLevel("RESCUE_LEVEL"));
                    }

                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
            case "ButtonMegabomb":
                if (megabombCost <= coins)
                {
                    if (pp.UpgradeOneLevel("MEGABOMB_LEVEL"))
                    {
                        pp.UseCoins(megabombCost);
                        GameManager.I.LogUpgradeItem("MEGABOMB_LEVEL", pp.GetUpgradeLevel("MEGABOMB_LEVEL"));
                    }

                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
            case "ButtonBarrage":
                if (barrageCost <= coins)
                {
                    if (pp.UpgradeOneLevel("BARRAGE_LEVEL"))
                    {
                        pp.UseCoins(barrageCost);
                        GameManager.I.LogUpgradeItem("BARRAGE_LEVEL", pp.GetUpgradeLevel("BARRAGE_LEVEL"));
                    }

                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
            case "ButtonShield":
                if (shieldCost <= coins)
                {
                    if (pp.UpgradeOneLevel("SHIELD_LEVEL"))
                    {
                        pp.UseCoins(shieldCost);
                        GameManager.I.LogUpgradeItem("SHIELD_LEVEL", pp.GetUpgradeLevel("SHIELD_LEVEL"));
                    }

                    UpdateCosts();
                    pp.SaveProgress();
                }
                break;
        }
    }
	
	/// <summary>
	/// Opening logs the page view and shows the banner; closing hides it.
	/// </summary>
	public override void MenuStateChanged(bool opening)
	{
		base.MenuStateChanged(opening);
		if(opening)
        {
            GameManager.I.ViewPage("upgrade");
            AdsManager.S_ShowBanner();
        }
        else
            AdsManager.S_HideBannerAd();
	}
	
	/// <summary>
	/// Every cost is asked of UpgradeHandler for the item's current level, so each label shows the
	/// price of the next level.
	/// </summary>
	private void UpdateCosts()
	{
		coins = PlayerProfile.Instance.GetTotalCoins();
        healthCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.Health, PlayerProfile.Instance.GetUpgradeLevel("HEALTH_LEVEL"));
        cannonCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.Maincannon, PlayerProfile.Instance.GetUpgradeLevel("MAINCANNON_LEVEL"));
        secCannonCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.Secondarycannon, PlayerProfile.Instance.GetUpgradeLevel("SECCANNON_LEVEL"));
        missileCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.MissileLauncher, PlayerProfile.Instance.GetUpgradeLevel("MISSILES_LEVEL"));
        rescueCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.RescueEquipment, PlayerProfile.Instance.GetUpgradeLevel("RESCUE_LEVEL"));
        megabombCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.Shockwavebomb, PlayerProfile.Instance.GetUpgradeLevel("MEGABOMB_LEVEL"));
        barrageCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.RocketBarrage, PlayerProfile.Instance.GetUpgradeLevel("BARRAGE_LEVEL"));
        shieldCost = UpgradeHandler.Instance.GetEquipmentNextUpgradeCost(EShipEquipment.Shield, PlayerProfile.Instance.GetUpgradeLevel("SHIELD_LEVEL"));

        CoinsText.text = "" + coins;
        int upLevel = PlayerProfile.Instance.GetUpgradeLevel("HEALTH_LEVEL");
        // At MaxUpgradeLevel or more, the parent of the cost label is hidden. This method only hides it
        // and never shows it again.
        if (upLevel >= PlayerProfile.MaxUpgradeLevel) HealthText.gameObject.transform.parent.gameObject.SetActive(false);
        upLevel = PlayerProfile.Instance.GetUpgradeLevel("MAINCANNON_LEVEL");
        if (upLevel >= PlayerProfile.MaxUpgradeLevel) MainCannonText.gameObject.transform.parent.gameObject.SetActive(false);
        upLevel = PlayerProfile.Instance.GetUpgradeLevel("SECCANNON_LEVEL");
         if (upLevel >= PlayerProfile.MaxUpgradeLevel) SecCannonText.gameObject.transform.parent.gameObject.SetActive(false);
         upLevel = PlayerProfile.Instance.GetUpgradeLevel("MISSILES_LEVEL");
        if (upLevel >= PlayerProfile.MaxUpgradeLevel) MissilesText.gameObject.transform.parent.gameObject.SetActive(false);
        upLevel = PlayerProfile.Instance.GetUpgradeLevel("RESCUE_LEVEL");
        if (upLevel >= PlayerProfile.MaxUpgradeLevel) RescueText.gameObject.transform.parent.gameObject.SetActive(false);
        upLevel = PlayerProfile.Instance.GetUpgradeLevel("MEGABOMB_LEVEL");
        if (upLevel >= PlayerProfile.MaxUpgradeLevel) MegabombText.gameObject.transform.parent.gameObject.SetActive(false);
        upLevel = PlayerProfile.Instance.GetUpgradeLevel("BARRAGE_LEVEL");
        if (upLevel >= PlayerProfile.MaxUpgradeLevel) BarrageText.gameObject.transform.parent.gameObject.SetActive(false);
        upLevel = PlayerProfile.Instance.GetUpgradeLevel("SHIELD_LEVEL");
        if (upLevel >= PlayerProfile.MaxUpgradeLevel) ShieldText.gameObject.transform.parent.gameObject.SetActive(false);
        // The cost labels are written after the hide checks, so a hidden label still holds the
        // last computed cost.
        HealthText.text = "" + healthCost;
        MainCannonText.text = "" + cannonCost;
        SecCannonText.text = "" + secCannonCost;
        MissilesText.text = "" + missileCost;
        RescueText.text = "" + rescueCost;
        MegabombText.text = "" + megabombCost;
        BarrageText.text = "" + barrageCost;
        ShieldText.text = "" + shieldCost;

        Debug.Log("Label update done..!");

        // Updating the levels
        UpdateBars(healthBar, "HEALTH_LEVEL");
        UpdateBars(mainCannonBar, "MAINCANNON_LEVEL");
        UpdateBars(secCannonBar, "SECCANNON_LEVEL");
        UpdateBars(missilesBar, "MISSILES_LEVEL");
        UpdateBars(rescueBar, "RESCUE_LEVEL");
        UpdateBars(megabombBar, "MEGABOMB_LEVEL");
        UpdateBars(barrageBar, "BARRAGE_LEVEL");
        UpdateBars(shieldBar, "SHIELD_LEVEL");
    }
	
	/// <summary>
	/// Colours the Images under obj white up to the stored level and black beyond.
	/// GetComponentsInChildren also returns an Image on obj itself, and i starts at -1, so for any
	/// level of -1 or more the first Image found is white. With level 2, the first four Images (i =
	/// -1, 0, 1, 2) are white and the rest black.
	/// </summary>
	private void UpdateBars(GameObject obj, string levelKey)
	{
		Image[] barImages;
        int i = -1;
        barImages = obj.GetComponentsInChildren<Image>();

        foreach (Image image in barImages)
        {
            // The level is read again for every Image; a level of 0 still whitens two Images (i =
            // -1 and 0).
            if (i <= PlayerProfile.Instance.GetUpgradeLevel(levelKey))
                image.color = Color.white;
            else
                image.color = Color.black;
            i++;
        }
	}
}
