// Stand-in for Unity's UnityEngine.TouchScreenKeyboard: Open shows nothing; the host answers the
// keyboard opened last with Stubs.Host.Type, which sets its text and status Done.
namespace UnityEngine
{
    public sealed class TouchScreenKeyboard
    {
        public enum Status
        {
            Visible,
            Done,
            Canceled,
            LostFocus
        }

        internal static TouchScreenKeyboard Last;

        private TouchScreenKeyboard(string text)
        {
            this.text = text ?? "";
            status = Status.Visible;
            active = true;
        }

        public static bool isSupported => true;

        public string text { get; set; }

        public Status status { get; internal set; }

        public bool done => status == Status.Done;

        public bool active { get; set; }

        public static TouchScreenKeyboard Open(string text)
        {
            Last = new TouchScreenKeyboard(text);
            return Last;
        }
    }
}
