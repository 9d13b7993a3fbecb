/*
 * Each frame, checks the input sources in a fixed order: the arrow keys, then the joystick's
 * current input, then a skill placed in the shared wrapper, and then the manual-complete flag. The
 * first source that has input is fed to the engine as one player input, and the maneuver finishes.
 * If none has input, it returns false and is polled again on the next frame. The skill and
 * manual-complete wrappers are shared with outside code that writes to them.
 */
using coregame.engine.input;
using ui.layout.core;
using utils.lang;
using UnityEngine;

namespace coregame.renderer.maneuver.raw
{
    public class WaitPlayerInputManeuver : Maneuver
    {
        private readonly ICoreEngine _coreEngine;
        private readonly Wrapper<SkillState> _skill;
        private readonly Wrapper<bool> _manualComplete;
        
        private bool _hasTouch = false;
        private Vector2 _touchOrigin;

        public WaitPlayerInputManeuver(ICoreEngine coreEngine, Wrapper<SkillState> skill, Wrapper<bool> manualComplete)
        {
            _coreEngine = coreEngine;
            _skill = skill;
            _manualComplete = manualComplete;
        }

        protected override void Init()
        {
            // A skill chosen before this wait starts is cleared, so only choices made while
            // waiting count.
            _skill.Value = null;
        }

        protected override bool Execute()
        {
            // GetKey is true on every frame the key is held, so one move is fed each time a new
            // wait of this kind is activated while the key stays down.
            if (Input.GetKey("up"))
            {
                _coreEngine.FeedPlayerInput(PlayerInput.Up);
                return true;
            }
            if (Input.GetKey("down"))
            {
                _coreEngine.FeedPlayerInput(PlayerInput.Down);
                return true;
            }
            if (Input.GetKey("left"))
            {
                _coreEngine.FeedPlayerInput(PlayerInput.Left);
                return true;
            }
            if (Input.GetKey("right"))
            {
                _coreEngine.FeedPlayerInput(PlayerInput.Right);
                return true;
            }
            if (TestJostick.CurrentInput != null)
            {
                _coreEngine.FeedPlayerInput(TestJostick.CurrentInput);
                return true;
            }
            if (_skill.Value != null)
            {
                // The skill's amount is lowered by one before the type is checked. A type that has
                // no case below still lowers the amount, and the checks then go on to the
                // manual-complete flag.
                _skill.Value.Amount.Set(_skill.Value.Amount.Get() - 1);
                switch (_skill.Value.Type)
                {
                    case coregame.engine.skill.SkillType.Kidd:
                        _coreEngine.FeedPlayerInput(PlayerInput.Kidd);
                        return true;
                    case coregame.engine.skill.SkillType.Heal:
                        _coreEngine.FeedPlayerInput(PlayerInput.Health);
                        return true;
                    case coregame.engine.skill.SkillType.DetectMines:
                        _coreEngine.FeedPlayerInput(PlayerInput.DetectMines);
                        return true;
                    case coregame.engine.skill.SkillType.Napalm:
                        _coreEngine.FeedPlayerInput(PlayerInput.Napalm);
                        return true;
                }
            }
            // This is checked last, so any pending key, joystick or skill input wins over a manual
            // completion.
            if (_manualComplete.Value)
            {
                _coreEngine.FeedPlayerInput(PlayerInput.Complete);
                return true;
            }
            
            return false;
        }
    }
}
