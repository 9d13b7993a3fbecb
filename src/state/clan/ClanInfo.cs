using System.Collections.Generic;

namespace state.clan
{
    /// <summary>
    /// The player's clan. Crest is the banner as Crest.cs packs it, one byte each from low to high:
    /// icon colour, icon, shape colour, back variant, shape type.
    /// </summary>
    public class ClanInfo
    {
        public long Crest { get; set; }
        public int Id { get; set; }
        public int MembersCount { get; set; }
        public string Name { get; set; }
        public string Motto { get; set; }
        public bool Open { get; set; }
        public List<ClanMember> Members { get; set; }
    }
}
