/*
 * Builds a walking pig from body and head sprite sheets plus a talk bubble, starting at the same
 * grass spot as the cow. It registers nothing in AddOns, and FlipX skips the bubble, so flipping
 * moves only the head's position.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
    public class Pig : WalkingAnimal
    {
        private int? _soundMainId;
        private MoveAction _moveAction;

        public Pig()
        {
            AnchorPoint = CocosSharp.CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Pig/pigBody.plist"){ AnchorPoint=CocosSharp.CCPoint.AnchorMiddleBottom};
            Head = new WalkingAnimalHead("Images/Pig/pigHead.plist"){AnchorPoint=CocosSharp.CCPoint.AnchorMiddleBottom, Position= PointFactory.GetScaled(-170,130)};
            TalkBubble = new TalkBubble { Position = PointFactory.GetScaled(-40, 350) };

            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            // placement
            _moveAction = new MoveAction(this, 350);
            StartPoint = new CocosSharp.CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);

            Position = StartPoint;

            TalkSound = new BaseSound("Sounds/pig01.wav", 0.6f);

        }

        /// <summary>
        /// Layout size is the body's scaled size, not the bounds of all the children.
        /// </summary>
        public override CocosSharp.CCSize ScaledContentSize => Body.ScaledContentSize;
    }
}
