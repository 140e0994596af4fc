using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using CocosSharp;

namespace Elvelin.MyFarm.Animations
{
    /// <summary>
    /// Tilts an entity around a pivot that is pushed out to one side, chosen at random.
    /// </summary>
    public class FlyAsRocket
    {
        private float _angel { get; set; }
        private float _maxX { get; set; }
        private float _maxY { get; set; }

        public BaseEntity Parent { get; private set; }

        private CCRotateTo _rotateAction;

        private float _duration;

        // The side (1 or -1) the pivot was last moved to; 0 before the first run.
        private int _side;

        public void SetDuration(float value)
        {
            _duration = value;
            // If a rotation is already running, a new duration is applied to it.
            if(_rotateAction != null)
            {
                _rotateAction.Duration = _duration;
            }
        }

        public FlyAsRocket(BaseEntity parent, float duration = 10, float angel = 90, float maxX =20, float maxY = 0.5f)
        {
            SetDuration(duration);
            Parent = parent;
            _angel = angel;
            _maxX = maxX;
            _maxY = maxY;
        }

        public Task<CCActionState> Run()
        {
            // The pivot is set once for each rotation. It is cleared when the task completes, so
            // the next Run picks a new side.
            if(_rotateAction == null)
            {
                Random random = new Random();

                var randomValue = random.Next(0,100) % 2 == 0 ? 1 : -1;

                // The anchor is moved maxX widths outside the entity. The position is moved by the
                // same amount, less the side an earlier run moved it to, so the sprite stays where
                // it is on screen.
                Parent.AnchorPoint = new CCPoint(-1 * _maxX * randomValue, _maxY);

                Parent.Position = new CCPoint(Parent.Position.X - _maxX * Parent.ScaledContentSize.Width * (randomValue - _side), Parent.Position.Y);
                _side = randomValue;

                // The sign of the angle follows the chosen side, so the entity always tilts away
                // from the pivot.
                _rotateAction = new CCRotateTo(_duration, -1 * _angel * randomValue);
            }
            var task = Parent.RunActionAsync(_rotateAction);
            task.ContinueWith(x => _rotateAction = null);

            return task;
        }
    }
}
