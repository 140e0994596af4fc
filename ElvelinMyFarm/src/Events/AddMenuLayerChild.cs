/*
 * Message asking the menu layer to add an entity at a z-order, given either as a number or as a
 * LayerOrder cast to int.
 */
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Entities;

namespace Elvelin.MyFarm.Events
{
    public class AddMenuLayerChild
    {
        public BaseEntity Child { get; set; }

        public int ZOrder { get; set; }

        public AddMenuLayerChild(BaseEntity child, int zOrder)
        {
            Child = child;
            ZOrder = zOrder;
        }

        public AddMenuLayerChild(BaseEntity child, LayerOrder layerOrder)
        {
            Child = child;
            ZOrder = (int)layerOrder;
        }
    }
}
