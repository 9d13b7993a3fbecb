/*
 * Builds and updates the on-field view of a character: its body sprite and its armor, health and
 * attack badges, along with a status effect icon. ShowContent returns a chain that creates these
 * pieces in order. Update and SetEffect return chains that apply new values only when those chains
 * run. The AVar fields keep the shown numbers, and _currentEffect and _boost track which effect
 * icon is currently displayed, so that changing the effect destroys the old icon before adding a
 * new one.
 */
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.renderer.maneuver;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using UnityEngine;

namespace coregame.renderer.state
{
    public class CharacterState : MapObjectState
    {
        private XObj _boost;
        private CharacterEffect _currentEffect;
        private XObj _heart;
        private XObj _sword1, _sword2;
        private AVar<int> _armor = new AVar<int>(0);
        private AVar<int> _attack = new AVar<int>(0);
        private AVar<int> _health = new AVar<int>(0);

        public CharacterState(MapObject mapObject) : base(mapObject)
        {
        }

        protected override IChainable ShowContent()
        {
            var character = (Character) MapObject;
            // A Hero is built from several layered sprites, and both of its swords are stored for
            // AnimateSwords. Any other character uses a single asset given by its
            // AssetKeyCharacter.
            Content = MapObject is Hero
                ? C.ImgTiled("coregame.player.back")[
                    X.Img("coregame.player.hat"),
                    _sword1 = X.Img("coregame.player.sword1", null, 2),
                    _sword2 = X.Img("coregame.player.sword2", null, 3)]
                : C.ImgTiled(character.AssetKeyCharacter);
            _heart = C.ImgAnchored("coregame.attribute.health", Anchor.RightBottom);
            _health.Set(character.Health);
            var healthText = C.AttrText(Ext.CastToT(_health));
            // Each piece is chained with Then, so each appears in turn: body, armor, heart with
            // its health text inside, attack, and then the effect icon.
            return M.Create(Frame, Content)
                .Then(AddAttr("coregame.attribute.armor", Anchor.LeftBottom, character.Armor, _armor))
                .Then(M.Create(Frame, _heart).Then(M.Create(_heart, healthText)))
                .Then(AddAttr("coregame.attribute.attack", Anchor.RightTop, character.Damage, _attack))
                .Then(SetEffect(character.Effect));
        }

        public override IChainable Update()
        {
            var state = (Character) MapObject;
            // The values are read now but only set when the lambda runs, so the badges change at
            // the point in the animation chain where Update's result is placed.
            var armor = state.Armor;
            var dmg = state.Damage;
            var health = state.Health;
            return M.Lambda(() =>
            {
                _armor.Set(armor);
                _attack.Set(dmg);
                _health.Set(health);
            }).Then(SetEffect(state.Effect));
        }

        public IChainable HealHeartAni()
        {
            // Sine easing makes the heart swell to about 1.5 at half time and return to about 1.0
            // at the end, not to 2.0.
            return M.Scale(_heart, 1.0, 2.0, 0.5, Easing.Sine);
        }

        public IChainable AnimateSwords()
        {
            // Both scalings are forked from an Empty maneuver, so they run together. Fork does not
            // move the tail, so anything chained after this result starts at once instead of
            // waiting for the swords.
            return M.Empty()
                .Fork(M.Scale(_sword1, 1.0, 1.2, 0.3, Easing.Sine))
                .Fork(M.Scale(_sword2, 1.0, 1.2, 0.3, Easing.Sine));
        }

        private IChainable SetEffect(CharacterEffect effect)
        {
            var anim = M.Empty();
            // The icon is rebuilt only when the effect changes. An unchanged effect returns a bare
            // Empty maneuver.
            if (effect != _currentEffect)
            {
                if (_currentEffect != CharacterEffect.None)
                {
                    var b = _boost;
                    // Chaining the destroy before the create removes the old icon before the new
                    // one is added.
                    anim.Then(M.Destroy(b));
                }

                if (effect != CharacterEffect.None)
                {
                    if (effect == CharacterEffect.Stun)
                    {
                        _boost = C.ImgAnchored("coregame.attribute.stun", Anchor.LeftTop);
                    }
                    else if (effect == CharacterEffect.Fire)
                    {
                        _boost = C.ImgAnchored("coregame.attribute.burn", Anchor.LeftTop);
                    }
                    anim.Then(M.Create(Frame, _boost));
                }
                _currentEffect = effect;
            }

            return anim;
        }
    }
}
