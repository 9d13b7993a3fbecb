/*
 * Turns keys and fixed texts into display strings through one shared translation table. The table
 * is a static dictionary, empty until InitLocal or SetLanguage parses a JSON file into a new
 * dictionary and swaps it in. Each L reads whichever table is current when its Translation is
 * asked for. Instances come from Fixed, OfKey, the numeric casts or the private K. The nested
 * classes call K on every access, and arguments given to K stay with the instance and are applied
 * at read time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using system.storage;
using UnityEngine;
using utils.SimpleJSON;

namespace system.localization
{
    /// <summary>
    /// A text to show: either a key of the string table or a fixed text that is never translated.
    /// The translation is looked up each time it is read, so a new table shows at once; a key the
    /// table lacks shows as the key itself. Parameterised entries are formatted with
    /// string.Format and the invariant culture, e.g. "{0}/{1} MB".
    /// The nested classes name the keys: each member is the lowercase dotted path, a trailing 0
    /// dropped (L.Wnd.Title.Clan0 is "wnd.title.clan").
    /// </summary>
    public class L
    {
        /// <summary>
        /// The fallback when the chosen language has no table, for both the built-in and the
        /// downloaded sets.
        /// </summary>
        private const string DefaultLanguage = "en";

        /// <summary>
        /// Starts empty, so before the first load every key shows as itself. Use replaces the
        /// reference as a whole rather than editing the dictionary.
        /// </summary>
        private static Dictionary<string, string> _table = new Dictionary<string, string>();

        /// <summary>
        /// Set only through Fixed; a fixed L ignores both the table and _args.
        /// </summary>
        private readonly bool _fixed;
        /// <summary>
        /// Null for keyed texts; only Translation of a fixed L reads it.
        /// </summary>
        private readonly string _text;
        /// <summary>
        /// Null from Fixed and OfKey, and an empty array from K without arguments; Translation
        /// treats both as no formatting.
        /// </summary>
        private readonly object[] _args;

        /// <summary>
        /// Private, so instances come only from Fixed, OfKey, the casts and K.
        /// </summary>
        private L(string key, bool isFixed, string text, object[] args)
        {
            Key = key;
            _fixed = isFixed;
            _text = text;
            _args = args;
        }

        /// <summary>
        /// The table key; for a fixed text, the text itself.
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// Checks in this order: fixed text, missing or null entry, entry without args, formatted
        /// entry. E.g. loader.downloadassets with the entry "{0}/{1} MB" and args 1.5 and 20 gives
        /// "1.5/20 MB", with a dot whatever the device culture.
        /// </summary>
        public string Translation
        {
            get
            {
                if (_fixed)
                {
                    return _text;
                }
                string entry;
                if (!_table.TryGetValue(Key, out entry) || entry == null)
                {
                    return Key;
                }
                // Without args the entry is returned unformatted, so any braces in it show as
                // written.
                if (_args == null || _args.Length == 0)
                {
                    return entry;
                }
                // An entry whose placeholders point past the args throws FormatException here,
                // when the text is read and not when the L is made.
                return string.Format(CultureInfo.InvariantCulture, entry, _args);
            }
        }

        /// <summary>
        /// Lets an L be used wherever a string is concatenated or formatted, giving its current
        /// translation.
        /// </summary>
        public override string ToString()
        {
            return Translation;
        }

        /// <summary>
        /// A literal that is never translated.
        /// </summary>
        public static L Fixed(string text)
        {
            // A null text becomes an empty string for both Key and the text, so a fixed L never
            // translates to null.
            return new L(text ?? "", true, text ?? "", null);
        }

        /// <summary>
        /// A key that comes from data (the library, tutorials).
        /// </summary>
        public static L OfKey(string key)
        {
            // A null key becomes an empty key, which is looked up like any other and shows as
            // empty if the table lacks it.
            return new L(key ?? "", false, null, null);
        }

        /// <summary>
        /// A text that has no key yet; it shows as given, like Fixed.
        /// </summary>
        public static L OfTextUntranslated(string text)
        {
            return Fixed(text);
        }

        public static explicit operator L(int v)
        {
            // Numbers are written with the invariant culture and never translated; e.g. (L)-1500
            // gives "-1500" with no group separator.
            return Fixed(v.ToString(CultureInfo.InvariantCulture));
        }

        public static explicit operator L(long v)
        {
            return Fixed(v.ToString(CultureInfo.InvariantCulture));
        }

        public static explicit operator L(double v)
        {
            // For a double, e.g. (L)0.25 gives "0.25" with a dot on every device.
            return Fixed(v.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Loads the built-in table (Resources/lang/&lt;code&gt;) of LocalStorage.Language, en when
        /// that language has none; it replaces the loaded table, so a rerun gives the same state.
        /// </summary>
        public static void InitLocal()
        {
            // LocalStorage.Language is read at call time, so the method must be called again after
            // the language changes.
            var language = LocalStorage.Language.Get();
            // Resources.Load answers null for a missing asset, which triggers the en fallback;
            // Resources/lang/en must exist, or asset.text throws.
            var asset = Resources.Load<TextAsset>("lang/" + language) ?? Resources.Load<TextAsset>("lang/" + DefaultLanguage);
            Use(asset.text);
        }

        /// <summary>
        /// Loads the downloaded full table (persistentDataPath/assets/lang/&lt;code&gt;.json) of
        /// LocalStorage.Language, en when that language has none; it replaces the loaded table.
        /// </summary>
        public static void SetLanguage()
        {
            // Only the chosen language's file is checked; the en file is read without a check and
            // must exist, or ReadAllText throws.
            var path = FullTablePath(LocalStorage.Language.Get());
            if (!File.Exists(path))
            {
                path = FullTablePath(DefaultLanguage);
            }
            Use(File.ReadAllText(path));
        }

        private static string FullTablePath(string language)
        {
            // E.g. language de gives persistentDataPath followed by /assets/lang/de.json.
            return Application.persistentDataPath + "/assets/lang/" + language + ".json";
        }

        /// <summary>
        /// Makes a flat JSON object of keys and texts the table.
        /// </summary>
        private static void Use(string json)
        {
            // The old table stays in use until the new one is fully built, and only then is the
            // reference swapped.
            var table = new Dictionary<string, string>();
            var root = JSON.Parse(json);
            // Only top-level keys are read, each stored as its node's Value.
            foreach (var key in root.Keys)
            {
                table[key] = root[key].Value;
            }
            _table = table;
        }

        /// <summary>
        /// Called without arguments, params gives an empty array, which Translation treats as no
        /// formatting.
        /// </summary>
        private static L K(string key, params object[] args)
        {
            return new L(key, false, null, args);
        }

        /// <summary>
        /// Each property builds a new L on every read, so two reads give different objects with the
        /// same Key.
        /// </summary>
        public static class Btn
        {
            public static L Change => K("btn.change");
            public static L Free => K("btn.free");
            public static L Getrubies => K("btn.getrubies");
            public static L Lawka => K("btn.lawka");
            public static L Map => K("btn.map");
            public static L Team => K("btn.team");
            public static L Ok => K("btn.ok");
            public static L Continue => K("btn.continue");
            public static L Share => K("btn.share");
            public static L Buy => K("btn.buy");
            public static L Upgrade => K("btn.upgrade");
            public static L Hire => K("btn.hire");
            public static L Start => K("btn.start");
            public static L Accelerate => K("btn.accelerate");
            public static L Save => K("btn.save");
            public static L Language => K("btn.language");
            public static L Facebook => K("btn.facebook");

            public static class Clan
            {
                public static L Cancel => K("btn.clan.cancel");
                public static L Create => K("btn.clan.create");
                public static L Done => K("btn.clan.done");
                public static L Search => K("btn.clan.search");
            }

            public static class Crew
            {
                public static L Add => K("btn.crew.add");
                public static L Remove => K("btn.crew.remove");
            }

            public static class Error
            {
                public static L Restart => K("btn.error.restart");
                public static L Update => K("btn.error.update");
            }

            public static class Getres
            {
                public static L Collection => K("btn.getres.collection");
                public static L Mission => K("btn.getres.mission");
            }

            public static class Quest
            {
                public static L Complete => K("btn.quest.complete");
                public static L Start => K("btn.quest.start");
            }

            public static class Stage
            {
                public static L Restore => K("btn.stage.restore");
            }
        }

        public static class Coregame
        {
            public static class Click
            {
                public static class To
                {
                    public static L Continue => K("coregame.click.to.continue");
                }
            }
        }

        public static class Error
        {
            public static class Msg
            {
                /// <summary>
                /// Keys keep the member's spelling in lowercase, underscores included.
                /// </summary>
                public static L Something_went_wrong => K("error.msg.something_went_wrong");

                public static class Update
                {
                    public static L Required => K("error.msg.update.required");
                }
            }
        }

        public static class Hero
        {
            public static class Tier
            {
                /// <summary>
                /// The tier number is part of the key, so each tier needs its own entry; e.g.
                /// Letter(3) reads hero.tier.letter.3.
                /// </summary>
                public static L Letter(int tier)
                {
                    return K("hero.tier.letter." + tier.ToString(CultureInfo.InvariantCulture));
                }

                public static L Name(int tier)
                {
                    return K("hero.tier.name." + tier.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        public static class Item
        {
            public static class Bonus
            {
                /// <summary>
                /// One entry per item type, with v passed as {0}; e.g. Value(7, 0.5) reads
                /// item.bonus.value.7 and formats 0.5 into it.
                /// </summary>
                public static L Value(int itemTypeId, double v)
                {
                    return K("item.bonus.value." + itemTypeId.ToString(CultureInfo.InvariantCulture), v);
                }
            }
        }

        public static class Loader
        {
            public static L Indexer => K("loader.indexer");
            public static L InitLib => K("loader.initlib");
            public static L SetLanguage => K("loader.setlanguage");
            public static L LoadAssets => K("loader.loadassets");

            /// <summary>
            /// The two sizes become {0} and {1} of the entry and are fixed in the instance, so new
            /// sizes need a new L.
            /// </summary>
            public static L DownloadAssets(double currentMb, double totalMb)
            {
                return K("loader.downloadassets", currentMb, totalMb);
            }
        }

        public static class Nav
        {
            public static L Clans => K("nav.clans");
            public static L Journal => K("nav.journal");
            public static L Map => K("nav.map");
            public static L Quests => K("nav.quests");
            public static L Team => K("nav.team");
            public static L Village => K("nav.village");
        }

        public static class Notify
        {
            public static class Billing
            {
                public static L Title => K("notify.billing.title");
                public static L Unsuccessful => K("notify.billing.unsuccessful");
            }
        }

        public static class Skill
        {
            public static class Param
            {
                /// <summary>
                /// The key joins the skill type and the parameter number; e.g. Name(12, 2) reads
                /// skill.param.name.12.2.
                /// </summary>
                public static L Name(int skillTypeId, int paramNo)
                {
                    return K("skill.param.name." + skillTypeId.ToString(CultureInfo.InvariantCulture) + "." +
                             paramNo.ToString(CultureInfo.InvariantCulture));
                }

                /// <summary>
                /// The same key shape under skill.param.value, with v passed as {0}.
                /// </summary>
                public static L Value(int skillTypeId, int paramNo, double v)
                {
                    return K("skill.param.value." + skillTypeId.ToString(CultureInfo.InvariantCulture) + "." +
                             paramNo.ToString(CultureInfo.InvariantCulture), v);
                }
            }
        }

        public static class Spinner
        {
            public static L Wait => K("spinner.wait");
        }

        public static class Tab
        {
            public static class Clan
            {
                /// <summary>
                /// The 0 is needed because C# forbids a member named like its enclosing class, here
                /// Clan.
                /// </summary>
                public static L Clan0 => K("tab.clan.clan");
                public static L Enter => K("tab.clan.enter");
            }

            public static class Team
            {
                public static L Player => K("tab.team.player");
                /// <summary>
                /// Team0 carries the 0 for the same reason, inside Team.
                /// </summary>
                public static L Team0 => K("tab.team.team");
                public static L Soon => K("tab.team.soon");
                public static L Lawka => K("tab.team.lawka");
            }
        }

        public static class Wnd
        {
            /// <summary>
            /// Named with a 0 because Wnd also holds a nested class Howtoget, and a type cannot
            /// have two members of one name; the same holds for Soon0 and for Requirements0 inside
            /// Clan.
            /// </summary>
            public static L Howtoget0 => K("wnd.howtoget");
            public static L Max => K("wnd.max");
            public static L Required => K("wnd.required");
            public static L Soon0 => K("wnd.soon");
            public static L Purchased => K("wnd.purchased");

            public static class Change
            {
                public static class Name
                {
                    public static L Pick => K("wnd.change.name.pick");
                    public static L Wrong => K("wnd.change.name.wrong");
                }
            }

            public static class Collection
            {
                public static L Bonus => K("wnd.collection.bonus");
            }

            public static class Food
            {
                public static L Amount => K("wnd.food.amount");
            }

            public static class No
            {
                public static L Rubies => K("wnd.no.rubies");
            }

            public static class Slot
            {
                public static L Refill => K("wnd.slot.refill");
            }

            public static class Ahoy
            {
                public static class Do
                {
                    public static L Buy => K("wnd.ahoy.do.buy");
                    public static L Upgrade => K("wnd.ahoy.do.upgrade");
                }

                public static class Now
                {
                    public static L Available => K("wnd.ahoy.now.available");
                }
            }

            public static class Clan
            {
                public static L Banner => K("wnd.clan.banner");
                public static L Explanation => K("wnd.clan.explanation");
                public static L Level => K("wnd.clan.level");
                public static L Motto => K("wnd.clan.motto");
                public static L Open => K("wnd.clan.open");
                public static L Recommended => K("wnd.clan.recommended");
                public static L Requirements0 => K("wnd.clan.requirements");

                public static class Editor
                {
                    public static L Icon => K("wnd.clan.editor.icon");
                    public static L Pattern => K("wnd.clan.editor.pattern");
                    public static L Shape => K("wnd.clan.editor.shape");
                }

                public static class Pick
                {
                    public static L Name => K("wnd.clan.pick.name");
                }

                public static class Rating
                {
                    public static L Level => K("wnd.clan.rating.level");
                    public static L Name => K("wnd.clan.rating.name");
                    public static L Place => K("wnd.clan.rating.place");
                }

                public static class Requirements
                {
                    public static L Short => K("wnd.clan.requirements.short");
                }

                public static class Wrong
                {
                    public static L Duplicate => K("wnd.clan.wrong.duplicate");
                    public static L Input => K("wnd.clan.wrong.input");
                    public static L Level => K("wnd.clan.wrong.level");
                    public static L Motto => K("wnd.clan.wrong.motto");
                    public static L Name => K("wnd.clan.wrong.name");
                }
            }

            public static class Howtoget
            {
                public static class Mission
                {
                    public static L Locked => K("wnd.howtoget.mission.locked");
                }
            }

            public static class Level
            {
                public static L Full => K("wnd.level.full");

                /// <summary>
                /// The level is the single {0} argument; e.g. Short(5) formats 5 into the
                /// wnd.level.short entry.
                /// </summary>
                public static L Short(int level)
                {
                    return K("wnd.level.short", level);
                }
            }

            public static class Mission
            {
                public static L Rewards => K("wnd.mission.rewards");
                public static L Tasks => K("wnd.mission.tasks");
            }

            public static class Soon
            {
                public static L Clans => K("wnd.soon.clans");
            }

            public static class Stage
            {
                public static L Restore => K("wnd.stage.restore");
            }

            public static class Title
            {
                public static L Clan0 => K("wnd.title.clan");
                /// <summary>
                /// Paired with L.Error.Msg.Something_went_wrong as the error window text for every
                /// error state other than None and UpdateRequired.
                /// </summary>
                public static L Error => K("wnd.title.error");
                public static L Quests => K("wnd.title.quests");
                public static L Team => K("wnd.title.team");
                public static L Collection => K("wnd.title.collection");
                public static L Mission => K("wnd.title.mission");
                public static L Config => K("wnd.title.config");
                public static L Language => K("wnd.title.language");
                public static L Purchased => K("wnd.title.purchased");
                public static L Rubies => K("wnd.title.rubies");
                public static L Journal => K("wnd.title.journal");

                public static class Buy
                {
                    public static L Food => K("wnd.title.buy.food");
                    public static L Skill => K("wnd.title.buy.skill");
                }

                public static class Change
                {
                    public static L Name => K("wnd.title.change.name");
                }

                public static class No
                {
                    public static L Rubies => K("wnd.title.no.rubies");
                }

                public static class Ahoy
                {
                    public static L Defeat => K("wnd.title.ahoy.defeat");
                    public static L Masteryup => K("wnd.title.ahoy.masteryup");
                    public static L Victory => K("wnd.title.ahoy.victory");
                    public static L Skillup => K("wnd.title.ahoy.skillup");

                    /// <summary>
                    /// One title per collection type; e.g. Levelup(4) reads
                    /// wnd.title.ahoy.levelup.4.
                    /// </summary>
                    public static L Levelup(int collectionTypeId)
                    {
                        return K("wnd.title.ahoy.levelup." + collectionTypeId.ToString(CultureInfo.InvariantCulture));
                    }

                    public static class Hero
                    {
                        public static L Levelup => K("wnd.title.ahoy.hero.levelup");
                    }

                    public static class Player
                    {
                        public static L Levelup => K("wnd.title.ahoy.player.levelup");
                    }

                    public static class Quest
                    {
                        public static L Completed => K("wnd.title.ahoy.quest.completed");
                    }

                    public static class New
                    {
                        public static L Pirate => K("wnd.title.ahoy.new.pirate");
                    }
                }

                public static class Soon
                {
                    public static L Clans => K("wnd.title.soon.clans");
                }

                public static class Stage
                {
                    public static L Map => K("wnd.title.stage.map");
                }

                public static class Update
                {
                    /// <summary>
                    /// Paired with L.Error.Msg.Update.Required as the error window text when
                    /// start-up stops for UpdateRequired.
                    /// </summary>
                    public static L Required => K("wnd.title.update.required");
                }
            }
        }
    }
}
