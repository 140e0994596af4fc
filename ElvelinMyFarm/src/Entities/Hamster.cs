/*
 * Sets up a slow hamster that walks with a move speed of 70, a fifth of the 350 the walking
 * animals use. It is allowed at day and night and starts just off the left edge.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Hamster : BaseDynamicLandObject,IDynamicLandObject
    {
        public Hamster() : base(@"Images/Hamster/hamster.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddleBottom;
            // With a middle-bottom anchor, X = -width puts the whole sprite left of the screen; Y
            // is a third of Gs.GrassMaxY.
            StartPoint = new CCPoint(0 - ScaledContentSize.Width, Gs.GrassMaxY / 3);
            Position = StartPoint;
            MoveAction = new MoveAction(this, 70);
            DayTimeAllowed = DayTime.DayAndNight;
            LayerOrder = LayerOrder.OnGrass2;
            IsMoving = true;
            Sound = new BaseSound(@"Sounds/hamster.wav", 0.3f);
            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

    }
}
