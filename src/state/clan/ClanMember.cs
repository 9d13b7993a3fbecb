/*
 * One member of a ClanInfo's Members list: id, level and name.
 */
namespace state.clan
{
    public class ClanMember
    {
        public int Id { get; set; }
        public int Level { get; set; }
        public string Name { get; set; }
    }
}
