/*
 * A butterfly drawn from a sprite sheet that flaps its frames while it flies toward a point, flies
 * aimlessly in a loop, or leaves over the top of the screen and removes itself. The constructor
 * builds one frame animation and one fly action, and the random-flight action wraps that same fly
 * action. StartMainAnimation starts the random loop. Move clears FlyRandom so the loop ends after
 * its current leg. Dismiss goes through MoveOut, which flies to a random point above the visible
 * area and then detaches and disposes the node.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class Butterfly : BaseEntitySheet, IDynamicObject, IAutoDismiss
    {
        #region ctor

        public Butterfly() : base("Images/Butterfly/butterfly.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;

            FlyDone = true;

            // Next(80, 100) returns 80 to 99, so the scale falls between 0.24 and 0.297; for
            // example, 90 gives 90 * 0.3 / 100 = 0.27.
            Scale = new Random().Next(80, 100)*0.3f/100f;

            FlyFramesAction = new FramesAction(this, null, 0.1f);
            FlyAction = new FlyAction(this, 250f);
            // This wraps the FlyAction instance built on the line above, so random legs and Move
            // share one fly action.
            FlyRandomAction = new FlyRandomAction(FlyAction, 15, 0.14f, 0.20f);

            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.OnGrass2;

            Sound = new BaseSound("Sounds/appear02_silent.wav", 0.4f);
        }

        #endregion

        #region props

        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }

        public FramesAction FlyFramesAction { get; set; }

        public bool FlyRandom { get; private set; }

        public FlyRandomAction FlyRandomAction { get; set; }

        public IFlyAction FlyAction { get; set; }

        public bool IsMoving { get; set; }
        #endregion

        #region overr

        public void Dismiss()
        {
            MoveOut();
        }

        #endregion

        #region method

        public async Task Move(CCPoint location)
        {
            // Setting this false ends MoveRandom's while loop once the leg it is awaiting
            // completes.
            FlyRandom = false;

            var stopAction = new StopAction(this);

            RunAction(FlyFramesAction.RepeatForever);

            await FlyAction.Run(location);

            // The stop action is built before the flight but only runs after FlyAction.Run has
            // reached the location.
            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            var stopAction = new StopAction(this);
            RunAction(stopAction);
            var destination = GameHelpers.GetRandomPositionTopOutside(VisibleBoundsWorldspace);
            // Move clears FlyRandom, so a running random loop stops looping.
            await Move(destination);
            // The node is taken out of its parent before Dispose, once the flight is over; the
            // method is async void, so Dismiss returns before this happens.
            Parent.RemoveChild(this);
            Dispose();
        }

        public async void MoveRandom()
        {
            FlyRandom = true;

            var stopAction = new StopAction(this);

            RunAction(FlyFramesAction.RepeatForever);

            // Each pass awaits one random leg, then checks the flag again.
            while (FlyRandom)
            {
                await FlyRandomAction.Run();
            }
        }

        #endregion

        public void StartMainAnimation()
        {
            MoveRandom();
        }
    }
}
