/*
 * Generates search results with random clan data drawn from `UnityEngine.Random`. `Make` returns a
 * new list of 30 independent entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ui.layout.windows.clans
{
    public class Model
    {
        /// <summary>
        /// One clan row; every field except `Score` is randomized in the constructor.
        /// </summary>
        public class SearchResult
        {
            /// <summary>
            /// Five entries, matched by `Rnd(5)` picking index 0..4.
            /// </summary>
            static string[] names = {
                "Pirates of the Caribbean",
                "Sea wolfs",
                "Manowar",
                "Псы_Войны",
                "Ирина_Украина_минимум_15_лвл_донат",
            };

            /// <summary>
            /// Packed as `Crest` decodes it.
            /// </summary>
            public long Crest;

            public int Level;

            public string Name;

            public int Members;

            public int MaxMembers;

            public int Score;

            public bool Open;

            public SearchResult()
            {
                // Each of the five bytes is `Rnd(4)`, 0..3, so shapes range over "a".."d", backs
                // over "1".."4", icons over "f1".."f4" and colors over the first four table
                // entries.
                Crest = Rnd(4) + ((long)Rnd(4) << 8) + ((long)Rnd(4) << 16) + ((long)Rnd(4) << 24) + ((long)Rnd(4) << 32);
                Level = Rnd(99);
                Name = names[Rnd(5)];
                Members = Rnd(50);
                // `MaxMembers` is between `Members` and `Members` + 39.
                MaxMembers = Members + Rnd(40);
                Score = 1234;
                // `Rnd(2)` is 0 or 1, so `Open` is true when it is 1.
                Open = Rnd(2) > 0;
            }

            /// <summary>
            /// Scales Random.value by range and truncates toward zero; Random.value can be 1, which
            /// gives range - 1.
            /// </summary>
            static int Rnd(int range)
            {
                return System.Math.Min((int)(Random.value * range), range - 1);
            }
        }

        public static List<SearchResult> Make()
        {
            var results = new List<SearchResult>();
            for (int i = 0; i < 30; i++)
            {
                results.Add(new SearchResult());
            }
            return results;
        }
    }
}
