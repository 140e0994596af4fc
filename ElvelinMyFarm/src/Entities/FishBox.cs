/*
 * Builds a fish from body and head sprite sheets standing in a faint water sprite, with a talk
 * bubble, and places it at 0.6 of Gs.MaxX and half of Gs.GrassMaxY. Children are added as water,
 * head, body, bubble, so the body draws over the head and the bubble draws over everything.
 * ScaledContentSize reports only the body's size.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using Elvelin.MyFarm.Factories;

namespace Elvelin.MyFarm.Entities
{
    public class FishBox : WalkingAnimal
    {
        int? _soundMainId;
        MoveAction _moveAction;
        public FishBox()
        {
            this.AnchorPoint = CCPoint.AnchorLowerLeft;
            Body = new WalkingAnimalBody("Images/Fish/fishBody.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };
            Head = new WalkingAnimalHead("Images/Fish/fishHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };

            // The water is added first and has an opacity of 100 out of 255, so the fish parts
            // draw on top of a see-through patch.
            var water = new BaseEntity("Images/Fish/fishWater.png")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Opacity = 100
            };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(0, 330);

            AddChild(water);
            AddChild(Head);
            AddChild(Body);
            AddChild(TalkBubble);

            // The box is built and lifted, but it is not added as a child and Box is cleared right
            // after, so the fish carries none. Its constructor still subscribes it to removal
            // events.
            Box = new BoxEntity("Images/Fish/fishBox.png", new BoxRemoval("fish"), 1, new DateTime(2017, 10, 24))
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };
            Box.Position = Box.Position.Offset(0, 40 * GlobalSettings.Scale);
            Box = null;

            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            this.Position = StartPoint;
            TalkSound = new BaseSound("Sounds/fish01.wav", 0.6f);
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
