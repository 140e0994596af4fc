/*
 * A walking horse built from body and head sprites, with a talk bubble placed relative to the
 * head. It starts at 60% of the screen width and half the grass height. Its reported size is the
 * body's.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    using Elvelin.MyFarm.Sounds;

    public class Horse : WalkingAnimal
    {
        #region ctor

        public Horse()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Horse/horseBody.plist")
                       { AnchorPoint = CCPoint.AnchorMiddleBottom };

            Head = new WalkingAnimalHead("Images/Horse/horseHead.plist")
                        {
                                AnchorPoint = CCPoint.AnchorMiddleBottom,
                                Position = PointFactory.GetScaled(-130f, 170f)
                        };

            TalkBubble = new TalkBubble();
            // Head must be assigned before this call because the bubble is positioned from it.
            TalkBubble.SetPositionToHead(Head, 20f, -30f);
            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            Position = StartPoint;

            TalkSound = new BaseSound("Sounds/horse02.wav", 2.0f);
        }

        BaseEntity _beal;

        int? _soundMainId;

        #endregion

        #region overr props

        public override CCSize ScaledContentSize
        {
            get
            {
                // This uses the body only, without the horse node's own scale.
                return Body.ScaledContentSize;
            }
        }

        #endregion
    }
}
