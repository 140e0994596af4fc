/*
 * A walking sheep built from body and head sprites plus a talk bubble. It starts at 60% of the
 * screen width and half the grass height, and has its own talk sound. Its reported size is the
 * body's.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    using Elvelin.MyFarm.Helpers;
    using Elvelin.MyFarm.Sounds;

    public class Sheep : WalkingAnimal
    {
        #region ctor

        public Sheep()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Sheep/sheepBody.plist")
                       { AnchorPoint = CCPoint.AnchorMiddleBottom };

            // The head is offset by a scaled -170, 130 from the body, up and to the left.
            Head = new WalkingAnimalHead("Images/Sheep/sheepHead.plist")
                        {
                                AnchorPoint = CCPoint.AnchorMiddleBottom,
                                Position = PointFactory.GetScaled(-170f, 130f)
                        };

            TalkBubble = new TalkBubble();
            // The bubble is added first, at a scaled offset of -90, 350.
            TalkBubble.Position = PointFactory.GetScaled(-90f, 350f);
            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            Position = StartPoint;
            TalkSound = new BaseSound("Sounds/sheep01.wav", 1.4f);
        }

        BaseEntity _beal;

        int? _soundMainId;

        #endregion

        #region overr props

        public override CCSize ScaledContentSize
        {
            get
            {
                // This returns the body size without this node's scale; the ducks instead scale
                // their head size.
                return Body.ScaledContentSize;
            }
        }

        #endregion
    }
}
