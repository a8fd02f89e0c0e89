/// <summary>
/// Names logged through the analytics.
/// </summary>
public static class Analytic
{
    public static class Event
    {
        public const string Replay = "replay";
    }

    public static class Page
    {
        public const string EveryplayRecord = "everyplay_record";
        public const string EveryplayStopRecord = "everyplay_stop_record";
    }
}
