using UnityEngine;

namespace ui.scene
{
    /// <summary>
    /// Scene-wide behaviour that runs coroutines for code that is not a MonoBehaviour itself. It is
    /// created on first use.
    /// </summary>
    public class Global : MonoBehaviour
    {
        private static Global _instance;

        public static Global Instance => _instance ?? (_instance = new GameObject("Global").AddComponent<Global>());
    }
}
