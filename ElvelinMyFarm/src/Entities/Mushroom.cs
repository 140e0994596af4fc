/*
 * A mushroom that stays in place on the grass and vanishes when tapped. OnClick calls Dismiss,
 * which awaits a disappear action and then removes and disposes the node. It has no main
 * animation.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    using Elvelin.MyFarm.Sounds;

    public class Mushroom : BaseEntity, IDynamicLandObject, IDynamicObject, INotMoving
    {
        #region ctor

        public Mushroom()
            : base("Images/LandObjects/mushroom.png")
        {
            AnchorPoint = CCPoint.AnchorMiddleBottom;
            LayerOrder = LayerOrder.OnGrass2;
            // The flag agrees with the INotMoving marker.
            IsMoving = false;
            DayTimeAllowed = DayTime.DayAndNight;

            _disappearAction = new DisappearAction(this, 0.2f);
        }

        #endregion

        #region props

        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public bool IsMoving { get; set; }

        DisappearAction _disappearAction;

        #endregion

        #region public methods

        /// <summary>
        /// This is async void, so OnClick returns at once. Parent is read only after the disappear
        /// action finishes, when the node must still be attached.
        /// </summary>
        public async void Dismiss()
        {
            await _disappearAction.Run();
            Parent.RemoveChild(this);
            Dispose();
        }

        /// <summary>
        /// This is empty because the mushroom has nothing to animate.
        /// </summary>
        public void StartMainAnimation()
        {
        }

        public void OnClick()
        {
            Dismiss();
        }

        #endregion
    }
}
