/*
 * Menu image item that stores ContentSize in its own field, the same way as the label above. It
 * also centres the anchor of its normal, selected and disabled images.
 */
using CocosSharp;
using System;

namespace Elvelin.MyFarm.Entities.System
{
    public class CCMenuItemImageWorking : CCMenuItemImage
    {
        private CCSize _contentSize;

        public override CCSize ContentSize { get { return _contentSize; } set { _contentSize = value; } }

        public CCMenuItemImageWorking(string normalSprite, string selectedSprite, Action<object> target = null) : base(normalSprite, selectedSprite, target)
        {
            NormalImage.AnchorPoint = CCPoint.AnchorMiddle;
            SelectedImage.AnchorPoint = CCPoint.AnchorMiddle;
            DisabledImage.AnchorPoint = CCPoint.AnchorMiddle;
        }
    }
}
