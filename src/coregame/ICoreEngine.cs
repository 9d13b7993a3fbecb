using System.Collections.Generic;
using coregame.engine.input;
using ui.layout.core;

namespace coregame
{
    /// <summary>
    /// The battle as the screens see it: WaitPlayerInput feeds it one input per turn, and the
    /// footer draws its skills.
    /// </summary>
    public interface ICoreEngine
    {
        void FeedPlayerInput(PlayerInput input);

        List<SkillState> Skills { get; }
    }
}
