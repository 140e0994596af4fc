/*
 * Builds a cat from body and head sprite sheets plus a talk bubble, and places it at 0.6 of
 * Gs.MaxX and half of Gs.GrassMaxY. The bubble is added first and the head last, so the head draws
 * over the body and both draw over the bubble. Head and body use non-premultiplied blending.
 * ScaledContentSize reports only the body's size, which is what callers measuring the cat get.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using Elvelin.MyFarm.Factories;

namespace Elvelin.MyFarm.Entities
{
    public class Cat : WalkingAnimal
    {
        int? _soundMainId;
        MoveAction _moveAction;
        public Cat()
        {
            this.AnchorPoint = CCPoint.AnchorLowerLeft;
            Body = new WalkingAnimalBody("Images/Cat/catBody.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };
            Head = new WalkingAnimalHead("Images/Cat/catHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(-20,310);

            AddChild(TalkBubble);
            AddChild(Body);
            AddChild(Head);

            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            this.Position = StartPoint;
            TalkSound = new BaseSound("Sounds/cat01.wav", 0.6f);

            Head.BlendFunc = CCBlendFunc.NonPremultiplied;
            Body.BlendFunc = CCBlendFunc.NonPremultiplied;
            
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
