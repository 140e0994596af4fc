/*
 * A walking duck like DuckGent, built from legs and head sprites, but with a talk bubble child
 * placed above it and a start point shifted right instead of left. Its size also comes from the
 * head scaled by the node.
 */
using Elvelin.MyFarm.Entities;
using CocosSharp;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
    public class DuckLady : WalkingAnimal
    {
        #region ctor

        public DuckLady()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Duck/duckLadyLegs.plist")
                        {
                                AnchorPoint = CCPoint.AnchorMiddleBottom,
                                Position = PointFactory.GetScaled(-20, -15)
                        };

            Head = new WalkingAnimalHead("Images/Duck/duckLadyHeads.plist")
                        {
                                AnchorPoint = CCPoint.AnchorMiddleBottom
                        };

            // The bubble is a child, so it moves with the duck at a fixed scaled offset of -20,
            // 310.
            TalkBubble = new TalkBubble();
            TalkBubble.Position = PointFactory.GetScaled(-20, 310);

            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            // Head is assigned before this, because ScaledContentSize reads it. The + quarter
            // width mirrors DuckGent's - quarter, so she stands to his right on the same baseline.
            StartPoint = new CCPoint(Gs.MaxX * 0.6f + ScaledContentSize.Width / 4f,
                                     Gs.GrassMaxY * 0.5f + Body.ScaledContentSize.Height);

            Position = StartPoint;
            TalkSound = new BaseSound("Sounds/duck01.wav", 0.7f);
        }

        int? _soundMainId;

        #endregion

        #region overr props

        /// <summary>
        /// This matches DuckGent: the head size times this node's ScaleX and ScaleY, with the legs
        /// left out.
        /// </summary>
        public override CCSize ScaledContentSize
        {
            get
            {
                return new CCSize(Head.ScaledContentSize.Width * this.ScaleX,
                                  Head.ScaledContentSize.Height * this.ScaleY);
            }
        }

        #endregion
    }
}
