using library.tutorialItem;
using UnityEngine;

namespace tutor
{
    /// <summary>
    /// Remembers on the device which tutorial scenarios were played to the end.
    /// </summary>
    public static class TutorItemManager
    {
        public static void MarkCompleted(TutorialItem item)
        {
            PlayerPrefs.SetInt(Key(item), 1);
            PlayerPrefs.Save();
        }

        public static bool IsCompleted(TutorialItem item)
        {
            return PlayerPrefs.GetInt(Key(item)) == 1;
        }

        private static string Key(TutorialItem item)
        {
            return "Tutorial" + item.Id;
        }
    }
}
