/*
 * Drawing order values, all negative; lower values draw further back, so RainbowAndStars sits
 * behind all the others.
 */
namespace Elvelin.MyFarm.Enums
{
    public enum LayerOrder
    {
        Buttons = -1,

        OnGrass0 = -3,
        OnGrass1 = -4,
        OnGrass2 = -5,
        OnGrass3 = -6,
        OnGrass4 = -7,

        Grass = -9,
        Clouds = -10,
        SunMoon = -11,
        RainbowAndStars = -12
    }
}
