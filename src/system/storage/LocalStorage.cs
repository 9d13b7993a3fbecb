using System.Collections.Generic;
using System.Linq;
using ui.x.prop;
using UnityEngine;

namespace system.storage
{
    /// <summary>
    /// What the device keeps between runs, in PlayerPrefs: the player's id and secret, the index
    /// URL of the downloaded assets, the language and the team. Language and Team are read on
    /// first use and saved on every change.
    /// </summary>
    public static class LocalStorage
    {
        private const string UserIdKey = "UserId";
        private const string SecretKey = "Secret";
        private const string RemoteIndexUrlKey = "RemoteIndexUrl";
        private const string LanguageKey = "Language";
        private const string TeamKey = "Team";

        private static AVar<string> _language;
        private static AVar<List<int>> _team;

        /// <summary>
        /// The id the server gave at registration; "0" means not registered yet.
        /// </summary>
        public static string UserId
        {
            get
            {
                var id = PlayerPrefs.GetString(UserIdKey, "0");
                return string.IsNullOrEmpty(id) ? "0" : id;
            }
            set { Save(UserIdKey, value); }
        }

        public static string Secret
        {
            get { return PlayerPrefs.GetString(SecretKey, ""); }
            set { Save(SecretKey, value); }
        }

        /// <summary>
        /// The index URL whose assets were downloaded last; empty before the first download.
        /// </summary>
        public static string RemoteIndexUrl
        {
            get { return PlayerPrefs.GetString(RemoteIndexUrlKey, ""); }
            set { Save(RemoteIndexUrlKey, value); }
        }

        /// <summary>
        /// The language code of the string tables, "en" by default.
        /// </summary>
        public static AVar<string> Language
        {
            get
            {
                if (_language == null)
                {
                    var language = new AVar<string>(PlayerPrefs.GetString(LanguageKey, "en"));
                    language.OnChange((o, n) => Save(LanguageKey, n));
                    _language = language;
                }
                return _language;
            }
        }

        /// <summary>
        /// The hero type ids of the team, saved as a comma list ("3,7,12"); empty by default.
        /// Set a new list to change it: a list changed in place is not saved.
        /// </summary>
        public static AVar<List<int>> Team
        {
            get
            {
                if (_team == null)
                {
                    var team = new AVar<List<int>>(ParseTeam(PlayerPrefs.GetString(TeamKey, "")));
                    team.OnChange((o, n) => Save(TeamKey, n == null ? "" : string.Join(",", n)));
                    _team = team;
                }
                return _team;
            }
        }

        /// <summary>
        /// Forgets Language and Team, so the next use reads PlayerPrefs again (for tests, after
        /// Stubs.Host.Reset).
        /// </summary>
        public static void Reload() { _language = null; _team = null; }

        private static void Save(string key, string value)
        {
            PlayerPrefs.SetString(key, value ?? "");
            PlayerPrefs.Save();
        }

        private static List<int> ParseTeam(string text)
        {
            return text.Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }
    }
}
