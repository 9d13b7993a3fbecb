using state.clan;

namespace state
{
    /// <summary>
    /// The player's standing outside the library's items: the clan, ClanId -1 when none.
    /// </summary>
    public class UserProfile
    {
        public int ClanId { get; set; } = -1;
        public ClanInfo ClanInfo { get; set; }
    }
}
