/*
 * Builds every kind of maneuver and returns each one as IChainable, so calls can be linked with
 * Then, Fork and When*. Zoom is the only factory that returns its concrete type, because callers
 * need its ToggleZoom, ZoomOut and ZoomToNormal methods. Fade and Scale fill in Easing.Linear
 * themselves. Move passes null on, and MoveElementManeuver then makes the same default. Nothing
 * here activates a maneuver: each one starts only when it is chained under one that is already
 * running, or when it is handed to storage.
 */
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.raw;
using System;
using ui.layout.core;
using ui.x.raw;
using utils.lang;

namespace coregame.renderer.maneuver
{
    public static class M
    {
        public static IChainable Empty()
        {
            return new EmptyManeuver();
        }

        public static IChainable SkipFrames(int count)
        {
            return new SkipFramesManeuver(count);
        }

        public static IChainable Create(XObj root, XObj el)
        {
            return new CreateElementManeuver(root, el);
        }

        public static IChainable Destroy(XObj el)
        {
            return new RemoveElementManeuver(el);
        }

        public static IChainable WaitInput(ICoreEngine engine, Wrapper<SkillState> usedSkill, Wrapper<bool> manualComplete)
        {
            return new WaitPlayerInputManeuver(engine, usedSkill, manualComplete);
        }

        public static IChainable Wait(double duration)
        {
            return new WaitManeuver(duration);
        }

        public static IChainable Move(XObj el, double x1, double y1, double duration, Easing easing = null)
        {
            return new MoveElementManeuver(el, x1, y1, duration, easing);
        }

        /// <summary>
        /// No easing is passed, so camera moves are always linear.
        /// </summary>
        public static IChainable MoveCenter(FieldController controller, double x1, double y1, double duration)
        {
            return new MoveCenterManeuver(controller, x1, y1, duration);
        }

        public static IChainable Fade(XObj el, double toOpacity, double duration, Easing easing = null)
        {
            return new FadeElementManeuver(el, toOpacity, duration, easing ?? Easing.Linear);
        }

        public static IChainable Scale(XObj el, double fromScale, double toScale, double duration, Easing easing = null)
        {
            return new ScaleElementManeuver(el, fromScale, toScale, duration, easing ?? Easing.Linear);
        }

        /// <summary>
        /// Converts tile coordinates to pixels by multiplying by Conf.TileSize. For example, tile
        /// (3, 2) with a tile size of 64 moves to (192, 128).
        /// </summary>
        public static IChainable MoveToTile(XObj el, int x, int y, double duration, Easing easing = null)
        {
            return Move(el, x * Conf.TileSize, y * Conf.TileSize, duration, easing);
        }

        public static IChainable Lambda(Action action)
        {
            return new LambdaManeuver(action);
        }

        public static IChainable WaitCompleted()
        {
            return new WaitCompletedManeuver();
        }
        
        public static IChainable ShowStoryDialog(XObj cvs, string textKey, string npcAssetKey, bool left)
        {
            return new ShowStoryDialogManeuver(cvs, textKey, npcAssetKey, left);
        }

        /// <summary>
        /// The zoom maneuver never finishes, so anything chained after it never runs.
        /// </summary>
        public static ZoomManeuver Zoom(FieldController controller)
        {
            return new ZoomManeuver(controller);
        }

        public static IChainable ZoomTrap(XObj trap)
        {
            return new ZoomTrapManeuver(trap);
        }
    }
}
