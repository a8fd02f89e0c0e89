/// <summary>
/// To define the type of mission and sub-mission
/// Only these are used for the perfomance report
/// </summary>
public enum MissionTypes
{
    /// <summary>
    /// This is the default data value, This type won't be saved anywhere
    /// </summary>
    None,

    /// <summary>
    /// This is the subtype for level 4, Mission 6
    /// </summary>
    NoDamage,

    /// <summary>
    /// This is the subtype for level 4, Mission 8
    /// </summary>
    KillEnemy,

    /// <summary>
    /// This is the subtype for level 4, Mission 9
    /// </summary>
    RescueHostages,

    /// <summary>
    /// This is the subtype for level 4, Mission 10
    /// </summary>
    RescueHostages_NoDamage,

    /// <summary>
    /// This is the subtype for level 5, Mission 2
    /// </summary>
    KillAllEnemy_NoDamage,

    /// <summary>
    /// This is the subtype for level 5, Mission 10
    /// </summary>
    CollectAllCoins,

    //This is to identify the total count of enums
    Total,
}
