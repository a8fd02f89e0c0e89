/// <summary>
/// Achievement and leaderboard ids held as compile-time string constants, twenty achievements plus
/// one leaderboard, declared in no particular order. Because they are const, each value is copied
/// into the code that reads it when that code is compiled, so a changed id takes effect only after
/// that code is rebuilt. EAchievement lists twenty achievements under similar names.
/// </summary>
public static class GPGSConst
{
    /// <summary>
    /// PrivadorGPGSIds repeats many of these names, and any change here must be made there too.
    /// </summary>
    public const string achievement_accomplished_mission_iv = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_IV_ID>";
    /// <summary>
    /// Mission achievements are numbered i to viii in roman numerals here, whereas EAchievement
    /// uses Accomplished_Mission_1 to Accomplished_Mission_8.
    /// </summary>
    public const string achievement_accomplished_mission_iii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_III_ID>";
    public const string achievement_accomplished_mission_i = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_I_ID>";
    public const string achievement_all_mine = "<ACHIEVEMENT_ALL_MINE_ID>";
    public const string achievement_was_that_all_of_them = "<ACHIEVEMENT_WAS_THAT_ALL_OF_THEM_ID>";
    public const string achievement_humanitarian = "<ACHIEVEMENT_HUMANITARIAN_ID>";
    public const string achievement_mushroom_explosion = "<ACHIEVEMENT_MUSHROOM_EXPLOSION_ID>";
    public const string achievement_the_saviour = "<ACHIEVEMENT_THE_SAVIOUR_ID>";
    public const string achievement_accomplished_mission_v = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_V_ID>";
    public const string achievement_accomplished_mission_vi = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_VI_ID>";
    /// <summary>
    /// The single leaderboard id, placed among the achievement ids.
    /// </summary>
    public const string leaderboard_score = "<LEADERBOARD_SCORE_ID>";
    public const string achievement_accomplished_mission_ii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_II_ID>";
    public const string achievement_braveheart = "<ACHIEVEMENT_BRAVEHEART_ID>";
    public const string achievement_accomplished_mission_vii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_VII_ID>";
    public const string achievement_powerup_sampler = "<ACHIEVEMENT_POWERUP_SAMPLER_ID>";
    public const string achievement_domination = "<ACHIEVEMENT_DOMINATION_ID>";
    /// <summary>
    /// EAchievement spells this one Seek_N_Destroy.
    /// </summary>
    public const string achievement_seek_and_destroy = "<ACHIEVEMENT_SEEK_AND_DESTROY_ID>";
    public const string achievement_accomplished_mission_viii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_VIII_ID>";
    public const string achievement_something_shiny = "<ACHIEVEMENT_SOMETHING_SHINY_ID>";
    public const string achievement_who_need_power = "<ACHIEVEMENT_WHO_NEED_POWER_ID>";
    public const string achievement_the_kings_vault = "<ACHIEVEMENT_THE_KINGS_VAULT_ID>";
}
