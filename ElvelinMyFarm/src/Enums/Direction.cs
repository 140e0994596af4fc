/*
 * Directions read by the movement, fly and disappear actions.
 */
namespace Elvelin.MyFarm.Enums
{
    public enum Direction
    {
        Left,
        Right,
        Top,
        Bottom,
        Horizontal,
        Vertical
    }
}
