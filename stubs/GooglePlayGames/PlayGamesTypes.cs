// Stand-in for the Google Play Games plugin's types that the game's files name: empty, since
// nothing calls any of their members. Sign-in is not rebuilt.
namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
	}

	public class DummyClient : IPlayGamesClient
	{
	}
}

namespace GooglePlayGames.Android
{
	public class AndroidClient : GooglePlayGames.BasicApi.IPlayGamesClient
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}

	public class Invitation
	{
	}
}
