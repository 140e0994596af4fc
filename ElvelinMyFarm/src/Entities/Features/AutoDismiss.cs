/*
 * Child node that makes its parent entity dismiss itself once after a delay, which is 5 seconds
 * unless another is given. The timer starts only when this node reaches a scene.
 */
using CocosSharp;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Entities;

namespace Elvelin.MyFarm.Entities.Features
{
    public class AutoDismiss : CCNode
    {
        private float? _delay = 5;
        private IDynamicObject _parent;

        public AutoDismiss(IDynamicObject parent, float? delay = null)
        {
            // A null delay keeps the default of 5 seconds.
            _delay = delay ?? _delay;
            _parent = parent;
            (parent as BaseEntity).AddChild(this);
        }

        protected override void AddedToScene()
        {
            base.AddedToScene();
            (_parent as BaseEntity)?.ScheduleOnce(x => _parent.Dismiss(), _delay.Value);
        }
    }
}
