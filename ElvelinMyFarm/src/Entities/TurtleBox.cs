/*
 * Builds a turtle walking animal that carries a box. The box sprite is added as a child and lifted
 * above the anchor, alongside the body, head and talk bubble. The turtle starts lower than the
 * other animals, at 40% of Gs.GrassMaxY, and walks with a very slow body frame speed.
 */
using System;
using CocosSharp;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
    public class TurtleBox : WalkingAnimal
    {
        #region Private Fields

        private int? _soundMainId;

        private MoveAction _moveAction;

        #endregion

        public TurtleBox()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody(@"Images/Turtle/turtleBody.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };

            Head = new WalkingAnimalHead(@"Images/Turtle/turtleHead.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };

            TalkBubble = new TalkBubble() { Position = PointFactory.GetScaled(-40, 260) };
            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            Box = new BoxEntity(@"Images/Turtle/turtleBox.png", new BoxRemoval("Turtle"), 20, new DateTime(2017, 1, 22)) { AnchorPoint = CCPoint.AnchorMiddleBottom };
            // Lifting by 40 times GlobalSettings.Scale keeps the offset proportional to the scale
            // setting.
            Box.Position = Box.Position.Offset(0, 40 * GlobalSettings.Scale);


            AddChild(Box);

            _moveAction = new MoveAction(this, 350);
            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.4f);
            Position = StartPoint;

            TalkSound = new BaseSound(@"Sounds/turtle01.wav", 1.2f);

            // Sets an absolute speed of 0.05, whereas the stork halves its default.
            Body.WalkAction.Speed = 0.05f; // slower turtle

            Head.BlendFunc = CCBlendFunc.NonPremultiplied;
            Body.BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        /// <summary>
        /// The size comes from Body, so the box, head and bubble children are not counted.
        /// </summary>
        public override CCSize ScaledContentSize
        {
            get { return Body.ScaledContentSize; }
        }

    }
}
