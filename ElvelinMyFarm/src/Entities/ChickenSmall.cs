/*
 * Defines the small chicken as a walking animal made of a legs sheet and a head sheet, with no
 * talk bubble. It starts at 60 percent of screen width, raised by its body height above half the
 * grass height.
 */
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class ChickenSmall : WalkingAnimal
    {
        private int? _soundMainId;

        public ChickenSmall()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Chicken/chickenSmallLegs.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = PointFactory.GetScaled(0, -7)
            };

            Head = new WalkingAnimalHead("Images/Chicken/chickenSmallHead.plist")
            { AnchorPoint = CCPoint.AnchorMiddleBottom };

            AddChild(Body);
            AddChild(Head);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f + Body.ScaledContentSize.Height);
            Position = StartPoint;

            TalkSound = new BaseSound("Sounds/chickenSmall01.wav", 0.6f);
        }

        /// <summary>
        /// The size is the head size times this node's scale, so changing ScaleCustom changes the
        /// size that groups use for spacing.
        /// </summary>
        public override CCSize ScaledContentSize { get { return new CCSize(Head.ScaledContentSize.Width * ScaleX, Head.ScaledContentSize.Height * ScaleY); } }
    }
}
