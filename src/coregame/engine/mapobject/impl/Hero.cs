using coregame.engine.tile;

namespace coregame.engine.mapobject.impl
{
    /// <summary>
    /// The player's character, drawn from the player sprites.
    /// </summary>
    public class Hero : Character
    {
        public Hero(int id, Tile location, int health, int armor, int damage)
            : base(id, MapObjectType.Hero, location, "ui.frame.wood_hero", "coregame.player.back", health, armor, damage,
                null)
        {
        }
    }
}
