/*
 * Defines a unicorn walking animal built from body and head sheets, a talk bubble and a box sprite
 * placed on top. The box is built with a removal feature keyed "unicorn" and extra fixed
 * arguments. The unicorn starts at 60 percent of screen width, at half the grass height, and uses
 * its own talk sound.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;

namespace Elvelin.MyFarm.Entities
{
    public class UnicornBox : WalkingAnimal
    {
        private int? _soundMainId;
        MoveAction _moveAction;

        public UnicornBox()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Unicorn/unicornBody.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };
            Head = new WalkingAnimalHead("Images/Unicorn/unicornHead.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };

            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(0, 380);
            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            // The box is added after body and head, so it draws over them.
            Box = new BoxEntity("Images/Unicorn/unicornBox.png", new BoxRemoval("unicorn"), 10, new DateTime(2017, 11, 25)) { AnchorPoint = CCPoint.AnchorMiddleBottom };
            // The 40-point lift is multiplied by the global scale, unlike the PointFactory
            // positions above.
            Box.Position = Box.Position.Offset(0, 40 * GlobalSettings.Scale);
            AddChild(Box);

            // This move action runs at speed 350 and is stored only in this class.
            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            Position = StartPoint;

            TalkSound = new BaseSound("Sounds/unicorn01.wav", 2);

            Body.BlendFunc = CCBlendFunc.NonPremultiplied;
            Head.BlendFunc = CCBlendFunc.NonPremultiplied;
            Box.BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        /// <summary>
        /// The size is taken from the body alone, so the head, the bubble and the box do not count
        /// toward spacing or hiding.
        /// </summary>
        public override CCSize ScaledContentSize { get { return Body.ScaledContentSize; } }
    }
}
