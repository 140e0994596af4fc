/*
 * Message carrying the newly chosen language to its subscribers.
 */
using Elvelin.MyFarm.Enums;

namespace Elvelin.MyFarm.Events
{
    public class LanguageChanged
    {
        public Enums.Language Language { get; set; }

        public LanguageChanged(Enums.Language language)
        {
            Language = language;
        }
    }
}
