/*
 * A walking duck made of a legs sprite and a head sprite, added as children and placed at a start
 * point on the grass, with its own talk sound. Its reported scaled size comes from the head alone.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    using Elvelin.MyFarm.Sounds;

    public class DuckGent : WalkingAnimal
    {
        #region ctor

        public DuckGent()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            // The legs are shifted by a scaled offset of -20, -15 against the node's lower-left
            // anchor.
            Body = new WalkingAnimalBody("Images/Duck/duckGentLegs.plist")
                        {
                                AnchorPoint = CCPoint.AnchorMiddleBottom,
                                Position = PointFactory.GetScaled(-20, -15)
                        };

            Head = new WalkingAnimalHead("Images/Duck/duckGentHead.plist")
                        {
                                AnchorPoint = CCPoint.AnchorMiddleBottom
                        };

            AddChild(Body);
            AddChild(Head);

            // ScaledContentSize reads Head, so Head must already be set here. X is 60% of MaxX
            // minus a quarter of the head width, and DuckLady adds that quarter instead, which
            // puts the two side by side. Y lifts the node by the legs' height above mid-grass.
            StartPoint = new CCPoint(Gs.MaxX * 0.6f - ScaledContentSize.Width / 4f,
                                     Gs.GrassMaxY * 0.5f + Body.ScaledContentSize.Height);

            Position = StartPoint;
            TalkSound = new BaseSound("Sounds/duck04.wav", 0.7f);
        }

        int? _soundMainId;

        #endregion

        #region overr props

        /// <summary>
        /// Only the head counts, multiplied by this node's own scale; for example, a head 100 wide
        /// at ScaleX 0.5 reports 50.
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
