/*
 * A sheet-animated box placed at 90% of the width and 80% of the grass height. OpenBox plays its
 * frames once and returns to the main frame only when the action reports done.
 */
using System.Threading.Tasks;

using CocosSharp;

using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;

using EventAggregatorPortable;

namespace Elvelin.MyFarm.Entities
{
    public class BaloonBox : BaseEntitySheet
    {
        public BaloonBox() : base("Images/BaloonBox/baloonBox.plist")
        {
            StartPoint = new CCPoint(Gs.MaxX * 0.9f, Gs.GrassMaxY * 0.8f);
            Position = StartPoint;
            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        public async Task OpenBox()
        {
            var framesAction = new FramesAction(this);
            var state =  await RunActionAsync(framesAction.RunOnce);
            // If the action ends without finishing, the sprite keeps whatever frame it reached.
            if(state.IsDone)
            {
                SpriteFrame = MainFrame;
            }
        }
    }
}
