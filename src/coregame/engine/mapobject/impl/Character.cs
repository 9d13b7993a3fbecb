using coregame.engine.gainer;
using coregame.engine.tile;

namespace coregame.engine.mapobject.impl
{
    /// <summary>
    /// A fighter: it hits for Damage less the target's Armor (at least 1) and is gone when Health
    /// reaches 0. An enemy leaves its Reward where it fell.
    /// </summary>
    public class Character : MapObject
    {
        public readonly string AssetKeyFrame;
        public readonly string AssetKeyCharacter;
        public readonly int Armor;
        public readonly int Damage;
        public readonly Gain Reward;
        public int Health;
        public CharacterEffect Effect;

        public Character(int id, MapObjectType type, Tile location, string assetKeyFrame,
            string assetKeyCharacter, int health, int armor, int damage, Gain reward) : base(id, type, location)
        {
            AssetKeyFrame = assetKeyFrame;
            AssetKeyCharacter = assetKeyCharacter;
            Health = health;
            Armor = armor;
            Damage = damage;
            Reward = reward;
        }
    }
}
