/*
 * A test renderer that turns each engine call into a text line in Calls. The engine's chain is
 * driven by a storage that a hidden Ticking behaviour ticks once per frame, so the chain moves on
 * only while the host runs frames. The first chainable is a WaitCompletedManeuver registered in
 * that storage. At each player turn, the Skill and Complete wrappers are handed to the input wait,
 * and tests then read Calls to check the order of what the engine asked for.
 */
using System.Collections.Generic;
using coregame;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;
using coregame.renderer;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.raw;
using coregame.renderer.maneuver.storage;
using library.tutorialItem;
using ui.layout.core;
using ui.x.raw;
using UnityEngine;
using utils.lang;

namespace Game.Tests
{
    /// <summary>
    /// A renderer that writes down each call as it is made and answers with a maneuver that ends
    /// at once, so the engine's chain runs in the stand-in's frames. The wait for input is the
    /// real one, one frame after the turn (as the real animations take time).
    /// </summary>
    public class EngineRecorder : IRenderer
    {
        /// <summary>
        /// Lines appear in call order. InitContext, MarkScenarioCompleted, Log, Stat and
        /// AllowComplete add theirs directly and return nothing to chain.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Set by UseSkillClick and handed to the input wait that WaitPlayerInput builds.
        /// </summary>
        public readonly Wrapper<SkillState> Skill = new Wrapper<SkillState>();
        /// <summary>
        /// Nothing in this class sets it; it is handed to the input wait together with Skill.
        /// </summary>
        public readonly Wrapper<bool> Complete = new Wrapper<bool>();
        private readonly ManeuverStorage _storage = new ManeuverStorage();

        public EngineRecorder()
        {
            // The ticker's Update runs in the frame loop, which is what advances the storage that
            // holds the initial chainable.
            new GameObject("Ticker").AddComponent<Ticking>().Storage = _storage;
        }

        /// <summary>
        /// The line is recorded when the engine builds the chain, not when the returned step runs.
        /// </summary>
        private IChainable Call(string call)
        {
            Calls.Add(call);
            return M.Empty();
        }

        /// <summary>
        /// A tile at X=3, Y=5 gives "3,5".
        /// </summary>
        private static string At(Tile t) => t.X + "," + t.Y;

        public XObj Pane => null;
        public void UseSkillClick(SkillState skill) => Skill.Value = skill;

        public IChainable GetInitialChainable()
        {
            var initial = new WaitCompletedManeuver();
            _storage.AddSpecial(initial);
            return initial;
        }

        public void InitContext(Context ctx) => Calls.Add("InitContext " + ctx.Width + "x" + ctx.Height);
        public IChainable CompleteMission(bool success, List<string> moves) =>
            Call("CompleteMission " + success + " " + string.Join(",", moves));
        public IChainable SpawnField(Tile center, List<Skill> skills, int width, int height) =>
            Call("Field " + At(center) + " " + width + "x" + height);
        public IChainable RemoveFog(Tile tile) => Call("Fog " + At(tile));
        public IChainable ShowMapObject(MapObject mapObject) => Call("Show " + mapObject.Id);
        public IChainable HideMapObject(MapObject mapObject) => Call("Hide " + mapObject.Id);
        /// <summary>
        /// Every updated object must be a Character; any other MapObject makes the cast throw.
        /// </summary>
        public IChainable UpdateMapObject(MapObject o) => Call("Update " + o.Id + " " + ((Character) o).Health);
        public IChainable ShowReward(int typeId, Tile location) => Call("Reward " + typeId + " " + At(location));
        /// <summary>
        /// "Wait" is logged at once; the input wait only starts after one more frame.
        /// </summary>
        public IChainable WaitPlayerInput(ICoreEngine engine) =>
            Call("Wait").Then(M.SkipFrames(1)).Then(M.WaitInput(engine, Skill, Complete));
        public IChainable Zoom(bool @default) => Call("Zoom " + @default);
        public IChainable InvalidHeroMove(Character hero, int x, int y) => Call("Invalid " + x + "," + y);
        public IChainable HeroMove(Character hero, Tile destination) => Call("Move " + At(destination));
        public IChainable CameraMove(int targetX, int targetY) => Call("Camera " + targetX + "," + targetY);
        public IChainable EnemyMove(Character enemy, Tile destination, bool animated) =>
            Call("EnemyMove " + enemy.Id + " " + At(destination));
        /// <summary>
        /// SkipFrames, Wait and Empty write no line, so timing steps leave no trace in Calls.
        /// </summary>
        public IChainable SkipFrames(int count) => M.SkipFrames(count);
        /// <summary>
        /// For example, a ranged hit of 4 from 1,2 to 1,3 gives "Attack 1,2&gt;1,3 4 ranged".
        /// </summary>
        public IChainable Attack(Tile from, Tile to, Damage damage, bool ranged) =>
            Call("Attack " + At(from) + ">" + At(to) + " " + damage.Value + (ranged ? " ranged" : ""));
        public IChainable ShowTrap(Tile tile) => Call("Trap " + At(tile));
        public IChainable ShowDialog(string text) => Call("Dialog " + text);
        /// <summary>
        /// Only the text key is recorded; the asset key and side are ignored.
        /// </summary>
        public IChainable ShowStoryDialog(string textKey, string npcAssetKey, bool left) => Call("Story " + textKey);
        /// <summary>
        /// A SimpleEffect is named by its type, a HealTextEffect by "+" and its value, and any
        /// other effect by its class name. For example, a heal of 5 at 2,2 gives "Effect +5 2,2".
        /// </summary>
        public IChainable ShowEffect(UiEffect effect, Tile where) => Call("Effect "
            + (effect is SimpleEffect s ? s.type.ToString() : effect is HealTextEffect h ? "+" + h.Value : effect.GetType().Name)
            + " " + At(where));
        public IChainable HealCharacter(Character character) => Call("Heal " + character.Id);
        public IChainable AnimateSwords(Character hero) => Call("Swords");
        public IChainable Wait(double duration) => M.Wait(duration);
        public IChainable Empty() => M.Empty();
        public void MarkScenarioCompleted(TutorialItem item) => Calls.Add("Scenario " + item.Id);
        public void Log(string value) => Calls.Add("Log " + value);
        public void Stat(string value) => Calls.Add("Stat " + value);
        public void Stat() => Calls.Add("Stat");
        public void AllowComplete() => Calls.Add("AllowComplete");

        private class Ticking : MonoBehaviour
        {
            public ManeuverStorage Storage;

            private void Update()
            {
                // The storage is ticked with the current Time.time once per frame.
                Storage.Tick(Time.time);
            }
        }
    }
}
