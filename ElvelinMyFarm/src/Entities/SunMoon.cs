/*
 * The base for sky bodies that slide between StartPoint and a point below the bottom edge. Show
 * and Hide share one MoveAction at 250 with exponential-out easing, and subclasses must handle
 * clicks.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public abstract class SunMoon : BaseEntity
    {
        #region ctor

        public SunMoon()
        {
            _moveAction = new MoveAction(this, 250f);
        }

        #endregion

        #region props

        public CCPoint HidePoint
        {
            get
            {
                // X stays at the start X, so the body moves straight down. Y is minus half the
                // height; for a height of 200 this gives -100, which is just below the screen for
                // a centred anchor.
                return new CCPoint(StartPoint.X, -(ScaledContentSize.Height / 2f));
            }
        }

        MoveAction _moveAction;

        #endregion

        #region virtual methods

        public virtual async Task Show()
        {
            // Both Show and Hide run the same MoveAction, toward StartPoint or HidePoint.
            await _moveAction.RunExponentialOut(StartPoint);
        }

        public virtual async Task Hide()
        {
            await _moveAction.RunExponentialOut(HidePoint);
        }

        #endregion

        #region abstract methods

        public abstract void OnClick();

        #endregion
    }
}
