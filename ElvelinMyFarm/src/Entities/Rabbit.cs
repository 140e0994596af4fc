/*
 * Builds a rabbit from body and head sprite sheets and places it at 0.6 of Gs.MaxX and half of
 * Gs.GrassMaxY. A hat and a second talk sound are optional. The rabbit gets no talk bubble of its
 * own, so a group can attach one. ScaledContentSize reports only the body's size.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Rabbit : WalkingAnimal
    {
        int? _soundMainId;
        MoveAction _moveAction;
        public Rabbit(bool hasHat = false, bool otherSound = false)
        {
            this.AnchorPoint = CCPoint.AnchorLowerLeft;
            Body = new WalkingAnimalBody("Images/Rabbit/rabbitBody.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };
            Head = new WalkingAnimalHead("Images/Rabbit/rabbitHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };

            AddChild(Body);
            AddChild(Head);

            // The hat is added after the head, so it draws on top of it.
            if (hasHat)
            {
                var hat = new BaseEntity("Images/Rabbit/rabbitHat.png")
                {
                    AnchorPoint = CCPoint.AnchorMiddleBottom,
                };
                AddChild(hat);
            }

            _moveAction = new MoveAction(this, 350);

            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            this.Position = StartPoint;
            TalkSound = new BaseSound("Sounds/rabbit01.wav", 0.6f);

            // Replaces the default sound set just above.
            if (otherSound)
            {
                TalkSound = new BaseSound("Sounds/rabbit02.wav", 0.6f);
            }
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
