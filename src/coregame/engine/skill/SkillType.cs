namespace coregame.engine.skill
{
    /// <summary>
    /// The battle skills, as lib.json's skillData.skillType names them.
    /// </summary>
    public enum SkillType
    {
        Kidd,
        Heal,
        DetectMines,
        Napalm
    }
}
