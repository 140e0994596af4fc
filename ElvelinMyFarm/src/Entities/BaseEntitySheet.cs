/*
 * Defines a sprite that shows frames from a sprite sheet instead of a single image; it starts on
 * the sheet's first frame. ShowFrame jumps to a frame by index and NextFrame steps forward from
 * the last shown index.
 */
using CocosSharp;
using System.Collections.Generic;
using System.Linq;

namespace Elvelin.MyFarm.Entities
{
    public class BaseEntitySheet : BaseEntity
    {
        public CCSpriteSheet SpriteSheet { get; set; }
        public CCSpriteFrame MainFrame { get; set; }
        /// <summary>
        /// A new list is built on every access, without the first frame.
        /// </summary>
        public List<CCSpriteFrame> FramesSkipFirst { get { return SpriteSheet.Frames.Skip(1).ToList(); } }
        public List<CCSpriteFrame> Frames { get { return SpriteSheet.Frames; } }

        private int _frameVisibleNo;

        /// <summary>
        /// The parameterless base constructor loads no image; the texture comes only from the frame
        /// set here.
        /// </summary>
        public BaseEntitySheet(string spriteUrl)
        {
            SpriteSheet = new CCSpriteSheet(spriteUrl);
            MainFrame = SpriteSheet.Frames.First();
            SpriteFrame = MainFrame;
        }

        public void ShowFrame(int frameNo)
        {
            _frameVisibleNo = frameNo;
            SpriteFrame = Frames[_frameVisibleNo];

            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        public void NextFrame()
        {
            // No bound check is made; the index must stay below Frames.Count, or the list indexer
            // throws.
            _frameVisibleNo++;
            SpriteFrame = Frames[_frameVisibleNo];
        }
    }
}
