/*
 * Builds points whose two coordinates are each multiplied by GlobalSettings.Scale.
 */
namespace Elvelin.MyFarm
{
    using CocosSharp;

    public static class PointFactory
    {
        public static CCPoint GetScaled(float x, float y)
        {
            return new CCPoint(x * GlobalSettings.Scale, y * GlobalSettings.Scale);
        }
    }
}
