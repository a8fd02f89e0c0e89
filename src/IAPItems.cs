/// <summary>
/// Purchasable coin packs, Coins_Level1 to Coins_Level5, valued 0 to 4.
/// </summary>
public enum IAPItems
{
	Coins_Level1,
	Coins_Level2,
	Coins_Level3,
	Coins_Level4,
	Coins_Level5
}
