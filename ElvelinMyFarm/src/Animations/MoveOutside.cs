/*
 * Moves an entity horizontally, keeping its Y, either until it meets the left or right edge or
 * until it is fully past it. Right-side targets are taken from Parent.Gs.MaxX; directions other
 * than Left and Right leave X unchanged, and the move still runs.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Animations
{
    public class MoveOutside : MoveAction
    {
        public Direction Direction { get; set; }

        public MoveOutside(BaseEntity parent, float speed = 250) : base(parent, speed)
        {
        }


        public Task<CCActionState> RunToTheBound(Direction direction)
        {

            var moveLocation = Parent.Position;

            if (direction == Direction.Left)
            {
                moveLocation.X = 0;

                // With a horizontally centred anchor the position is the sprite's middle, so half
                // the scaled width is added to keep its left side on 0; other anchors stay at 0.
                if (Parent.AnchorPoint == CCPoint.AnchorMiddle || Parent.AnchorPoint == CCPoint.AnchorMiddleTop ||
                    Parent.AnchorPoint == CCPoint.AnchorMiddleBottom)
                {
                    moveLocation.X += Parent.ScaledContentSize.Width/2;
                }
            }
            if (direction == Direction.Right)
            {
                moveLocation.X = Parent.Gs.MaxX;
                if (Parent.AnchorPoint == CCPoint.AnchorMiddle || Parent.AnchorPoint == CCPoint.AnchorMiddleTop ||
                    Parent.AnchorPoint == CCPoint.AnchorMiddleBottom)
                {
                    moveLocation.X -= Parent.ScaledContentSize.Width/2;
                }
            }

            return this.Run(moveLocation);
        }

        public Task<CCActionState> RunOutside(Direction direction)
        {
            var moveLocation = Parent.Position;

            if (direction == Direction.Left)
            {
                // A full scaled width beyond the edge puts the whole sprite past it, whatever its
                // horizontal anchor.
                moveLocation.X = -Parent.ScaledContentSize.Width;
            }
            if (direction == Direction.Right)
            {
                moveLocation.X = Parent.Gs.MaxX + Parent.ScaledContentSize.Width;
            }

            return this.Run(moveLocation);
        }

    }
}
