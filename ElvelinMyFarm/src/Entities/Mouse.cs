/*
 * A mouse drawn from a single image that starts off the left edge at a third of the grass height.
 * It moves with a MoveAction at 70, is allowed day and night, and has its own sound.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Mouse : BaseDynamicLandObject, IDynamicLandObject, IDynamicObject
    {
        #region ctor

        public Mouse()
            : base("Images/Mouse/mouse.png")
        {
            AnchorPoint = CCPoint.AnchorMiddleBottom;
            // With a middle-bottom anchor and X at minus one width, the whole sprite starts left
            // of the screen.
            StartPoint = new CCPoint(-ScaledContentSize.Width, Gs.GrassMaxY/3f);
            Position = StartPoint;
            MoveAction = new MoveAction(this, 70f);
            DayTimeAllowed = DayTime.DayAndNight;
            LayerOrder = LayerOrder.OnGrass2;
            IsMoving = true;
            Sound = new BaseSound("Sounds/mouse01.wav", 1.6f);
            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        #endregion
    }
}
