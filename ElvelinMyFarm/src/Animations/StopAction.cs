/*
 * An action that, when started, halts every action on its parent entity and on all of that
 * entity's descendants, puts sprite-sheet entities back on their MainFrame, and then raises Done.
 */
using System;
using Elvelin.MyFarm.Entities;
using CocosSharp;

namespace Elvelin.MyFarm.Animations
{
    public class StopAction : CCFiniteTimeAction
    {
        public event EventHandler Done;

        private BaseEntity _parent;

        public StopAction(BaseEntity parent)
        {
            _parent = parent;
        }

        public override CCFiniteTimeAction Reverse()
        {
            throw new NotImplementedException();
        }

        protected override CCActionState StartAction(CCNode target)
        {
            StopActionRecursive(_parent);
            // Done fires after the whole tree has been stopped and before the base start runs.
            if (Done != null)
                Done(this, null);
            return base.StartAction(target);

        }

        void StopActionRecursive(CCNode target)
        {
            // Recurses depth first, so each descendant is stopped and reset as well.
            target.StopAllActions();
            var targetAsBase = target as BaseEntitySheet;
            if(targetAsBase != null)
                targetAsBase.SpriteFrame = targetAsBase.MainFrame;

            if (target?.Children != null)
            {
                foreach (var child in target.Children)
                    StopActionRecursive(child);
            }
        }

    }
}
