using System;

namespace ui.scene
{
    /// <summary>
    /// Scene-wide tick: OnTick runs once a frame, from GameScene.Update, before the props and the
    /// UI update.
    /// </summary>
    public static class Ticker
    {
        public static event Action OnTick;

        public static void SceneTick()
        {
            OnTick?.Invoke();
        }
    }
}
