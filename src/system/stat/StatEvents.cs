/*
 * Nested static classes group the game's analytics calls by topic. Each call builds an event name
 * and, where needed, a dictionary of fields, then passes both through Report to AppMetrica. Error
 * goes to AppMetrica's error report instead. No state is kept between calls, so they may be made
 * in any order.
 */
using System.Collections.Generic;

namespace system.stat
{
    /// <summary>
    /// Game analytics: every event goes to AppMetrica under its name, with its data.
    /// </summary>
    public static class StatEvents
    {
        private static void Report(string name, Dictionary<string, object> data = null)
        {
            // A null data becomes an empty dictionary, so events without fields, such as Global's,
            // still send a dictionary and never null.
            AppMetrica.Instance.ReportEvent(name, data ?? new Dictionary<string, object>());
        }

        public static void Error(string message, string stackTrace)
        {
            AppMetrica.Instance.ReportError(message, stackTrace);
        }

        public static class Loader
        {
            public static void State(string name, Dictionary<string, object> data = null)
            {
                // Loader's name is reported exactly as given, with no prefix.
                Report(name, data);
            }
        }

        public static class Show
        {
            public static void Window(string name, Dictionary<string, object> data = null)
            {
                // The name gets a "Window" prefix: Window("Shop") reports the event "WindowShop".
                Report("Window" + name, data);
            }
        }

        public static class Global
        {
            public static void Registration() => Report("Registration");
            public static void RegistrationFailed() => Report("RegistrationFailed");
            public static void Auth() => Report("Auth");
            public static void AuthFailed() => Report("AuthFailed");
            public static void GooglePlayGameConnected() => Report("GooglePlayGameConnected");
        }

        public static class Complete
        {
            public static void Quest(int questTypeId)
            {
                // The id is reported under the key "questId", not under the parameter's name.
                Report("CompleteQuest", new Dictionary<string, object> {{"questId", questTypeId}});
            }

            public static void Mission(int missionId, bool victory)
            {
                Report("CompleteMission", new Dictionary<string, object> {{"missionId", missionId}, {"victory", victory}});
            }

            public static void Payment(string storeId, double price)
            {
                // The price goes through as the given double, with no currency field beside it.
                Report("CompletePayment", new Dictionary<string, object> {{"storeId", storeId}, {"price", price}});
            }
        }

        public static class Social
        {
            public static void ShareFbShow(string fromWindow) => Report("ShareFbShow", From(fromWindow));
            public static void ShareFbCancelled(string fromWindow) => Report("ShareFbCancelled", From(fromWindow));
            public static void ShareFbSuccess(string fromWindow) => Report("ShareFbSuccess", From(fromWindow));

            /// <summary>
            /// A new dictionary is built on each call, so the three share events all carry the
            /// window under the same key "from".
            /// </summary>
            private static Dictionary<string, object> From(string fromWindow)
            {
                return new Dictionary<string, object> {{"from", fromWindow}};
            }
        }
    }
}
