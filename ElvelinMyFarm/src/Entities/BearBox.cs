/*
 * Builds a bear from separate body and head sprite sheets with a talk bubble, and places it at 0.6
 * of Gs.MaxX and half of Gs.GrassMaxY. Children are added as bubble, body, head, so the head draws
 * over the body. ScaledContentSize reports the body's size rather than the whole node's.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using Elvelin.MyFarm.Factories;

namespace Elvelin.MyFarm.Entities
{
    public class BearBox : WalkingAnimal
    {
        int? _soundMainId;
        MoveAction _moveAction;
        public BearBox()
        {
            this.AnchorPoint = CCPoint.AnchorLowerLeft;
            Body = new WalkingAnimalBody("Images/Bear/bearBody.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };
            Head = new WalkingAnimalHead("Images/Bear/bearHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(-20, 400);

            AddChild(TalkBubble);
            AddChild(Body);
            AddChild(Head);
            // The box built here is not added as a child, and Box is cleared two lines later, so
            // the bear has no box. The BoxEntity constructor still subscribes this box to removal
            // events.
            Box = new BoxEntity("Images/Bear/bearBox.png", new BoxRemoval("bear"), 1, new DateTime(2017, 11, 25))
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };
            Box.Position = Box.Position.Offset(0, 40 * GlobalSettings.Scale);
            Box = null;

            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            this.Position = StartPoint;
            TalkSound = new BaseSound("Sounds/bear01.wav", 1.6f);
            ScaleCustom = 0.9f;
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
