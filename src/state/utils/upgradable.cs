/*
 * Builds reactive props from a list of per-level library entries that follow a current-level prop.
 * They expose that level's entry, the next level's entry, whether the top level is reached, and
 * the next level's cost and rejection state. The constructor indexes each entry by its level into
 * arrays sized by the highest level and wraps each level's cost and requirement checks as props
 * once. The mapped props then only look up slot lvl or lvl + 1 when the current level changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.requirements;
using ui.x.prop;
using state.checker;
using library.root;
using ui.x.table;
using utils.lang;

namespace state.utils
{
    public class Upgradable<T> {
        public readonly Prop<T> LibItem;
        public readonly Prop<T> NextLevelInfo;
        public readonly Prop<bool> IsMaxLevel;
        public readonly Prop<List<reject.RejectEntry>> NextLevelCost;
        public readonly Prop<List<reject.RejectEntry>> NextLevelRejects;
        public readonly Prop<bool> IsNextLevelRejected;
        public readonly Prop<reject.RejectEntry> NextLevelMainReject;

        public Upgradable(List<T> input, Func<T, int> lvlGetter, Prop<int> curLevel, Func<T, Requirements> reqGetter,
            Func<T, List<CostItem>> costGetter) {
            // An empty input gives maxLevel 0, so the arrays hold one slot. Levels are used
            // directly as indexes: for levels 1 to 3 the arrays have length 4, and slot 0 stays
            // default unless an entry has level 0.
            int maxLevel = input.Count > 0 ? input.Max(lvlGetter) : 0;
            T[] levels = new T[maxLevel + 1];
            Prop<List<reject.RejectEntry>>[] costs = new Prop<List<reject.RejectEntry>>[maxLevel + 1];
            Prop<List<reject.RejectEntry>>[] rejectEntries = new Prop<List<reject.RejectEntry>>[maxLevel + 1];
            foreach (var item in input) {
                int lvl = lvlGetter(item);
                // A later entry with the same level overwrites the earlier one in every array.
                levels[lvl] = item;
                // With no cost getter the cost is an empty list prop, so a level's rejects come
                // from its requirements alone.
                AList<reject.RejectEntry> cost = costGetter == null
                        ? AList<reject.RejectEntry>.Of(new List<Prop<reject.RejectEntry>>())
                        : AList<reject.RejectEntry>.Of(CostChecker.AsProp(costGetter(item)));
                costs[lvl] = cost;
                AList<reject.RejectEntry> req =
                    AList<reject.RejectEntry>.Of(ReqChecker.CreatePropChecker(reqGetter(item)));
                // A level's reject list is the requirement rejects followed by the cost rejects,
                // combined into one list prop.
                rejectEntries[lvl] = AFunc<List<reject.RejectEntry>>.Of(req, cost, (r, c) =>
                    LangExtensions.Concat(new[] {r, c}));
            }

            LibItem = curLevel.Map(lvl => levels[lvl]);
            NextLevelInfo = curLevel.Map(lvl => {
                // Only an exact match with maxLevel yields default(T); any lower level reads the
                // next slot.
                if (lvl == maxLevel) {
                    return default(T);
                }

                return levels[lvl + 1];
            });
            IsMaxLevel = curLevel.Map(lvl => lvl >= maxLevel);
            Prop<List<reject.RejectEntry>> empty = new List<reject.RejectEntry>();
            // The lambda returns a prop rather than a list, so the selected level's cost prop
            // supplies the value, and the shared empty prop is used at or past the top.
            NextLevelCost = curLevel.MapAuto(lvl => {
                if (lvl >= maxLevel) {
                    return empty;
                }

                return costs[lvl + 1];
            });
            // At or past the top this yields null rather than an empty list, and the two props
            // below check for that.
            NextLevelRejects = curLevel.MapAuto(lvl => {
                if (lvl >= maxLevel) {
                    return null;
                }

                return rejectEntries[lvl + 1];
            });
            // True only when a next level exists and at least one of its entries is rejected.
            IsNextLevelRejected = NextLevelRejects.Map(el => el != null && el.Exists(e => e.Rejected));
            NextLevelMainReject = NextLevelRejects.Map(reject.RejectEntry.GetMainReject);
        }
    }
}
