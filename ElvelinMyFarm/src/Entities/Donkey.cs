/*
 * Builds a donkey from body and head sprite sheets plus a talk bubble, and places it at 0.6 of
 * Gs.MaxX and half of Gs.GrassMaxY. The bubble is added before body and head, so the head draws on
 * top of the body and both draw over the bubble. Head and body use non-premultiplied blending.
 * ScaledContentSize reports only the body's size, which callers use when measuring the donkey.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using Elvelin.MyFarm.Factories;

namespace Elvelin.MyFarm.Entities
{
    public class Donkey : WalkingAnimal
    {
        int? _soundMainId;
        MoveAction _moveAction;
        public Donkey()
        {
            this.AnchorPoint = CCPoint.AnchorLowerLeft;
            Body = new WalkingAnimalBody("Images/Donkey/donkeyBody.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };
            Head = new WalkingAnimalHead("Images/Donkey/donkeyHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(0,350);

            AddChild(TalkBubble);
            AddChild(Body);
            AddChild(Head);

            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            this.Position = StartPoint;
            TalkSound = new BaseSound("Sounds/donkey01.wav", 0.7f);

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
