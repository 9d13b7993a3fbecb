using System.Linq;
using state.checker;
using state.items;
using state.utils;
using ui.x.prop;

namespace state
{
    /// <summary>
    /// The markers on the navigation buttons, computed from the state. HeroMarker: some hero can be
    /// hired, or raised a level or a tier. QuestMarker: ui.marker.exclaim when a quest waits to be
    /// claimed, else ui.marker.new when one is unseen, else null. JournalMarker: news in the log;
    /// set at start, cleared when the journal opens.
    /// </summary>
    public class MarkerManager
    {
        public readonly Prop<bool> HeroMarker;
        public readonly Prop<string> QuestMarker;
        public readonly AVar<bool> JournalMarker = new AVar<bool>(true);

        public MarkerManager()
        {
            HeroMarker = AList<bool>.Of(GameState.ListAll<SHero>().Select(CanImprove).ToList()).Map(l => l.Contains(true));
            var quests = GameState.ListAll<SQuest>();
            var claimable = AList<bool>.Of(quests.Select(q => q.ShowCompletedMarker).ToList()).Map(l => l.Contains(true));
            var unseen = AList<bool>.Of(quests.Select(q => q.ShowNewMarker).ToList()).Map(l => l.Contains(true));
            QuestMarker = AFunc<string>.Of(claimable, unseen,
                (c, n) => c ? "ui.marker.exclaim" : n ? "ui.marker.new" : null);
        }

        /// <summary>
        /// A hired hero can be improved when his level or tier can be raised; another when he can be
        /// hired.
        /// </summary>
        private static Prop<bool> CanImprove(SHero hero)
        {
            var canHire = CostChecker.CheckOkAuto(hero.LibItem.Cost);
            var canRaise = AFunc<bool>.Of(CanRaise(hero.Level.LevelInfo), CanRaise(hero.Tier.LevelInfo),
                (level, tier) => level || tier);
            return hero.NumValue.MapAuto(v => v > 0 ? canRaise : canHire);
        }

        private static Prop<bool> CanRaise<T>(Upgradable<T> info)
        {
            return AFunc<bool>.Of(info.IsMaxLevel, info.IsNextLevelRejected, (max, rejected) => !max && !rejected);
        }
    }
}
