namespace coregame.engine.effect
{
    /// <summary>
    /// Something the renderer shows at a tile or on the screen that is not a map object.
    /// </summary>
    public abstract class UiEffect
    {
    }

    public enum EffectType
    {
        Heal,
        Explosion
    }

    /// <summary>
    /// A stock animation of the given type.
    /// </summary>
    public class SimpleEffect : UiEffect
    {
        public readonly EffectType type;

        public SimpleEffect(EffectType type)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// An animation named by its key.
    /// </summary>
    public class AniEffect : UiEffect
    {
        public readonly string AssetKey;

        public AniEffect(string assetKey)
        {
            AssetKey = assetKey;
        }
    }

    /// <summary>
    /// The health gained, rising from the tile.
    /// </summary>
    public class HealTextEffect : UiEffect
    {
        public readonly int Value;

        public HealTextEffect(int value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Puts the tutorial hand on the tile (Show) or takes it away.
    /// </summary>
    public class TutorHandEffect : UiEffect
    {
        public readonly bool Show;

        public TutorHandEffect(bool show)
        {
            Show = show;
        }
    }

    /// <summary>
    /// A hand swiping across the screen: how to move.
    /// </summary>
    public class HandSwipe : UiEffect
    {
    }

    /// <summary>
    /// The arrow at the complete button.
    /// </summary>
    public class CompleteArrow : UiEffect
    {
    }

    /// <summary>
    /// Ends the tutorial mission: back to the village, where the next scenario goes on.
    /// </summary>
    public class EffectEndMission : UiEffect
    {
    }

    /// <summary>
    /// The tutorial hand over the footer's skill slot Index (0 to 4).
    /// </summary>
    public class SkillHandEffect : UiEffect
    {
        public readonly int Index;

        public SkillHandEffect(int index)
        {
            Index = index;
        }
    }
}
