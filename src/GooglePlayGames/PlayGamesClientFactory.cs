/*
 * Chooses the Play Games client: a dummy client inside the Unity editor, and the Android client in
 * builds.
 */
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;

using UnityEngine;

namespace GooglePlayGames {
    internal class PlayGamesClientFactory {
        internal static IPlayGamesClient GetPlatformPlayGamesClient() {
            if (Application.isEditor) {
                return new DummyClient();
            } else {
                return new AndroidClient();
            }
        }
    }
}
