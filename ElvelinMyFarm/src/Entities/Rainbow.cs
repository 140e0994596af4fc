/*
 * Shows a rainbow image that rises from below the grass midpoint to the midpoint and sinks back
 * when ShowForTime runs, and does nothing at night. The sound starts with a 0.6 s delay and is
 * awaited last, so the method finishes only after both the movement and the sound end.
 */
using System;

using CocosSharp;

using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;
using Elvelin.MyFarm.Enums;

namespace Elvelin.MyFarm.Entities
{
    public class Rainbow: BaseEntity
    {
        private MoveAction _moveAction;

        public Rainbow():base("Images/Rainbow/rainbow.png")
        {
            AnchorPoint = CocosSharp.CCPoint.AnchorMiddleBottom;
            //placement
            StartPoint = new CocosSharp.CCPoint(Gs.MaxX/2, Gs.GrassMaxY/2 - 2 * ScaledContentSize.Height);
            Position = StartPoint;
            //sounds
            Sound = new BaseSound("Sounds/appear06fast.wav", 2);
            _moveAction = new MoveAction(this, 250);
        }
        
        public async void ShowForTime()
        {
            if (Gs.DayTime == DayTime.Night)
                return;

            var endPoint = new CocosSharp.CCPoint(Gs.MaxX / 2, Gs.GrassMaxY / 2);

            var soundTask = PlaySound(delaySeconds:0.6f);
            await _moveAction.RunExponentialOut(endPoint);
            await _moveAction.RunExponentialIn(StartPoint);
            await soundTask;
        }

    }
}
