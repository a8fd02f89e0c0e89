/// <summary>
/// Achievement and leaderboard ids as compile-time string constants: the leaderboard and thirteen
/// of GPGSConst's twenty achievements, each under the same name and with the same value as in
/// GPGSConst. Because they are const, code that reads them takes in the values when it is compiled,
/// so an edited id takes effect there only after a rebuild. Achievements such as braveheart and
/// the_kings_vault appear only in GPGSConst.
/// </summary>
public static class PrivadorGPGSIds
{
	public const string leaderboard_score = "<LEADERBOARD_SCORE_ID>";
	public const string achievement_accomplished_mission_iv = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_IV_ID>";
	public const string achievement_accomplished_mission_iii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_III_ID>";
	public const string achievement_accomplished_mission_i = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_I_ID>";
	public const string achievement_accomplished_mission_v = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_V_ID>";
	public const string achievement_accomplished_mission_vi = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_VI_ID>";
	public const string achievement_all_mine = "<ACHIEVEMENT_ALL_MINE_ID>";
	public const string achievement_humanitarian = "<ACHIEVEMENT_HUMANITARIAN_ID>";
	public const string achievement_accomplished_mission_ii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_II_ID>";
	public const string achievement_accomplished_mission_vii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_VII_ID>";
	public const string achievement_domination = "<ACHIEVEMENT_DOMINATION_ID>";
	public const string achievement_seek_and_destroy = "<ACHIEVEMENT_SEEK_AND_DESTROY_ID>";
	public const string achievement_accomplished_mission_viii = "<ACHIEVEMENT_ACCOMPLISHED_MISSION_VIII_ID>";
	public const string achievement_something_shiny = "<ACHIEVEMENT_SOMETHING_SHINY_ID>";
}
