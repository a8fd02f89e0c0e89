// Stand-in for types of the Google Play Games plugin (not its code) that the first commit's
// src/GooglePlayGames files name in signatures; nothing calls into them, so they are empty.
// The namespaces those files import but take nothing from are declared empty here as well.
namespace GooglePlayGames.BasicApi
{
	/// <summary> Outcome of a service request (named by IEventsClient). </summary>
	public enum ResponseStatus
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary> A game event of the service (named by IEventsClient). </summary>
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary> A multiplayer invitation (named by InvitationReceivedDelegate). </summary>
	public class Invitation
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	/// <summary> Native platform configuration (named by IClientImpl). </summary>
	public class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.OurUtils { }
namespace GooglePlayGames.Native.Cwrapper { }
namespace GooglePlayGames.BasicApi.SavedGame { }
namespace GooglePlayGames.BasicApi.Quests { }
