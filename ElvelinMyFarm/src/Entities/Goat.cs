/*
 * A walking goat built from body and head sprites plus a talk bubble. It starts at 62% of the
 * screen width and half the grass height, and has its own talk sound. Its reported size is the
 * body's size alone.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    using Elvelin.MyFarm.Sounds;

    public class Goat : WalkingAnimal
    {
        #region ctor

        public Goat()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Goat/goatBody.plist")
                        { AnchorPoint = CCPoint.AnchorMiddleBottom };

            // The head sits at a scaled offset of -170, 120 from the body, left and up.
            Head = new WalkingAnimalHead("Images/Goat/goatHead.plist")
                        {
                                AnchorPoint = CCPoint.AnchorMiddleBottom,
                                Position = PointFactory.GetScaled(-170f, 120f)
                        };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(-20f, 350f);
            // The bubble is added before the body and head, at a scaled offset of -20, 350.
            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            StartPoint = new CCPoint(Gs.MaxX * 0.62f, Gs.GrassMaxY * 0.5f);
            Position = StartPoint;
            TalkSound = new BaseSound("Sounds/goat.wav", 0.9f);
        }

        int? _soundMainId;

        #endregion

        #region overr props

        public override CCSize ScaledContentSize
        {
            get
            {
                // This returns the body's own scaled size and does not multiply it by the goat
                // node's scale.
                return Body.ScaledContentSize;
            }
        }

        #endregion
    }
}
