/*
 * Sends an entity horizontally to one end of a range, keeping its Y, and records the chosen end in
 * Direction.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Animations
{
    public class MoveLeftRightAction : MoveAction
    {
        public Direction Direction { get; set; }

        public MoveLeftRightAction(BaseEntity parent, float speed = 250) : base(parent, speed)
        {
        }



        public Task<CCActionState> RunLeftRight(float minX, float maxX, Direction? direction = null)
        {

            var moveLocation = Parent.Position;

            if (direction == null)
            {
                // With no direction given it heads for the farther end: minX 0, maxX 100 and X 70
                // give 0.7, so Left, to X 0.
                direction = ((moveLocation.X - minX) / (maxX - minX)) >= 0.5 ? Direction.Left : Direction.Right;
            }

            if (direction == Direction.Left)
            {
                moveLocation.X = minX;
            }
            else
            {
                moveLocation.X = maxX;
            }
            this.Direction = direction.Value;
            return this.Run(moveLocation);
        }

    }
}
