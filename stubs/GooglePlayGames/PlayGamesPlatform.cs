// Stand-in for the Google Play Games plugin (GooglePlayGames) on a device without the service:
// the configuration is built and activating answers the platform, and nothing else happens.
// Signing in goes through UnityEngine.Social, whose stand-in answers not signed in; this
// stand-in leaves Social as it is.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Never made: a device without the service receives no invitations.
    /// </summary>
    public class Invitation
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration()
        {
        }

        /// <summary>
        /// Takes the settings and drops them: with no service there is nothing to configure.
        /// </summary>
        public class Builder
        {
            public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
            {
                return this;
            }

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                return this;
            }

            public Builder RequestIdToken()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }
    }
}
