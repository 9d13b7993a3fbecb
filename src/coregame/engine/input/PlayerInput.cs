/*
 * Defines the fixed set of player actions as shared instances: four one-tile steps, four skills
 * and Complete, each carrying the word the moves list records. The constructor is private, so
 * these nine are the only inputs and can be compared by reference, as CoreEngine does with
 * Complete.
 */
using coregame.engine.skill;

namespace coregame.engine.input
{
    /// <summary>
    /// One player action: a step by Dx, Dy (Up is y - 1), a skill, or Complete. Move is how the
    /// mission's moves list records it.
    /// </summary>
    public class PlayerInput
    {
        /// <summary>
        /// Up lowers y because rows run top to bottom, so row 0 is the field's top edge.
        /// </summary>
        public static readonly PlayerInput Up = new PlayerInput("up", 0, -1);
        public static readonly PlayerInput Down = new PlayerInput("down", 0, 1);
        public static readonly PlayerInput Left = new PlayerInput("left", -1, 0);
        public static readonly PlayerInput Right = new PlayerInput("right", 1, 0);
        /// <summary>
        /// Skill inputs keep Dx and Dy at 0; when Skill is set, CoreEngine uses the skill instead
        /// of a step.
        /// </summary>
        public static readonly PlayerInput Kidd = new PlayerInput("kidd", skill: SkillType.Kidd);
        public static readonly PlayerInput Health = new PlayerInput("health", skill: SkillType.Heal);
        public static readonly PlayerInput DetectMines = new PlayerInput("detectmines", skill: SkillType.DetectMines);
        public static readonly PlayerInput Napalm = new PlayerInput("napalm", skill: SkillType.Napalm);
        /// <summary>
        /// Complete has neither a step nor a skill, so only its identity tells it apart.
        /// </summary>
        public static readonly PlayerInput Complete = new PlayerInput("complete");

        public readonly string Move;
        public readonly int Dx;
        public readonly int Dy;
        /// <summary>
        /// Null for steps and for Complete.
        /// </summary>
        public readonly SkillType? Skill;

        private PlayerInput(string move, int dx = 0, int dy = 0, SkillType? skill = null)
        {
            Move = move;
            Dx = dx;
            Dy = dy;
            Skill = skill;
        }
    }
}
