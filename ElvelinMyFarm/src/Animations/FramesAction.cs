/*
 * Prepares frame animations for a sprite-sheet entity: one CCAnimation with Speed as the delay per
 * frame, wrapped once as a single-play action and once as an endless loop. Nothing is started
 * here.
 */
using Elvelin.MyFarm.Entities;
using CocosSharp;
using System.Collections.Generic;

namespace Elvelin.MyFarm.Animations
{
    public class FramesAction
    {
        public float Speed { get; set; }
        public BaseEntitySheet Parent { get; private set; }
        public List<CCSpriteFrame> AnimationFrames { get; set; }

        public CCRepeatForever RepeatForever { get; set; }
        public CCAnimate RunOnce { get; set; }

        public FramesAction(BaseEntitySheet parent, List<CCSpriteFrame> animationFrames = null, float speed = 0.1f)
        {
            Parent = parent;
            Speed = speed;
            // Null frames mean every frame of the parent's sheet; 10 frames at 0.1 give a 1 s
            // cycle.
            AnimationFrames = animationFrames ?? parent.SpriteSheet.Frames;
            var animation = new CCAnimation(AnimationFrames, Speed);
            RunOnce = new CCAnimate(animation);
            RepeatForever = new CCRepeatForever(new CCAnimate(animation));
        }
    }
}
