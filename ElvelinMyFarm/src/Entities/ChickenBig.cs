/*
 * Defines the big chicken as a walking animal made of a legs sheet, a head sheet and a talk
 * bubble. It starts centered horizontally, raised by its body height above half the grass height,
 * and uses its own talk sound.
 */
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class ChickenBig : WalkingAnimal
    {
        private int? _soundMainId;

        public ChickenBig()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Chicken/chickenBigLegs.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = PointFactory.GetScaled(0, -15)
            };

            Head = new WalkingAnimalHead("Images/Chicken/chickenBigHead.plist")
            { AnchorPoint = CCPoint.AnchorMiddleBottom };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(-20, 310);
            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            // Body.ScaledContentSize is read here, after the body is built, to lift the chicken so
            // its legs stand on the grass line.
            StartPoint = new CCPoint(Gs.MaxX / 2, Gs.GrassMaxY * 0.5f + Body.ScaledContentSize.Height);
            Position = StartPoint;

            TalkSound = new BaseSound("Sounds/chicken01.wav", 0.8f);
        }

        /// <summary>
        /// The size comes from the head alone, times this node's own scale, so the legs are not
        /// counted when groups space or hide the chicken.
        /// </summary>
        public override CCSize ScaledContentSize { get { return new CCSize(Head.ScaledContentSize.Width * ScaleX, Head.ScaledContentSize.Height * ScaleY); } }
    }
}
