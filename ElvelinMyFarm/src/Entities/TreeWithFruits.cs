/*
 * Shows a tree carrying one of four fruit overlays; the tree spins to switch between them and can
 * show a pair of birds. Rotate turns the whole node one full turn with an exponential ease-out,
 * moves the fruit index forward or back, and swaps the fruit 300 ms in. If a spin is still
 * running, the node is first snapped to a whole turn by RotationX; if that snap is itself still
 * running, the call is dropped. ShowBird adds two animated birds behind the tree, plays a long
 * bird sound, flies the birds up and back, then removes them, with _birdShowing blocking
 * overlapping shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using PointF = CocosSharp.CCPoint;

namespace Elvelin.MyFarm.Entities
{
    public class TreeWithFruits: BaseEntity
    {
        private List<BaseEntity> _fruits;
        private Task<CocosSharp.CCActionState> _rotateAction;
        private BaseEntity _tree;
        public BaseEntity CurrentFruit;
        private int _currentFruitIndex;
        private CocosSharp.CCRotateBy _rotate;
        private CocosSharp.CCEaseExponentialOut _expOut;
        private Task<CocosSharp.CCActionState> _rotateAction2;
        private bool _birdShowing;
        private int? _birdTalkSoundId;

        public TreeWithFruits()
        {
            AnchorPoint = CocosSharp.CCPoint.AnchorMiddleBottom;

            _tree = new BaseEntity("Images\\Trees\\tree1.png");
            _tree.Position = new PointF(_tree.ScaledContentSize.Width / 2, _tree.ScaledContentSize.Height / 2);

            InitializeFruits();

            // The content size is copied from the tree, so the bottom-middle anchor and the
            // StartPoint below follow the tree's dimensions.
            ContentSize = _tree.ContentSize;

            // X = MaxX - 0.55 × width puts the tree's right edge 0.05 × width inside the screen
            // edge; for a width of 400, X is MaxX - 220 and the right edge sits 20 in from the
            // edge.
            StartPoint = new PointF(Gs.MaxX - ScaledContentSize.Width / 2 * 1.1f, Gs.GrassMaxY * 0.87f);

            Position = StartPoint;
            AddChild(_tree);
            // Only the current fruit is a child; the other overlays stay detached in _fruits until
            // ChangeFruits adds one.
            AddChild(CurrentFruit);

            _tree.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
        }

        private void InitializeFruits()
        {
            _fruits = new List<BaseEntity>();
            _fruits.Add(new BaseEntity("Images\\Trees\\apples.png"){ Name="apples"});
            _fruits.Add(new BaseEntity("Images\\Trees\\plums.png"){Name="plums"});
            _fruits.Add(new BaseEntity("Images\\Trees\\cherries.png"){Name="cherries"});
            _fruits.Add(new BaseEntity("Images\\Trees\\pears.png"){Name="pears"});
            foreach(var fruit in _fruits)
            {
                // Every overlay shares one position: horizontally centered on the tree, at 60% of
                // its height.
                fruit.Position = new PointF(_tree.ScaledContentSize.Width / 2, _tree.ScaledContentSize.Height * 0.6f);
            }

            _currentFruitIndex = 0;
            CurrentFruit = _fruits[_currentFruitIndex];
        }

        public async void Rotate(Enums.Direction? direction)
        {
            // The ?. test with == false holds only for an existing, unfinished spin; a null task
            // counts as no spin.
            if (_rotateAction?.IsCompleted==false)
            {
                if (_rotateAction2?.IsCompleted == false)
                    return;

                // This is the angle to the next whole turn. For example, RotationX 250 gives 110,
                // -90 gives (270) and so 90, and 0 gives 360, which is a full extra turn done in
                // 0.01 s.
                var diff = 360 - ((RotationX + 360) % 360);
                _rotateAction2 = RunActionAsync(new CocosSharp.CCRotateBy(0.01f, diff));
                await _rotateAction2;
            }

            // A null direction is treated as Right.
            if (!direction.HasValue || direction == Enums.Direction.Right)
            {
                
                // The index may leave the list's range here; ChangeFruits wraps it back.
                _currentFruitIndex ++;
                _rotate = new CocosSharp.CCRotateBy(3, 360);
            }
            else
            {
                _currentFruitIndex --;
                _rotate = new CocosSharp.CCRotateBy(3, -360);
            }
            _expOut = new CocosSharp.CCEaseExponentialOut(_rotate);
            _rotateAction = RunActionAsync(_expOut);

            // The fruit swap happens 300 ms into the 3-second spin, while the node is still
            // turning.
            await Task.Delay(300);
            ChangeFruits();
        }

        private void ChangeFruits()
        {
            RemoveChild(CurrentFruit,true);

            // Wraps the index around the four fruits: -1 becomes 3 and 4 becomes 0.
            if(_currentFruitIndex < 0)
            {
                _currentFruitIndex = _fruits.Count - 1;
            }
            if(_currentFruitIndex >= _fruits.Count)
            {
                _currentFruitIndex = 0;
            }

            CurrentFruit = _fruits[_currentFruitIndex];
            AddChild(CurrentFruit);
        }

        public async void ShowBird()
        {
            // Calls made while birds are showing do nothing; the flag clears only after both birds
            // are removed.
            if(!_birdShowing)
            {
                _birdShowing = true;

                //init 1st bird
                var birdDown = new Bird();
                birdDown.ScaleCustom = 0.8f;
                birdDown.Position = new PointF(_tree.ScaledContentSize.Width / 2, _tree.ScaledContentSize.Height - birdDown.ScaledContentSize.Height );
                birdDown.Rotation = 10;
                var birdDownStartPoint = birdDown.Position;
                // Z order -1 draws the bird behind the tree and fruit, which are added at the
                // default z.
                AddChild(birdDown,-1);
                //flaying up
                var birdDownFlayUpPoint = birdDownStartPoint.Offset(0, birdDown.ScaledContentSize.Height * 1.35f);
                var birdDownFlyingUpMA = new Animations.MoveAction(birdDown, 250);

                //init 2nd bird
                var birdUp = new Bird();
                birdUp.ScaleCustom = 0.8f;
                birdUp.Position = new PointF(_tree.ScaledContentSize.Width * 0.3f, _tree.ScaledContentSize.Height * 0.97f - birdUp.ScaledContentSize.Height);
                birdUp.FlipX = true;
                birdUp.Rotation = -15;
                var birdUpStartPoint = birdUp.Position;
                AddChild(birdUp, -1);
                //fraying up
                var birdUpFlyingUpPoint = birdUpStartPoint.Offset(0, birdUp.ScaledContentSize.Height * 1.25f);
                var birdUpFlyingUpMa = new Animations.MoveAction(birdUp, 250);

                
                //fly forever
                birdDown.RunActionAsync(birdDown.FlyFramesAction.RepeatForever);
                birdUp.RunActionAsync(birdUp.FlyFramesAction.RepeatForever);

                //play sound
                Task.Run(async () => 
                {
                    //Stop sounnd
                    if(_birdTalkSoundId.HasValue)
                    {
                        // A bird sound still playing from an earlier show is stopped first, and
                        // the new id is kept for the next call.
                        CocosSharp.CCAudioEngine.SharedEngine.StopEffect(_birdTalkSoundId.Value);
                    }
                    var talkSound = new Sounds.BaseSound("Sounds/birdsLong.wav", 3.2f);
                    _birdTalkSoundId = CocosSharp.CCAudioEngine.SharedEngine.PlayEffect(talkSound.Url,false);
                    // This delay only keeps the background task alive for the sound's stated
                    // length; nothing awaits it, so the flight does not wait for the sound.
                    await Task.Delay((int)(talkSound.LengthInSec * 1000));
                });

                // Both birds rise together with ease-out, then sink back together with ease-in;
                // the descent starts only after both rises finish.
                await Task.WhenAll(birdDownFlyingUpMA.RunExponentialOut(birdDownFlayUpPoint), birdUpFlyingUpMa.RunExponentialOut(birdUpFlyingUpPoint));
                await Task.WhenAll(birdDownFlyingUpMA.RunExponentialIn(birdDownStartPoint), birdUpFlyingUpMa.RunExponentialIn(birdUpStartPoint));
                birdDown.RemoveFromParent(true);
                birdUp.RemoveFromParent(true);

                _birdShowing = false;
            }
        }
    }
}
