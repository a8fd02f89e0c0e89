/// <summary>
/// One mission of a level: its type, which picks the tracker, and the text shown to the player.
/// </summary>
[System.Serializable]
public class BaseMission
{
    public MissionTypes Type;
    public string Description;

    public override string ToString()
    {
        return Type + " (" + Description + ")";
    }
}
