// Stands in for CocosSharp: textures, sprite frames, sprite sheets, sprites and particle systems (no image is read).
using System.Collections.Generic;

namespace CocosSharp
{
    // A blank placeholder: every image has the same size.
    public class CCTexture2D
    {
        public const int PlaceholderPixels = 100;

        public CCTexture2D(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public CCSize ContentSizeInPixels => new CCSize(PlaceholderPixels, PlaceholderPixels);
    }

    public class CCSpriteFrame
    {
        public CCSpriteFrame(CCTexture2D texture, string name)
        {
            Texture = texture;
            TextureFilename = name;
            ContentSize = texture.ContentSizeInPixels * CCSprite.DefaultTexelToContentSizeRatio;
        }

        public CCTexture2D Texture { get; }
        public string TextureFilename { get; }
        public CCSize ContentSize { get; }
    }

    // A .plist sheet gives five blank frames, named file#1 to file#5.
    public class CCSpriteSheet
    {
        public CCSpriteSheet(string fileName)
        {
            var texture = new CCTexture2D(fileName);
            for (int i = 1; i <= 5; i++)
                Frames.Add(new CCSpriteFrame(texture, fileName + "#" + i));
        }

        public List<CCSpriteFrame> Frames { get; } = new List<CCSpriteFrame>();
    }

    public class CCSprite : CCNode
    {
        CCSpriteFrame spriteFrame;

        public static float DefaultTexelToContentSizeRatio = 1;

        public CCSprite()
        {
            AnchorPoint = CCPoint.AnchorMiddle;
        }

        public CCSprite(string fileName) : this()
        {
            SpriteFrame = new CCSpriteFrame(new CCTexture2D(fileName), fileName);
        }

        public CCSpriteFrame SpriteFrame
        {
            get => spriteFrame;
            set
            {
                spriteFrame = value;
                Texture = value?.Texture;
                if (value != null)
                    ContentSize = value.ContentSize;
            }
        }

        public CCTexture2D Texture { get; set; }
        public bool FlipX { get; set; }
        public CCBlendFunc BlendFunc { get; set; }
    }

    public class CCParticleSystemQuad : CCNode
    {
        /// <summary>
        /// Only the file name is kept and Active starts true; CocosSharp instead reads the emitter
        /// settings from the plist.
        /// </summary>
        public CCParticleSystemQuad(string plistFile)
        {
            File = plistFile;
            Texture = new CCTexture2D(plistFile);
            Active = true;
        }

        internal string File { get; }
        internal bool Active { get; private set; }
        public CCTexture2D Texture { get; set; }
        public bool AutoRemoveOnFinish { get; set; }

        public void StopSystem() => Active = false;

        public void ResetSystem() => Active = true;
    }
}
