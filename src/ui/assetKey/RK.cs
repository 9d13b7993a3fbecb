/*
 * Holds the dotted string keys for interface and game art as compile-time string constants,
 * grouped by their first segment: clan, res, splash, ani, mission, ui, village and coregame. Each
 * constant's name is its key with the dot and underscore segments joined in Pascal case, so
 * ResGoldHeader holds "res.gold.header". The class has no state and no methods, and nothing has to
 * run before the values can be read. Many families end in a size segment such as small, tiny,
 * normal, header, smaller or large, and which sizes exist differs from family to family. Any code
 * that builds a key from parts has to match these exact strings.
 */
using UnityEngine;

namespace ui.assetKey {
    /// <summary>
    /// The class is static and has only const members, so it cannot be instantiated and needs no
    /// setup. Each member can be used anywhere C# requires a constant string, such as a switch case
    /// label or an attribute argument. Const values are copied into the calling code at compile
    /// time, so an assembly that references these members keeps the old string after a value here
    /// changes, until that assembly is rebuilt.
    /// </summary>
    public static class RK {
/// <summary>
/// Front crest keys run from f1 through f8, and each has three sizes, small, tiny and normal, for
/// 24 constants. The segments go family, part, variant, size; for example ClanCrestFrontF3Tiny
/// holds "clan.crest.front.f3.tiny". A key assembled from parts matches one of these only if it
/// uses exactly this order and lower case.
/// </summary>
public const string ClanCrestFrontF1Small = "clan.crest.front.f1.small";
public const string ClanCrestFrontF1Tiny = "clan.crest.front.f1.tiny";
public const string ClanCrestFrontF1Normal = "clan.crest.front.f1.normal";
public const string ClanCrestFrontF2Small = "clan.crest.front.f2.small";
public const string ClanCrestFrontF2Tiny = "clan.crest.front.f2.tiny";
public const string ClanCrestFrontF2Normal = "clan.crest.front.f2.normal";
public const string ClanCrestFrontF3Small = "clan.crest.front.f3.small";
public const string ClanCrestFrontF3Tiny = "clan.crest.front.f3.tiny";
public const string ClanCrestFrontF3Normal = "clan.crest.front.f3.normal";
public const string ClanCrestFrontF4Small = "clan.crest.front.f4.small";
public const string ClanCrestFrontF4Tiny = "clan.crest.front.f4.tiny";
public const string ClanCrestFrontF4Normal = "clan.crest.front.f4.normal";
public const string ClanCrestFrontF5Small = "clan.crest.front.f5.small";
public const string ClanCrestFrontF5Tiny = "clan.crest.front.f5.tiny";
public const string ClanCrestFrontF5Normal = "clan.crest.front.f5.normal";
public const string ClanCrestFrontF6Small = "clan.crest.front.f6.small";
public const string ClanCrestFrontF6Tiny = "clan.crest.front.f6.tiny";
public const string ClanCrestFrontF6Normal = "clan.crest.front.f6.normal";
public const string ClanCrestFrontF7Small = "clan.crest.front.f7.small";
public const string ClanCrestFrontF7Tiny = "clan.crest.front.f7.tiny";
public const string ClanCrestFrontF7Normal = "clan.crest.front.f7.normal";
public const string ClanCrestFrontF8Small = "clan.crest.front.f8.small";
public const string ClanCrestFrontF8Tiny = "clan.crest.front.f8.tiny";
public const string ClanCrestFrontF8Normal = "clan.crest.front.f8.normal";
/// <summary>
/// The four shape keys have no size segment, unlike the front and back crest keys around them. They
/// are declared in the order A, C, B, D, and declaration order has no effect on any value.
/// </summary>
public const string ClanCrestShapeA = "clan.crest.shape.a";
public const string ClanCrestShapeC = "clan.crest.shape.c";
public const string ClanCrestShapeB = "clan.crest.shape.b";
public const string ClanCrestShapeD = "clan.crest.shape.d";
/// <summary>
/// Back crest keys cover the letters a to d, each with the numbers 1 to 4. That makes sixteen
/// variants, each in small, tiny and normal, for 48 constants, declared out of order. Every back
/// variant here has all three sizes, the same coverage as the front crests. For example
/// ClanCrestBackC2Normal holds "clan.crest.back.c2.normal".
/// </summary>
public const string ClanCrestBackB4Small = "clan.crest.back.b4.small";
public const string ClanCrestBackB4Tiny = "clan.crest.back.b4.tiny";
public const string ClanCrestBackB4Normal = "clan.crest.back.b4.normal";
public const string ClanCrestBackA3Small = "clan.crest.back.a3.small";
public const string ClanCrestBackA3Tiny = "clan.crest.back.a3.tiny";
public const string ClanCrestBackA3Normal = "clan.crest.back.a3.normal";
public const string ClanCrestBackA2Small = "clan.crest.back.a2.small";
public const string ClanCrestBackA2Tiny = "clan.crest.back.a2.tiny";
public const string ClanCrestBackA2Normal = "clan.crest.back.a2.normal";
public const string ClanCrestBackA4Small = "clan.crest.back.a4.small";
public const string ClanCrestBackA4Tiny = "clan.crest.back.a4.tiny";
public const string ClanCrestBackA4Normal = "clan.crest.back.a4.normal";
public const string ClanCrestBackB2Small = "clan.crest.back.b2.small";
public const string ClanCrestBackB2Tiny = "clan.crest.back.b2.tiny";
public const string ClanCrestBackB2Normal = "clan.crest.back.b2.normal";
public const string ClanCrestBackB3Small = "clan.crest.back.b3.small";
public const string ClanCrestBackB3Tiny = "clan.crest.back.b3.tiny";
public const string ClanCrestBackB3Normal = "clan.crest.back.b3.normal";
public const string ClanCrestBackC3Small = "clan.crest.back.c3.small";
public const string ClanCrestBackC3Tiny = "clan.crest.back.c3.tiny";
public const string ClanCrestBackC3Normal = "clan.crest.back.c3.normal";
public const string ClanCrestBackC2Small = "clan.crest.back.c2.small";
public const string ClanCrestBackC2Tiny = "clan.crest.back.c2.tiny";
public const string ClanCrestBackC2Normal = "clan.crest.back.c2.normal";
public const string ClanCrestBackD4Small = "clan.crest.back.d4.small";
public const string ClanCrestBackD4Tiny = "clan.crest.back.d4.tiny";
public const string ClanCrestBackD4Normal = "clan.crest.back.d4.normal";
public const string ClanCrestBackD2Small = "clan.crest.back.d2.small";
public const string ClanCrestBackD2Tiny = "clan.crest.back.d2.tiny";
public const string ClanCrestBackD2Normal = "clan.crest.back.d2.normal";
public const string ClanCrestBackC1Small = "clan.crest.back.c1.small";
public const string ClanCrestBackC1Tiny = "clan.crest.back.c1.tiny";
public const string ClanCrestBackC1Normal = "clan.crest.back.c1.normal";
public const string ClanCrestBackD1Small = "clan.crest.back.d1.small";
public const string ClanCrestBackD1Tiny = "clan.crest.back.d1.tiny";
public const string ClanCrestBackD1Normal = "clan.crest.back.d1.normal";
public const string ClanCrestBackA1Small = "clan.crest.back.a1.small";
public const string ClanCrestBackA1Tiny = "clan.crest.back.a1.tiny";
public const string ClanCrestBackA1Normal = "clan.crest.back.a1.normal";
public const string ClanCrestBackD3Small = "clan.crest.back.d3.small";
public const string ClanCrestBackD3Tiny = "clan.crest.back.d3.tiny";
public const string ClanCrestBackD3Normal = "clan.crest.back.d3.normal";
public const string ClanCrestBackC4Small = "clan.crest.back.c4.small";
public const string ClanCrestBackC4Tiny = "clan.crest.back.c4.tiny";
public const string ClanCrestBackC4Normal = "clan.crest.back.c4.normal";
public const string ClanCrestBackB1Small = "clan.crest.back.b1.small";
public const string ClanCrestBackB1Tiny = "clan.crest.back.b1.tiny";
public const string ClanCrestBackB1Normal = "clan.crest.back.b1.normal";
/// <summary>
/// There is one clan misc key and there are nine clan icon keys, none of them with a size segment.
/// </summary>
public const string ClanMiscArrow = "clan.misc.arrow";
public const string ClanIconLevel = "clan.icon.level";
public const string ClanIconEdit = "clan.icon.edit";
public const string ClanIconLock = "clan.icon.lock";
public const string ClanIconRefresh = "clan.icon.refresh";
public const string ClanIconMember = "clan.icon.member";
public const string ClanIconPoints = "clan.icon.points";
public const string ClanIconExit = "clan.icon.exit";
public const string ClanIconLeader = "clan.icon.leader";
public const string ClanIconDelete = "clan.icon.delete";
/// <summary>
/// Player level keys come only in small, header and tiny. There is no res.playerlevel.normal, so
/// code that forms res keys by adding a size cannot count on normal existing for every family.
/// </summary>
public const string ResPlayerlevelSmall = "res.playerlevel.small";
public const string ResPlayerlevelHeader = "res.playerlevel.header";
public const string ResPlayerlevelTiny = "res.playerlevel.tiny";
/// <summary>
/// Gold is one of the res families that has all four of small, header, tiny and normal; food and
/// gem also have all four.
/// </summary>
public const string ResGoldSmall = "res.gold.small";
public const string ResGoldHeader = "res.gold.header";
public const string ResGoldTiny = "res.gold.tiny";
public const string ResGoldNormal = "res.gold.normal";
/// <summary>
/// The three bonus keys, armor, attack and health, exist only in small size.
/// </summary>
public const string ResBonusArmorSmall = "res.bonus.armor.small";
public const string ResBonusAttackSmall = "res.bonus.attack.small";
public const string ResBonusHealthSmall = "res.bonus.health.small";
/// <summary>
/// There are 20 collection item keys, all in small size only. The third segment joins a group word
/// and an item word with an underscore, such as shop_skin, and the constant name folds both into
/// Pascal case: ResCollectionShopSkinSmall. The four groups, shop, altar, light and drug, have five
/// items each. Spellings such as altar_ancor are part of the key string, and the name repeats them.
/// </summary>
public const string ResCollectionShopSkinSmall = "res.collection.shop_skin.small";
public const string ResCollectionAltarSkullSmall = "res.collection.altar_skull.small";
public const string ResCollectionLightMirrorSmall = "res.collection.light_mirror.small";
public const string ResCollectionLightPaintSmall = "res.collection.light_paint.small";
public const string ResCollectionShopBagsSmall = "res.collection.shop_bags.small";
public const string ResCollectionAltarCandleSmall = "res.collection.altar_candle.small";
public const string ResCollectionShopRopeSmall = "res.collection.shop_rope.small";
public const string ResCollectionDrugToolsSmall = "res.collection.drug_tools.small";
public const string ResCollectionShopPowderSmall = "res.collection.shop_powder.small";
public const string ResCollectionDrugTambSmall = "res.collection.drug_tamb.small";
public const string ResCollectionAltarWheelSmall = "res.collection.altar_wheel.small";
public const string ResCollectionLightBellSmall = "res.collection.light_bell.small";
public const string ResCollectionDrugHaySmall = "res.collection.drug_hay.small";
public const string ResCollectionDrugRecipesSmall = "res.collection.drug_recipes.small";
public const string ResCollectionShopFlasksSmall = "res.collection.shop_flasks.small";
public const string ResCollectionAltarAncorSmall = "res.collection.altar_ancor.small";
public const string ResCollectionLightLampSmall = "res.collection.light_lamp.small";
public const string ResCollectionDrugGrassSmall = "res.collection.drug_grass.small";
public const string ResCollectionLightLensSmall = "res.collection.light_lens.small";
public const string ResCollectionAltarHornSmall = "res.collection.altar_horn.small";
/// <summary>
/// There are 14 player stat keys, all in small size only. Stats of more than one word keep their
/// underscore inside the segment, as in attack_speed, while the name drops it
/// (ResPlayerStatAttackSpeedSmall).
/// </summary>
public const string ResPlayerStatAttackSpeedSmall = "res.player.stat.attack_speed.small";
public const string ResPlayerStatDodgeSmall = "res.player.stat.dodge.small";
public const string ResPlayerStatAgilitySmall = "res.player.stat.agility.small";
public const string ResPlayerStatCritChanceSmall = "res.player.stat.crit_chance.small";
public const string ResPlayerStatArmorSmall = "res.player.stat.armor.small";
public const string ResPlayerStatMoveSpeedSmall = "res.player.stat.move_speed.small";
/// <summary>
/// The key and the name both spell strenght, and further down ignor_armor appears the same way.
/// Only the string value takes part in any comparison, so changing a name alone changes no key, but
/// changing a value changes the key every caller gets.
/// </summary>
public const string ResPlayerStatStrenghtSmall = "res.player.stat.strenght.small";
public const string ResPlayerStatAntiDodgeSmall = "res.player.stat.anti_dodge.small";
public const string ResPlayerStatStaminaSmall = "res.player.stat.stamina.small";
public const string ResPlayerStatHealthSmall = "res.player.stat.health.small";
public const string ResPlayerStatDpaSmall = "res.player.stat.dpa.small";
public const string ResPlayerStatIgnorArmorSmall = "res.player.stat.ignor_armor.small";
public const string ResPlayerStatAntiCritSmall = "res.player.stat.anti_crit.small";
public const string ResPlayerStatCritDamageSmall = "res.player.stat.crit_damage.small";
/// <summary>
/// Food has all four sizes: small, header, tiny and normal.
/// </summary>
public const string ResFoodSmall = "res.food.small";
public const string ResFoodHeader = "res.food.header";
public const string ResFoodTiny = "res.food.tiny";
public const string ResFoodNormal = "res.food.normal";
/// <summary>
/// There are twelve skill keys, each in small, smaller and normal, for 36 constants. This family
/// uses smaller where most res families use tiny, and it has no tiny at all; for example
/// ResSkillCapSmaller holds "res.skill.cap.smaller".
/// </summary>
public const string ResSkillHpPlusSmall = "res.skill.hp_plus.small";
public const string ResSkillHpPlusSmaller = "res.skill.hp_plus.smaller";
public const string ResSkillHpPlusNormal = "res.skill.hp_plus.normal";
public const string ResSkillDodgeSmall = "res.skill.dodge.small";
public const string ResSkillDodgeSmaller = "res.skill.dodge.smaller";
public const string ResSkillDodgeNormal = "res.skill.dodge.normal";
public const string ResSkillAntiDodgeSmall = "res.skill.anti_dodge.small";
public const string ResSkillAntiDodgeSmaller = "res.skill.anti_dodge.smaller";
public const string ResSkillAntiDodgeNormal = "res.skill.anti_dodge.normal";
public const string ResSkillSpySmall = "res.skill.spy.small";
public const string ResSkillSpySmaller = "res.skill.spy.smaller";
public const string ResSkillSpyNormal = "res.skill.spy.normal";
public const string ResSkillArmorSmall = "res.skill.armor.small";
public const string ResSkillArmorSmaller = "res.skill.armor.smaller";
public const string ResSkillArmorNormal = "res.skill.armor.normal";
public const string ResSkillHealSmall = "res.skill.heal.small";
public const string ResSkillHealSmaller = "res.skill.heal.smaller";
public const string ResSkillHealNormal = "res.skill.heal.normal";
public const string ResSkillCapSmall = "res.skill.cap.small";
public const string ResSkillCapSmaller = "res.skill.cap.smaller";
public const string ResSkillCapNormal = "res.skill.cap.normal";
public const string ResSkillCritPlusSmall = "res.skill.crit_plus.small";
public const string ResSkillCritPlusSmaller = "res.skill.crit_plus.smaller";
public const string ResSkillCritPlusNormal = "res.skill.crit_plus.normal";
public const string ResSkillDamageSmall = "res.skill.damage.small";
public const string ResSkillDamageSmaller = "res.skill.damage.smaller";
public const string ResSkillDamageNormal = "res.skill.damage.normal";
public const string ResSkillFlameSmall = "res.skill.flame.small";
public const string ResSkillFlameSmaller = "res.skill.flame.smaller";
public const string ResSkillFlameNormal = "res.skill.flame.normal";
public const string ResSkillStunSmall = "res.skill.stun.small";
public const string ResSkillStunSmaller = "res.skill.stun.smaller";
public const string ResSkillStunNormal = "res.skill.stun.normal";
public const string ResSkillAntiCritSmall = "res.skill.anti_crit.small";
public const string ResSkillAntiCritSmaller = "res.skill.anti_crit.smaller";
public const string ResSkillAntiCritNormal = "res.skill.anti_crit.normal";
/// <summary>
/// Numbered res keys keep a leading underscore on the number segment, as in "res._276.small", while
/// the constant name drops it and becomes Res276Small. The same holds for _63, _13, _64, _10, _24
/// and _23. Each of these has only a small and a tiny key.
/// </summary>
public const string Res276Small = "res._276.small";
public const string Res276Tiny = "res._276.tiny";
/// <summary>
/// Xp, level, mastery and xpteam each have only small and tiny keys. The gem keys between them have
/// four sizes.
/// </summary>
public const string ResXpSmall = "res.xp.small";
public const string ResXpTiny = "res.xp.tiny";
/// <summary>
/// Gem has small, header, tiny and normal, the same set as gold and food.
/// </summary>
public const string ResGemSmall = "res.gem.small";
public const string ResGemHeader = "res.gem.header";
public const string ResGemTiny = "res.gem.tiny";
public const string ResGemNormal = "res.gem.normal";
public const string ResLevelSmall = "res.level.small";
public const string ResLevelTiny = "res.level.tiny";
public const string ResMasterySmall = "res.mastery.small";
public const string ResMasteryTiny = "res.mastery.tiny";
public const string ResXpteamSmall = "res.xpteam.small";
public const string ResXpteamTiny = "res.xpteam.tiny";
public const string Res63Small = "res._63.small";
public const string Res63Tiny = "res._63.tiny";
public const string Res13Small = "res._13.small";
public const string Res13Tiny = "res._13.tiny";
/// <summary>
/// The jungle fragment key exists only in small, and it has two middle segments, jungle and
/// fragment.
/// </summary>
public const string ResJungleFragmentSmall = "res.jungle.fragment.small";
public const string Res64Small = "res._64.small";
public const string Res64Tiny = "res._64.tiny";
public const string Res10Small = "res._10.small";
public const string Res10Tiny = "res._10.tiny";
public const string Res24Small = "res._24.small";
public const string Res24Tiny = "res._24.tiny";
public const string Res23Small = "res._23.small";
public const string Res23Tiny = "res._23.tiny";
/// <summary>
/// The splash keys are their own family: a window, two buttons and a screen. They are separate
/// strings from ui.wnd.simple, ui.btn.close and ui.btn.green further down, so changing one set
/// leaves the other unchanged.
/// </summary>
public const string SplashWndSimple = "splash.wnd.simple";
public const string SplashBtnClose = "splash.btn.close";
public const string SplashBtnGreen = "splash.btn.green";
public const string SplashScreen = "splash.screen";
/// <summary>
/// The splash progress bar is split into six keys, clear and full, each with right, center and left
/// pieces. The ui.progressbar block repeats the same six endings under the ui prefix.
/// </summary>
public const string SplashProgressbarClearRight = "splash.progressbar.clear.right";
public const string SplashProgressbarClearCenter = "splash.progressbar.clear.center";
public const string SplashProgressbarClearLeft = "splash.progressbar.clear.left";
public const string SplashProgressbarFullRight = "splash.progressbar.full.right";
public const string SplashProgressbarFullCenter = "splash.progressbar.full.center";
public const string SplashProgressbarFullLeft = "splash.progressbar.full.left";
/// <summary>
/// There are fifteen animation keys, none with a size segment. Names of more than one word keep
/// their underscore in the key, as in ani.ahoy_frame, while hitbullet and bulletfly are written as
/// single words.
/// </summary>
public const string AniSlash = "ani.slash";
public const string AniTorch = "ani.torch";
public const string AniDefeat = "ani.defeat";
public const string AniAhoyFrame = "ani.ahoy_frame";
public const string AniHitbullet = "ani.hitbullet";
public const string AniAnchor = "ani.anchor";
public const string AniHeal = "ani.heal";
public const string AniAhoy = "ani.ahoy";
public const string AniStun = "ani.stun";
public const string AniBurn = "ani.burn";
public const string AniArmor = "ani.armor";
public const string AniBulletfly = "ani.bulletfly";
public const string AniVictory = "ani.victory";
public const string AniBlast = "ani.blast";
public const string AniBullet = "ani.bullet";
/// <summary>
/// The slot keys are hard, easy, timer and normal, and none of them has a small or tiny partner. So
/// a key that ends in normal does not by itself mean it belongs to a family of sizes.
/// </summary>
public const string MissionSlotHard = "mission.slot.hard";
public const string MissionSlotEasy = "mission.slot.easy";
public const string MissionSlotTimer = "mission.slot.timer";
public const string MissionSlotNormal = "mission.slot.normal";
/// <summary>
/// The map lock keys have two states, canunlock and locked, each written as one lower-case segment.
/// </summary>
public const string MissionMapLockCanunlock = "mission.map.lock.canunlock";
public const string MissionMapLockLocked = "mission.map.lock.locked";
public const string MissionMapFrame = "mission.map.frame";
/// <summary>
/// The map background keys are s11, jungle, region, stage and s4. The s11 segment also appears in
/// the fragments block below.
/// </summary>
public const string MissionMapBackS11 = "mission.map.back.s11";
public const string MissionMapBackJungle = "mission.map.back.jungle";
public const string MissionMapBackRegion = "mission.map.back.region";
public const string MissionMapBackStage = "mission.map.back.stage";
public const string MissionMapBackS4 = "mission.map.back.s4";
/// <summary>
/// Map icons for jungle, sea and port exist only in normal size.
/// </summary>
public const string MissionMapIconJungleNormal = "mission.map.icon.jungle.normal";
public const string MissionMapIconSeaNormal = "mission.map.icon.sea.normal";
public const string MissionMapIconPortNormal = "mission.map.icon.port.normal";
/// <summary>
/// The banner keys are blue, red and violet, with no size segment.
/// </summary>
public const string MissionBannerBlue = "mission.banner.blue";
public const string MissionBannerRed = "mission.banner.red";
public const string MissionBannerViolet = "mission.banner.violet";
/// <summary>
/// Markers for story, quest and patrol end in normal and have no other size, while check has no
/// size at all. mission.marker.check and ui.marker.check are different keys.
/// </summary>
public const string MissionMarkerStoryNormal = "mission.marker.story.normal";
public const string MissionMarkerQuestNormal = "mission.marker.quest.normal";
public const string MissionMarkerPatrolNormal = "mission.marker.patrol.normal";
public const string MissionMarkerCheck = "mission.marker.check";
/// <summary>
/// There are eleven s11 fragment keys: f0 through f9, numbered from zero, plus back. Counting from
/// zero, f4 is the fifth fragment, and there is no f10.
/// </summary>
public const string MissionFragmentsS11F0 = "mission.fragments.s11.f0";
public const string MissionFragmentsS11F1 = "mission.fragments.s11.f1";
public const string MissionFragmentsS11F2 = "mission.fragments.s11.f2";
public const string MissionFragmentsS11F3 = "mission.fragments.s11.f3";
public const string MissionFragmentsS11F4 = "mission.fragments.s11.f4";
public const string MissionFragmentsS11F5 = "mission.fragments.s11.f5";
public const string MissionFragmentsS11F6 = "mission.fragments.s11.f6";
public const string MissionFragmentsS11F7 = "mission.fragments.s11.f7";
public const string MissionFragmentsS11F8 = "mission.fragments.s11.f8";
public const string MissionFragmentsS11F9 = "mission.fragments.s11.f9";
public const string MissionFragmentsS11Back = "mission.fragments.s11.back";
/// <summary>
/// The goal keys are destroy, collect, save, build and useability; useability is written as a
/// single segment.
/// </summary>
public const string MissionGoalDestroy = "mission.goal.destroy";
public const string MissionGoalCollect = "mission.goal.collect";
public const string MissionGoalSave = "mission.goal.save";
public const string MissionGoalBuild = "mission.goal.build";
public const string MissionGoalUseability = "mission.goal.useability";
/// <summary>
/// The rating keys are menu, period, back, greenlight and menuarrow, each written as a single
/// segment.
/// </summary>
public const string UiRatingMenu = "ui.rating.menu";
public const string UiRatingPeriod = "ui.rating.period";
public const string UiRatingBack = "ui.rating.back";
public const string UiRatingGreenlight = "ui.rating.greenlight";
public const string UiRatingMenuarrow = "ui.rating.menuarrow";
/// <summary>
/// The reward window pieces are tape, victory, pane, bottom, top and defeat, all under
/// ui.wnd.reward.
/// </summary>
public const string UiWndRewardTape = "ui.wnd.reward.tape";
public const string UiWndRewardVictory = "ui.wnd.reward.victory";
public const string UiWndRewardPane = "ui.wnd.reward.pane";
public const string UiWndRewardBottom = "ui.wnd.reward.bottom";
public const string UiWndRewardTop = "ui.wnd.reward.top";
public const string UiWndRewardDefeat = "ui.wnd.reward.defeat";
/// <summary>
/// The window keys are tabbed, stitch, simple and untabbed. The tab states active, anchor and
/// nonactive sit one level deeper, under ui.wnd.tab.
/// </summary>
public const string UiWndTabbed = "ui.wnd.tabbed";
public const string UiWndStitch = "ui.wnd.stitch";
public const string UiWndTabActive = "ui.wnd.tab.active";
public const string UiWndTabAnchor = "ui.wnd.tab.anchor";
public const string UiWndTabNonactive = "ui.wnd.tab.nonactive";
public const string UiWndSimple = "ui.wnd.simple";
public const string UiWndUntabbed = "ui.wnd.untabbed";
/// <summary>
/// The lock keys come only in small and normal. UiDailyLock is a separate key in the daily block.
/// </summary>
public const string UiLockSmall = "ui.lock.small";
public const string UiLockNormal = "ui.lock.normal";
/// <summary>
/// The frame keys have no size ending, even where a name looks like one. Here small and small2 are
/// frame kinds in the same segment position as wood, metal and green.
/// </summary>
public const string UiFramePiratename = "ui.frame.piratename";
public const string UiFrameWoodHero = "ui.frame.wood_hero";
public const string UiFrameWood = "ui.frame.wood";
public const string UiFrameMetal = "ui.frame.metal";
public const string UiFrameGreen = "ui.frame.green";
public const string UiFrameSmall = "ui.frame.small";
public const string UiFrameLocked = "ui.frame.locked";
public const string UiFrameAbility = "ui.frame.ability";
public const string UiFrameSmall2 = "ui.frame.small2";
/// <summary>
/// There are eight keys under the lawka segment: strikeout, hit, frame, sale, discount, hot,
/// topframe and ribbon.
/// </summary>
public const string UiLawkaStrikeout = "ui.lawka.strikeout";
public const string UiLawkaHit = "ui.lawka.hit";
public const string UiLawkaFrame = "ui.lawka.frame";
public const string UiLawkaSale = "ui.lawka.sale";
public const string UiLawkaDiscount = "ui.lawka.discount";
public const string UiLawkaHot = "ui.lawka.hot";
public const string UiLawkaTopframe = "ui.lawka.topframe";
public const string UiLawkaRibbon = "ui.lawka.ribbon";
/// <summary>
/// The video key is the only one with nothing after ui.
/// </summary>
public const string UiVideo = "ui.video";
/// <summary>
/// The daily keys cover three colours, blue, green and violet. Each colour has chest close, chest
/// open and key, which makes nine constants, and one lock key is shared by all three. For example
/// UiDailyGreenChestOpen holds "ui.daily.green.chest.open".
/// </summary>
public const string UiDailyBlueChestClose = "ui.daily.blue.chest.close";
public const string UiDailyBlueChestOpen = "ui.daily.blue.chest.open";
public const string UiDailyBlueKey = "ui.daily.blue.key";
public const string UiDailyLock = "ui.daily.lock";
public const string UiDailyGreenChestClose = "ui.daily.green.chest.close";
public const string UiDailyGreenChestOpen = "ui.daily.green.chest.open";
public const string UiDailyGreenKey = "ui.daily.green.key";
public const string UiDailyVioletChestClose = "ui.daily.violet.chest.close";
public const string UiDailyVioletChestOpen = "ui.daily.violet.chest.open";
public const string UiDailyVioletKey = "ui.daily.violet.key";
/// <summary>
/// There are nine ui marker keys, none with a size; ui.marker.check is a different string from
/// mission.marker.check.
/// </summary>
public const string UiMarkerInfo = "ui.marker.info";
public const string UiMarkerExclaim = "ui.marker.exclaim";
public const string UiMarkerStar = "ui.marker.star";
public const string UiMarkerMax = "ui.marker.max";
public const string UiMarkerMission = "ui.marker.mission";
public const string UiMarkerNext = "ui.marker.next";
public const string UiMarkerContinue = "ui.marker.continue";
public const string UiMarkerNew = "ui.marker.new";
public const string UiMarkerCheck = "ui.marker.check";
/// <summary>
/// The tutor block has an arrow and a hand. ui.tutor.hand and UiHand's "ui.hand" are two different
/// keys.
/// </summary>
public const string UiTutorArrow = "ui.tutor.arrow";
public const string UiTutorHand = "ui.tutor.hand";
/// <summary>
/// Each shade key joins a colour and a number in one segment: white00, white100 and black50. The
/// names keep the digits exactly as written, so UiShadeWhite00 keeps both zeros.
/// </summary>
public const string UiShadeWhite00 = "ui.shade.white00";
public const string UiShadeWhite100 = "ui.shade.white100";
public const string UiShadeBlack50 = "ui.shade.black50";
/// <summary>
/// There are nine button keys. ui.btn.close and ui.btn.green have splash counterparts that are
/// different strings.
/// </summary>
public const string UiBtnBlue = "ui.btn.blue";
public const string UiBtnDown = "ui.btn.down";
public const string UiBtnUp = "ui.btn.up";
public const string UiBtnBack = "ui.btn.back";
public const string UiBtnDark = "ui.btn.dark";
public const string UiBtnGreen = "ui.btn.green";
public const string UiBtnClose = "ui.btn.close";
public const string UiBtnPlus = "ui.btn.plus";
public const string UiBtnMinus = "ui.btn.minus";
/// <summary>
/// The bar keys are dark and light. The area keys are dark, light, button, popup and bubble.
/// </summary>
public const string UiBarDark = "ui.bar.dark";
public const string UiBarLight = "ui.bar.light";
public const string UiAreaDark = "ui.area.dark";
public const string UiAreaLight = "ui.area.light";
public const string UiAreaButton = "ui.area.button";
public const string UiAreaPopup = "ui.area.popup";
public const string UiAreaBubble = "ui.area.bubble";
/// <summary>
/// The language keys ru, en, es and us are two-letter segments under ui.settings.lang.
/// </summary>
public const string UiSettingsLangRu = "ui.settings.lang.ru";
public const string UiSettingsLangEn = "ui.settings.lang.en";
public const string UiSettingsLangEs = "ui.settings.lang.es";
public const string UiSettingsLangUs = "ui.settings.lang.us";
/// <summary>
/// The remaining settings keys are one for facebook and a gear key in small and normal.
/// </summary>
public const string UiSettingsFacebook = "ui.settings.facebook";
public const string UiSettingsGearSmall = "ui.settings.gear.small";
public const string UiSettingsGearNormal = "ui.settings.gear.normal";
/// <summary>
/// The timer key has no size segment.
/// </summary>
public const string UiTimer = "ui.timer";
/// <summary>
/// These six progress bar pieces use the same clear and full by right, center and left layout as
/// the splash progress bar, but under the ui prefix.
/// </summary>
public const string UiProgressbarClearRight = "ui.progressbar.clear.right";
public const string UiProgressbarClearCenter = "ui.progressbar.clear.center";
public const string UiProgressbarClearLeft = "ui.progressbar.clear.left";
public const string UiProgressbarFullRight = "ui.progressbar.full.right";
public const string UiProgressbarFullCenter = "ui.progressbar.full.center";
public const string UiProgressbarFullLeft = "ui.progressbar.full.left";
/// <summary>
/// The spinner key has no size segment.
/// </summary>
public const string UiSpinner = "ui.spinner";
/// <summary>
/// There are six navigation keys: clan, map, fort, shiplog, team and quests.
/// </summary>
public const string UiNavClan = "ui.nav.clan";
public const string UiNavMap = "ui.nav.map";
public const string UiNavFort = "ui.nav.fort";
public const string UiNavShiplog = "ui.nav.shiplog";
public const string UiNavTeam = "ui.nav.team";
public const string UiNavQuests = "ui.nav.quests";
public const string UiHand = "ui.hand";
/// <summary>
/// The header and footer backgrounds sit under ui.marginal, and both end in back.
/// </summary>
public const string UiMarginalHeaderBack = "ui.marginal.header.back";
public const string UiMarginalFooterBack = "ui.marginal.footer.back";
/// <summary>
/// Each village scene key has one segment after village, with two exceptions. misc.dingy has two
/// segments, and its name drops the dot as VillageMiscDingy; level_bar keeps its underscore in the
/// key.
/// </summary>
public const string VillageClouds = "village.clouds";
public const string VillageReflection = "village.reflection";
public const string VillageSun = "village.sun";
public const string VillageFoam = "village.foam";
public const string VillageMiscDingy = "village.misc.dingy";
public const string VillageLevelBar = "village.level_bar";
public const string VillageSea = "village.sea";
public const string VillageRock = "village.rock";
/// <summary>
/// There are four groups of numbered col keys, _31, _27, _12 and _29. Each group has second numbers
/// _0 to _5 in large and normal, for 48 constants. Both number segments keep a leading underscore
/// in the key, while the name joins the digits with no separator. So VillageCol315Large holds
/// "village.col._31._5.large" and VillageCol125Normal holds "village.col._12._5.normal", and the
/// value, not the name, shows where one number ends.
/// </summary>
public const string VillageCol315Large = "village.col._31._5.large";
public const string VillageCol315Normal = "village.col._31._5.normal";
public const string VillageCol314Large = "village.col._31._4.large";
public const string VillageCol314Normal = "village.col._31._4.normal";
public const string VillageCol313Large = "village.col._31._3.large";
public const string VillageCol313Normal = "village.col._31._3.normal";
public const string VillageCol312Large = "village.col._31._2.large";
public const string VillageCol312Normal = "village.col._31._2.normal";
public const string VillageCol311Large = "village.col._31._1.large";
public const string VillageCol311Normal = "village.col._31._1.normal";
public const string VillageCol310Large = "village.col._31._0.large";
public const string VillageCol310Normal = "village.col._31._0.normal";
/// <summary>
/// The _27 group is declared in the same order as _31: second number from _5 down to _0, with large
/// before normal each time.
/// </summary>
public const string VillageCol275Large = "village.col._27._5.large";
public const string VillageCol275Normal = "village.col._27._5.normal";
public const string VillageCol274Large = "village.col._27._4.large";
public const string VillageCol274Normal = "village.col._27._4.normal";
public const string VillageCol273Large = "village.col._27._3.large";
public const string VillageCol273Normal = "village.col._27._3.normal";
public const string VillageCol272Large = "village.col._27._2.large";
public const string VillageCol272Normal = "village.col._27._2.normal";
public const string VillageCol271Large = "village.col._27._1.large";
public const string VillageCol271Normal = "village.col._27._1.normal";
public const string VillageCol270Large = "village.col._27._0.large";
public const string VillageCol270Normal = "village.col._27._0.normal";
/// <summary>
/// The _12 group follows the same order; its names, such as VillageCol121Large, split only by
/// reading the value "village.col._12._1.large".
/// </summary>
public const string VillageCol125Large = "village.col._12._5.large";
public const string VillageCol125Normal = "village.col._12._5.normal";
public const string VillageCol124Large = "village.col._12._4.large";
public const string VillageCol124Normal = "village.col._12._4.normal";
public const string VillageCol123Large = "village.col._12._3.large";
public const string VillageCol123Normal = "village.col._12._3.normal";
public const string VillageCol122Large = "village.col._12._2.large";
public const string VillageCol122Normal = "village.col._12._2.normal";
public const string VillageCol121Large = "village.col._12._1.large";
public const string VillageCol121Normal = "village.col._12._1.normal";
public const string VillageCol120Large = "village.col._12._0.large";
public const string VillageCol120Normal = "village.col._12._0.normal";
/// <summary>
/// The _29 group is the last of the four and again runs from _5 down to _0.
/// </summary>
public const string VillageCol295Large = "village.col._29._5.large";
public const string VillageCol295Normal = "village.col._29._5.normal";
public const string VillageCol294Large = "village.col._29._4.large";
public const string VillageCol294Normal = "village.col._29._4.normal";
public const string VillageCol293Large = "village.col._29._3.large";
public const string VillageCol293Normal = "village.col._29._3.normal";
public const string VillageCol292Large = "village.col._29._2.large";
public const string VillageCol292Normal = "village.col._29._2.normal";
public const string VillageCol291Large = "village.col._29._1.large";
public const string VillageCol291Normal = "village.col._29._1.normal";
public const string VillageCol290Large = "village.col._29._0.large";
public const string VillageCol290Normal = "village.col._29._0.normal";
/// <summary>
/// The sky key comes after the col blocks and has no size segment.
/// </summary>
public const string VillageSky = "village.sky";
/// <summary>
/// Full-size enemy keys have no size segment, for example coregame.enemy.shark. Seventeen such
/// kinds appear in this block, and each one has a counterpart in the small block below.
/// </summary>
public const string CoregameEnemyJGreen = "coregame.enemy.j_green";
public const string CoregameEnemyShark = "coregame.enemy.shark";
public const string CoregameEnemyJWhite = "coregame.enemy.j_white";
/// <summary>
/// Smoke, and further down pyro and health, put the size last, as in "coregame.enemy.smoke.small".
/// The small enemy kinds do it differently and put small right after enemy.
/// </summary>
public const string CoregameEnemySmokeSmall = "coregame.enemy.smoke.small";
public const string CoregameEnemySmokeNormal = "coregame.enemy.smoke.normal";
public const string CoregameEnemyBlueRange = "coregame.enemy.blue_range";
public const string CoregameEnemyJBlue = "coregame.enemy.j_blue";
public const string CoregameEnemyGreenRange = "coregame.enemy.green_range";
public const string CoregameEnemyJBlueRange = "coregame.enemy.j_blue_range";
public const string CoregameEnemyJGreenPlus = "coregame.enemy.j_green_plus";
public const string CoregameEnemyChick = "coregame.enemy.chick";
public const string CoregameEnemyJGreenRange = "coregame.enemy.j_green_range";
public const string CoregameEnemyWhite = "coregame.enemy.white";
public const string CoregameEnemyBlue = "coregame.enemy.blue";
public const string CoregameEnemyJGreenRangePlus = "coregame.enemy.j_green_range_plus";
public const string CoregameEnemyGreenRangePlus = "coregame.enemy.green_range_plus";
public const string CoregameEnemyPyroSmall = "coregame.enemy.pyro.small";
public const string CoregameEnemyPyroNormal = "coregame.enemy.pyro.normal";
public const string CoregameEnemyGreen = "coregame.enemy.green";
public const string CoregameEnemyGreenPlus = "coregame.enemy.green_plus";
/// <summary>
/// Small enemy keys put small as the third segment, before the kind:
/// "coregame.enemy.small.j_green". Their 17 kinds match the full-size list but are declared in a
/// different order. The full-size guy key, CoregameEnemyGuy, is declared after the health keys
/// instead of with the other full-size kinds.
/// </summary>
public const string CoregameEnemySmallJGreen = "coregame.enemy.small.j_green";
public const string CoregameEnemySmallShark = "coregame.enemy.small.shark";
public const string CoregameEnemySmallJBlueRange = "coregame.enemy.small.j_blue_range";
public const string CoregameEnemySmallBlueRange = "coregame.enemy.small.blue_range";
public const string CoregameEnemySmallJBlue = "coregame.enemy.small.j_blue";
public const string CoregameEnemySmallJWhite = "coregame.enemy.small.j_white";
public const string CoregameEnemySmallJGreenPlus = "coregame.enemy.small.j_green_plus";
public const string CoregameEnemySmallJGreenRange = "coregame.enemy.small.j_green_range";
public const string CoregameEnemySmallWhite = "coregame.enemy.small.white";
public const string CoregameEnemySmallBlue = "coregame.enemy.small.blue";
public const string CoregameEnemySmallJGreenRangePlus = "coregame.enemy.small.j_green_range_plus";
public const string CoregameEnemySmallGreenRangePlus = "coregame.enemy.small.green_range_plus";
public const string CoregameEnemySmallGreen = "coregame.enemy.small.green";
public const string CoregameEnemySmallGreenPlus = "coregame.enemy.small.green_plus";
public const string CoregameEnemySmallGreenRange = "coregame.enemy.small.green_range";
public const string CoregameEnemySmallChick = "coregame.enemy.small.chick";
public const string CoregameEnemySmallGuy = "coregame.enemy.small.guy";
/// <summary>
/// The health keys put the size last, small and normal, like smoke and pyro.
/// </summary>
public const string CoregameEnemyHealthSmall = "coregame.enemy.health.small";
public const string CoregameEnemyHealthNormal = "coregame.enemy.health.normal";
public const string CoregameEnemyGuy = "coregame.enemy.guy";
/// <summary>
/// The ability keys are bar and plus, with no size segment.
/// </summary>
public const string CoregameAbilityBar = "coregame.ability.bar";
public const string CoregameAbilityPlus = "coregame.ability.plus";
/// <summary>
/// The attribute keys are armor, health, attack, burn and stun. These are separate from the armor,
/// health and stun keys in the res.player.stat and res.skill families.
/// </summary>
public const string CoregameAttributeArmor = "coregame.attribute.armor";
public const string CoregameAttributeHealth = "coregame.attribute.health";
public const string CoregameAttributeAttack = "coregame.attribute.attack";
public const string CoregameAttributeBurn = "coregame.attribute.burn";
public const string CoregameAttributeStun = "coregame.attribute.stun";
/// <summary>
/// Zoom and skillbar are single segments after coregame.
/// </summary>
public const string CoregameZoom = "coregame.zoom";
public const string CoregameSkillbar = "coregame.skillbar";
/// <summary>
/// The player keys are hat, back, sword1 and sword2; the sword digit is part of its segment, not a
/// separate one.
/// </summary>
public const string CoregamePlayerHat = "coregame.player.hat";
public const string CoregamePlayerBack = "coregame.player.back";
public const string CoregamePlayerSword1 = "coregame.player.sword1";
public const string CoregamePlayerSword2 = "coregame.player.sword2";
/// <summary>
/// The stick keys are ring, star and back, with no size segment.
/// </summary>
public const string CoregameStickRing = "coregame.stick.ring";
public const string CoregameStickStar = "coregame.stick.star";
public const string CoregameStickBack = "coregame.stick.back";
/// <summary>
/// There are eight single tile keys: potion, hero, sea, wall, mine, wall_jungle, chest and fog.
/// coregame.tile.sea is a different key from the numbered closed and open sea tiles.
/// </summary>
public const string CoregameTilePotion = "coregame.tile.potion";
public const string CoregameTileHero = "coregame.tile.hero";
public const string CoregameTileSea = "coregame.tile.sea";
public const string CoregameTileWall = "coregame.tile.wall";
public const string CoregameTileMine = "coregame.tile.mine";
public const string CoregameTileWallJungle = "coregame.tile.wall_jungle";
public const string CoregameTileChest = "coregame.tile.chest";
public const string CoregameTileFog = "coregame.tile.fog";
/// <summary>
/// Closed jungle tiles run from 01 to 08, with two-digit zero-padded numbers inside the segment,
/// and they are declared out of order. The names keep the leading zero, as in
/// CoregameTileClosedJungle03.
/// </summary>
public const string CoregameTileClosedJungle03 = "coregame.tile.closed.jungle03";
public const string CoregameTileClosedJungle02 = "coregame.tile.closed.jungle02";
public const string CoregameTileClosedJungle01 = "coregame.tile.closed.jungle01";
public const string CoregameTileClosedJungle07 = "coregame.tile.closed.jungle07";
public const string CoregameTileClosedJungle06 = "coregame.tile.closed.jungle06";
public const string CoregameTileClosedJungle05 = "coregame.tile.closed.jungle05";
public const string CoregameTileClosedJungle04 = "coregame.tile.closed.jungle04";
public const string CoregameTileClosedJungle08 = "coregame.tile.closed.jungle08";
/// <summary>
/// Closed sea tiles also run from 01 to 08 with the same padding, starting at sea08 in declaration
/// order.
/// </summary>
public const string CoregameTileClosedSea08 = "coregame.tile.closed.sea08";
public const string CoregameTileClosedSea01 = "coregame.tile.closed.sea01";
public const string CoregameTileClosedSea02 = "coregame.tile.closed.sea02";
public const string CoregameTileClosedSea03 = "coregame.tile.closed.sea03";
public const string CoregameTileClosedSea04 = "coregame.tile.closed.sea04";
public const string CoregameTileClosedSea05 = "coregame.tile.closed.sea05";
public const string CoregameTileClosedSea06 = "coregame.tile.closed.sea06";
public const string CoregameTileClosedSea07 = "coregame.tile.closed.sea07";
/// <summary>
/// Open tiles exist only for 01 to 04, for jungle and for sea, which is half the closed range. So a
/// closed tile numbered 05 to 08 has no open key with the same number.
/// </summary>
public const string CoregameTileOpenJungle03 = "coregame.tile.open.jungle03";
public const string CoregameTileOpenJungle02 = "coregame.tile.open.jungle02";
public const string CoregameTileOpenJungle01 = "coregame.tile.open.jungle01";
public const string CoregameTileOpenJungle04 = "coregame.tile.open.jungle04";
public const string CoregameTileOpenSea01 = "coregame.tile.open.sea01";
public const string CoregameTileOpenSea02 = "coregame.tile.open.sea02";
public const string CoregameTileOpenSea03 = "coregame.tile.open.sea03";
public const string CoregameTileOpenSea04 = "coregame.tile.open.sea04";
/// <summary>
/// Border and target are the last keys, and neither has a size segment.
/// </summary>
public const string CoregameBorder = "coregame.border";
public const string CoregameTarget = "coregame.target";
    }
}
