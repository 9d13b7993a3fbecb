using utils.SimpleJSON;

namespace library.settings.allianceInputValidate
{
    /// <summary>
    /// Limits for a clan's name (title) and motto (description). AllowedCharacters lists every
    /// character either may hold.
    /// </summary>
    public class AllianceInputValidate
    {
        public readonly string AllowedCharacters;
        public readonly int TitleMinLength;
        public readonly int TitleMaxLength;
        public readonly int DescriptionMinLength;
        public readonly int DescriptionMaxLength;

        public AllianceInputValidate(JSONNode node)
        {
            AllowedCharacters = node["allowedCharacters"].Value;
            TitleMinLength = node["titleMinLength"].AsInt;
            TitleMaxLength = node["titleMaxLength"].AsInt;
            DescriptionMinLength = node["descriptionMinLength"].AsInt;
            DescriptionMaxLength = node["descriptionMaxLength"].AsInt;
        }
    }
}
