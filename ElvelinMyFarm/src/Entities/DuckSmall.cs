/*
 * Builds a small duck from a legs sprite sheet and a head sprite sheet on the walking-animal base.
 * It places the duck at a computed start point and gives it a talk sound.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class DuckSmall : WalkingAnimal
    {
        private int? _soundMainId;

        public DuckSmall()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Duck/duckSmallLegs.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = PointFactory.GetScaled(-5, -10)
            };

            Head = new WalkingAnimalHead("Images/Duck/duckSmallHead.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom
            };

            AddChild(Body);
            AddChild(Head);

            // X is 0.6 of Gs.MaxX minus twice the head-based scaled width. Y is half of
            // Gs.GrassMaxY plus the body height. Both Body and Head must be assigned before this
            // line.
            StartPoint = new CCPoint((Gs.MaxX * 0.6f - 2 * ScaledContentSize.Width), (Gs.GrassMaxY * 0.5f + Body.ScaledContentSize.Height));
            Position = StartPoint;

            TalkSound = new BaseSound("Sounds/dduck01.wav", 0.8f);
        }

        public override CCSize ScaledContentSize => new CCSize(Head.ScaledContentSize.Width * ScaleX, Head.ScaledContentSize.Height * ScaleY);
    }
}
