/*
 * Builds a turkey from a legs sheet and a head sheet on the walking-animal base. It adds a talk
 * bubble and places the turkey at half of Gs.MaxX and half of Gs.GrassMaxY with its own talk
 * sound.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Turkey : WalkingAnimal
    {
        private int? _soundMainId;

        public Turkey()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Turkey/turkeyLegs.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };

            Head = new WalkingAnimalHead("Images/Turkey/turkeyHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };

            // The bubble is added before Body and Head, so they draw over it at the same default
            // z-order.
            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(-20, 350);
            AddChild(TalkBubble);
            AddChild(Body);
            AddChild(Head);
            StartPoint = new CCPoint(Gs.MaxX / 2, Gs.GrassMaxY * 0.5f);
            Position = StartPoint;
            TalkSound = new BaseSound("Sounds/turkey02.wav", 1.5f);
        }

        /// <summary>
        /// The size comes from the head sheet times the node's own scale, so it ignores the legs
        /// and the bubble.
        /// </summary>
        public override CCSize ScaledContentSize => new CCSize(Head.ScaledContentSize.Width*ScaleX, Head.ScaledContentSize.Height*ScaleY);
    }
}
