/// <summary>
/// Lists twenty achievements, valued 0 to 19 in declaration order; GPGSConst holds twenty
/// achievement id strings under similar lowercase names.
/// </summary>
public enum EAchievement
{
    All_Mine,
    Accomplished_Mission_1,
    Accomplished_Mission_2,
    Accomplished_Mission_3,
    Accomplished_Mission_4,
    Accomplished_Mission_5,
    Accomplished_Mission_6,
    Accomplished_Mission_7,
    Accomplished_Mission_8,
    Seek_N_Destroy,
    Domination,
    SomethingShiny,
    Humanitarian,
    The_Saviour,
    BraveHeart,
    Mushroom_Explosion,
    Powerup_Sampler,
    Was_That_All_Of_Them,
    The_Kings_Vault,
    Who_Need_Power,
}
