/*
 * Builds a penguin from body and head sprite sheets with a talk bubble, a speech sprite and a
 * countdown box, and places it at 0.6 of Gs.MaxX and half of Gs.GrassMaxY. Unlike the other boxed
 * animals here, this box is added as a child, so it draws over every part added before it, and
 * BoxEntity removes it once it is unlocked or expired. Talk and Walk wrap the base calls to show
 * and hide the speech sprite and the head.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Factories;

namespace Elvelin.MyFarm.Entities
{
    public class PinguinBox : WalkingAnimal
    {
        int? _soundMainId;
        MoveAction _moveAction;
        BaseEntity _bubble;
        public PinguinBox()
        {
            this.AnchorPoint = CCPoint.AnchorLowerLeft;
            Body = new WalkingAnimalBody("Images/Pinguin/pinguinBody.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };
            Body.WalkAction = new FramesAction(Body, null,0.15f);
            Head = new WalkingAnimalHead("Images/Pinguin/pinguinHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(110,350);

            AddChild(TalkBubble);
            AddChild(Body);
            AddChild(Head);

            // Starts hidden at the top of the body. Only Talk makes it visible.
            _bubble = new BaseEntity("Images/Pinguin/pinguinBubble.png")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = new CCPoint(20, Body.ContentSize.Height),
                Visible = false
            };

            AddChild(_bubble);
            // The box opens five days after the first run, but never earlier than the given
            // minimum date.
            Box = new BoxEntity("Images/Pinguin/pinguinBox.png", new BoxRemoval("pinguin"), 5, new DateTime(2017, 9, 14))
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };
            Box.Position = Box.Position.Offset(0, 40 * GlobalSettings.Scale);
            AddChild(Box);

            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            this.Position = StartPoint;
            TalkSound = new BaseSound("Sounds/pinguin01.wav", 1.0f);
        }

        public override async Task Talk()
        {
            // The speech sprite appears only while the penguin stands still. It is hidden again
            // when Talk ends, whether or not it was shown.
            if(!IsWalking)
                _bubble.Visible = true;
            await  base.Talk();
            _bubble.Visible = false ;
        }

        public override async Task Walk(CCPoint location)
        {
            // The head stays hidden for the whole walk and returns afterwards. The speech sprite
            // is hidden as the walk starts.
            Head.Visible = false;
            _bubble.Visible = false;
            await base.Walk(location);
            Head.Visible = true;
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
