/*
 * Message asking the game layer to add a node at a z-order; the LayerOrder overload stores the
 * enum's integer value.
 */
using CocosSharp;

using Elvelin.MyFarm.Enums;

namespace Elvelin.MyFarm.Events
{
    public class AddGameLayerChild
    {
        public CCNode Child { get; set; }

        public int ZOrder { get; set; }

        public AddGameLayerChild(CCNode child, int zOrder)
        {
            Child = child;
            ZOrder = zOrder;
        }

        public AddGameLayerChild(CCNode child, LayerOrder layerOrder)
        {
            Child = child;
            ZOrder = (int)layerOrder;
        }
    }
}
