/*
 * The contract between the battle engine and its display: the engine calls these members to queue
 * animations and to update the view. The steps they return can be joined with Then, Fork and
 * WhenAll into one chain, which keeps engine logic apart from animation timing.
 */
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;
using library.tutorialItem;
using ui.layout.core;
using ui.x.raw;

namespace coregame.renderer
{
    /// <summary>
    /// What the battle shows. Each IChainable call builds its animation at once from the values
    /// of the moment and plays it when the chain reaches it; the void calls act at once.
    /// </summary>
    public interface IRenderer
    {
        XObj Pane { get; }

        void UseSkillClick(SkillState skill);

        IChainable GetInitialChainable();

        void InitContext(Context ctx);

        IChainable CompleteMission(bool success, List<string> moves);

        IChainable SpawnField(Tile center, List<Skill> skills, int width, int height);

        IChainable RemoveFog(Tile tile);

        IChainable ShowMapObject(MapObject mapObject);

        IChainable HideMapObject(MapObject mapObject);

        /// <summary>
        /// Like every chain step, this one reads the map object's state at call time. A later
        /// change made before playback reaches the screen only through another call.
        /// </summary>
        IChainable UpdateMapObject(MapObject mapObject);

        IChainable ShowReward(int typeId, Tile location);

        IChainable WaitPlayerInput(ICoreEngine engine);

        IChainable Zoom(bool @default);

        /// <summary>
        /// Takes raw x and y instead of a Tile, unlike HeroMove.
        /// </summary>
        IChainable InvalidHeroMove(Character hero, int x, int y);

        IChainable HeroMove(Character hero, Tile destination);

        IChainable CameraMove(int targetX, int targetY);

        IChainable EnemyMove(Character enemy, Tile destination, bool animated);

        IChainable SkipFrames(int count);

        IChainable Attack(Tile from, Tile to, Damage damage, bool ranged);

        IChainable ShowTrap(Tile tile);

        IChainable ShowDialog(string text);

        IChainable ShowStoryDialog(string textKey, string npcAssetKey, bool left);

        IChainable ShowEffect(UiEffect effect, Tile where);

        IChainable HealCharacter(Character character);

        IChainable AnimateSwords(Character hero);

        IChainable Wait(double duration);

        IChainable Empty();

        /// <summary>
        /// The void members from here on act at once and take no place in any animation chain.
        /// </summary>
        void MarkScenarioCompleted(TutorialItem item);

        void Log(string value);

        void Stat(string value);

        void Stat();

        void AllowComplete();
    }
}
