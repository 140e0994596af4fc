/*
 * Identifies the game and menu layers, with explicit values 1 and 2.
 */
namespace Elvelin.MyFarm.Enums
{
    public enum Layer
    {
        GameLayer = 1,
        MenuLayer = 2
    }
}
