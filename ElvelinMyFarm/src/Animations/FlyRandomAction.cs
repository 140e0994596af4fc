/*
 * Drives a wandering flight: each Run asks GameHelpers.GetRandomPosition for a point, given the
 * parent's visible worldspace bounds, the current Left or Right Direction and the maxX and maxY
 * values, then hands it to the wrapped IFlyAction and returns its task. A run counter flips the
 * direction after a set number of runs.
 */
using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;

namespace Elvelin.MyFarm.Animations
{
    public class FlyRandomAction
    {
        public Direction Direction { get; private set; }
        private int _inOneDirectionCntSetpoint;
        private int _inOneDirectionCnt;
        private float _maxX;
        private float _maxY;
        private IFlyAction _flyAction;

        public FlyRandomAction(IFlyAction flyAction, int inOneDirectionCntSetpoint = 15, float maxX = 0.14f, float maxY = 0.2f)
        {
            _inOneDirectionCntSetpoint = inOneDirectionCntSetpoint;
            _maxX = maxX;
            _maxY = maxY;
            _flyAction = flyAction;
        }


        /// <summary>
        /// Passing Left, the default, toggles between Left and Right rather than setting Left;
        /// Right sets Right; anything else throws. On success the run counter restarts.
        /// </summary>
        public void ChangeDirection(Direction direction = Direction.Left)
        {
            if (direction == Direction.Left)
            {
                direction = (Direction == Direction.Left) ? Direction.Right : Direction.Left;
            }
            if (direction != Direction.Left && direction != Direction.Right)
                throw new Exception("User can set only Left/Right direction");

            _inOneDirectionCnt = 0;
            Direction = direction;
        }

        public Task<CCActionState> Run()
        {
            var boundVisibleWorldspace = _flyAction.Parent.VisibleBoundsWorldspace;

            // Direction starts as Left, the enum's first value; with setpoint 15, runs 1 to 15 go
            // Left, run 16 flips to Right and resets the count, and after that each side lasts 16
            // runs.
            _inOneDirectionCnt++;
            if (_inOneDirectionCnt > _inOneDirectionCntSetpoint)
            {
                ChangeDirection();
            }


            var randomPosition = GameHelpers.GetRandomPosition(_flyAction.Parent, boundVisibleWorldspace, Direction, _maxX, _maxY);
            return _flyAction.Run(randomPosition);
        }
    }
}
