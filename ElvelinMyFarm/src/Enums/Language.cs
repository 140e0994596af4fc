/*
 * Language choices, numbered from zero in the order listed.
 */
namespace Elvelin.MyFarm.Enums
{
    public enum Language
    {
        Polish,
        English,
        Russian,
        German,
        Spanish,
        Hindi,
        Arabic,
        Brazilian,
        Italian,
        Portuguese,
    }
}
