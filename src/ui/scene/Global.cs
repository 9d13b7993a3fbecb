using UnityEngine;

namespace ui.scene
{
    /// <summary>
    /// Behaviour that runs coroutines for code that is not a MonoBehaviour itself. It is created on
    /// first use and outlives scene loads.
    /// </summary>
    public class Global : MonoBehaviour
    {
        private static Global _instance;

        public static Global Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("Global").AddComponent<Global>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }
    }
}
