/*
 * Builds a fox from body and head sprite sheets with a talk bubble, and places it at 0.6 of
 * Gs.MaxX and half of Gs.GrassMaxY. Children are added as bubble, body, head, so the head draws
 * over the body. ScaledContentSize reports the body's size rather than the whole node's.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class FoxBox : WalkingAnimal
    {
        int? _soundMainId;
        MoveAction _moveAction;
        public FoxBox()
        {
            this.AnchorPoint = CCPoint.AnchorLowerLeft;
            Body = new WalkingAnimalBody("Images/Fox/foxBody.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };
            Head = new WalkingAnimalHead("Images/Fox/foxHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(40, 280);

            AddChild(TalkBubble);
            AddChild(Body);
            AddChild(Head);

            // A one-day box with no minimum date is built and lifted. Box is then cleared without
            // the box being added as a child, so the fox walks without one.
            Box = new BoxEntity("Images/Fox/foxBox.png", new BoxRemoval("fox"), 1)
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };
            Box.Position = Box.Position.Offset(0, 40 * GlobalSettings.Scale);
            Box = null;
            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            this.Position = StartPoint;
            TalkSound = new BaseSound("Sounds/fox01.wav", 1.5f);
        }

        public override CCSize ScaledContentSize
        {
            get
            {
                return Body.ScaledContentSize;
            }
        }
    }
}
