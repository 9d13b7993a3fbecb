/*
 * Builds 520-wide info popups for masteries, tier levels, skills and missing resources, each a
 * vertical stack of sections with 12-unit padding. The public factories choose which sections to
 * stack. The private helpers render those sections: a short item header, a skill stats table, a
 * required-resource row and a "how to get" block. WhereToGet asks the required item where it can
 * be obtained and picks a mission list, a collection card or a placeholder based on the location's
 * runtime type. No state is shared, so every call builds a new popup from the arguments it is
 * given.
 */
using System.Collections.Generic;
using System.Linq;
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows {
   
   public static class InfoWindowUtils {
      /// <summary>
      /// Stacks a header, description, required amount and acquisition sources for a mastery or
      /// level that is blocked by a missing resource.
      /// </summary>
      public static Popup MasteryOrLevelMissingResource(state.items.Item masteryOrLevel, state.reject.RejectEntry missingResource) {
         return new basic.SimplePopup(520, U.Content, masteryOrLevel.Name(),
            X.VDiv(U.Parent, padT: 12, padB: 12, padL: 12, padR: 12, padY: 12)[
               MasteryOrLevelShortInfo(masteryOrLevel),
               Txt.NormalMultiline(masteryOrLevel.Description(), U.Parent, U.Default),
               ResRequiredRight(missingResource),
               WhereToGet(missingResource)
            ] 
         );
      }
      /// <summary>
      /// Shows only the skill's icon, description and stats table, with no requirement or source
      /// sections.
      /// </summary>
      public static Popup SkillInfo(state.items.SSkill skill) {
         return new basic.SimplePopup(520, U.Content, skill.Name(),
            X.VDiv(U.Parent, padT: 12, padB: 12, padL: 12, padR: 12, padY: 12)[
               SkillGeneralInfo(skill),
               SkillStats(skill)
            ] 
         );
      }
      /// <summary>
      /// Same sections as SkillInfo, plus a requirement row using the tiny-icon variant and the
      /// sources for the missing resource.
      /// </summary>
      public static Popup SkillRequiredResource(state.items.SSkill skill, state.reject.RejectEntry missingResource) {
         return new basic.SimplePopup(520, U.Content, skill.Name(),
            X.VDiv(U.Parent, padT: 12, padB: 12, padL: 12, padR: 12, padY: 12)[
               SkillGeneralInfo(skill),
               SkillStats(skill),
               ResRequiredRightTiny(missingResource), 
               WhereToGet(missingResource)
            ] 
         );
      }
      /// <summary>
      /// The left flag chooses both the title and the layout: true titles the popup with the item's
      /// name and left-anchors the slashed frame, while false uses the generic required title and
      /// centres it.
      /// </summary>
      public static Popup ShowCollectionMissingResource(state.reject.RejectEntry missingResource, bool left) {
         return new basic.SimplePopup(520, U.Content, left ? missingResource.Item.Name() : L.Wnd.Required,
            X.VDiv(U.Parent, padT: 12, padB: 12, padL: 12, padR: 12, padY: 12)[
               left ? ResRequiredLeft(missingResource) : ResRequiredMiddle(missingResource),
               WhereToGet(missingResource)
            ] 
         );
      }
      /// <summary>
      /// For an STier item, NumValue is passed to the tier letter and tier name strings. For any
      /// other item, a fixed level label is followed by the raw number.
      /// </summary>
      static XObj MasteryOrLevelShortInfo(state.items.Item masteryOrLevel) {
         return masteryOrLevel is state.items.STier 
            ? X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.LeftMiddle)[
               X.Img(masteryOrLevel.AssetKey(state.assetkey.AssetSize.Tiny)),
               Txt.Accent(L.Hero.Tier.Letter(masteryOrLevel.NumValue.Get())),
               Txt.Accent(L.Hero.Tier.Name(masteryOrLevel.NumValue.Get()))
            ] : X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.LeftMiddle)[
               X.Img(masteryOrLevel.AssetKey(state.assetkey.AssetSize.Tiny)),
               Txt.Accent(L.Wnd.Level.Full),
               Txt.Accent((L)masteryOrLevel.NumValue.Get())
            ];
      }
      /// <summary>
      /// The skill icon is nested inside an ability frame image, so it draws over the frame.
      /// </summary>
      static XObj SkillGeneralInfo(state.items.SSkill skill) {
         return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
            X.Img("ui.frame.ability")[
               X.Img(skill.AssetKey(state.assetkey.AssetSize.Normal))
            ],
            Txt.NormalMultiline(skill.Description(), U.Parent, U.Default)
         ];
      }
      /// <summary>
      /// Each row is a triplet of label, current value and next-level value.
      /// </summary>
      static XObj SkillStats(state.items.SSkill skill) {
         int lvl = skill.NumValue.Get();
         // Find returns null when no entry matches. A null current level shows 0 for every
         // parameter, and a null next level shows the max marker in the level row and every
         // parameter row. For example, at level 3 with levels 1 to 3 defined, the lookup for level
         // 4 finds nothing, so the first row reads "Level 3 → Max".
         library.item.libraryItem.heroSkillLevels.HeroSkillLevels levelStats = skill.LibItem.Levels.Find(l => l.Level == lvl);
         library.item.libraryItem.heroSkillLevels.HeroSkillLevels nextlevelStats = skill.LibItem.Levels.Find(l => l.Level == lvl + 1);
         List<Triplet<L, L, L>> props = new List<Triplet<L, L, L>> { new Triplet<L, L, L>(L.Wnd.Level.Full, (L)lvl, nextlevelStats == null ? L.Wnd.Max : (L)(lvl + 1)) };
         int paramCount = skill.LibItem.ParamsCount;
         // Parameter name and value keys are 1-based (i + 1), but Params is indexed from 0 with i.
         // This relies on each level having at least ParamsCount parameter entries.
         for (int i = 0; i < paramCount; i++) props.Add(
            new Triplet<L, L, L>(
               L.Skill.Param.Name(skill.TypeId, i + 1),
               levelStats == null ? (L)0 : L.Skill.Param.Value(skill.TypeId, i + 1, levelStats.Params[i]),
               nextlevelStats == null ? L.Wnd.Max : L.Skill.Param.Value(skill.TypeId, i + 1, nextlevelStats.Params[i])
            )
         );
         // Each triplet becomes one row: a 150-wide label, the current value, a next arrow and the
         // next value, all inside a light area.
         return ui.q.lego.alias.Area.Light()[
            X.VDiv(U.Parent, padY: 8)[
               props.Select(p => X.HDiv(
                  U.Parent
               )[
                  Txt.AccentLeft(p.First, 150), 
                  Txt.AccentCenter(p.Second), 
                  X.Img("ui.marker.next"),
                  Txt.AccentCenter(p.Third)
               ]).ToArray()
            ]
         ];
      }
      /// <summary>
      /// Uses the resource frame with a tooltip for the icon. The amount shown is the single value
      /// of Needed.
      /// </summary>
      static XObj ResRequiredRight(state.reject.RejectEntry requirement) {
         return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.Middle)[
            Txt.Accent(L.Wnd.Required),
            Txt.AccentCenter(requirement.Item.Name()),
            ui.layout.resource.Frame.SmallWithTooltip(requirement.Item),
            Txt.Accent((L)requirement.Needed.GetSingleValue())
         ];
      }
      /// <summary>
      /// Same as ResRequiredRight, but shows a plain tiny icon with no tooltip frame.
      /// </summary>
      static XObj ResRequiredRightTiny(state.reject.RejectEntry requirement) {
         return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.Middle)[
            Txt.Accent(L.Wnd.Required),
            Txt.AccentCenter(requirement.Item.Name()),
            X.Img(requirement.Item.AssetKey(state.assetkey.AssetSize.Tiny)),
            Txt.Accent((L)requirement.Needed.GetSingleValue())
         ];
      }
      /// <summary>
      /// Left-anchored counterpart of ResRequiredMiddle; both wrap the slashed frame built from the
      /// item and its needed amount.
      /// </summary>
      static XObj ResRequiredLeft(state.reject.RejectEntry requirement) {
         return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.LeftMiddle)[
            ui.layout.resource.Frame.SmallWithSlash(requirement.Item, requirement.Needed.GetSingleValue())
         ];
      }
      static XObj ResRequiredMiddle(state.reject.RejectEntry requirement) {
         return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.Middle)[
            ui.layout.resource.Frame.SmallWithSlash(requirement.Item, requirement.Needed.GetSingleValue())
         ];
      }
      /// <summary>
      /// Any location that is neither InMission nor InCollection, including null, falls through to
      /// the placeholder section.
      /// </summary>
      static XObj WhereToGet(state.reject.RejectEntry requirement) {
         state.wheretoget.ItemLocation locations = requirement.Item.WhereToGet(requirement);
         if (locations is state.wheretoget.InMission) return GetInMission((locations as state.wheretoget.InMission));
         if (locations is state.wheretoget.InCollection) return GetInCollection((locations as state.wheretoget.InCollection));
         return GetNowhere();
      }
      static XObj GetInMission(state.wheretoget.InMission locations) {
         return X.VDiv(U.Parent, padY: 12)[
            Txt.AccentLeft(L.Wnd.Howtoget0),
            X.VDiv(U.Parent, padY: 12)[
               locations.Missions.Select(item => {
                  // Each entry is treated as either an SStageSlot or an SMission. Any other type
                  // would make the cast fail.
                  bool isSlot = item is state.items.SStageSlot;
                  int stageId = isSlot ? ((state.items.SStageSlot)item).LibItem.StageId : ((state.items.SMission)item).LibItem.StageId;
                  // A slot's button is enabled when its stage is available, while a mission also
                  // needs to be available itself. Both cases open the same slot-or-mission
                  // preview.
                  return X.ImgSliced("ui.area.light", null, U.Parent, U.Content, 12, 12, 12, 12, Anchor.Middle)[
                     X.HDiv(U.Parent)[
                        X.VDiv(U.Parent)[
                           Txt.AccentLeft(state.GameState.OfTypeId(item.TypeId).Name()),
                           X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
                              Txt.NormalLeft(L.Fixed("(")),
                              Txt.NormalLeft(state.GameState.OfTypeId(stageId).Name()),
                              Txt.NormalLeft(L.Fixed(")"))
                           ]
                        ],
                        X.Div()[
                           ui.q.lego.alias.Btn.WhereToGet(
                              L.Btn.Getres.Mission,
                              isSlot ? ((state.items.SStageSlot)item).IsStageAvailable() : ((state.items.SMission)item).IsAvailable() && ((state.items.SMission)item).IsStageAvailable(),
                              () => ui.managers.MWindow.SlotOrMissionPreview(item),
                              140
                           )
                        ]
                     ]
                  ];
               }).ToArray()
            ] 
         ];
      }
      /// <summary>
      /// Shows one card with the collection's name and required level. Its always-green button
      /// opens that collection window without checking availability.
      /// </summary>
      static XObj GetInCollection(state.wheretoget.InCollection locations) {
         return X.VDiv(U.Parent, padY: 12)[
            Txt.AccentLeft(L.Wnd.Howtoget0),
            X.VDiv(U.Parent, padY: 12)[
               ui.q.lego.alias.Area.Light()[
                  X.HDiv(U.Parent)[
                     X.VDiv(U.Parent)[
                        Txt.AccentLeft(locations.Collection.Name()),
                        X.HDiv(U.Parent)[
                           Txt.Accent(L.Fixed("- ")),
                           Txt.Accent(L.Wnd.Level.Full),
                           Txt.AccentLeft((L)locations.RequiredLevel)
                        ]
                     ],
                     X.Div()[
                        ui.q.lego.alias.Btn.AlwaysGreen(L.Btn.Getres.Collection, () => ui.managers.MWindow.Collection(locations.Collection), 140)
                     ]
                  ]
               ] 
            ]
         ];
      }
      /// <summary>
      /// Placeholder used when no mission or collection source applies.
      /// </summary>
      static XObj GetNowhere() {
         return X.ImgSliced("ui.area.light", null, U.Parent, 84, 12, 0, 0, 0, Anchor.Middle)[
            Txt.AccentLeft(L.Wnd.Soon0)
         ];
      }
   }
   
}
