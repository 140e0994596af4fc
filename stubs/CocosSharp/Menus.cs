// Stands in for CocosSharp: menus and menu items (a menu fires the item a touch ends on).
using System;
using System.Linq;

namespace CocosSharp
{
    public class CCMenuItem : CCNode
    {
        bool enabled = true;

        protected CCMenuItem(Action<object> target)
        {
            Target = target;
            AnchorPoint = CCPoint.AnchorMiddle;
            IsOpacityCascaded = true;
        }

        public Action<object> Target { get; set; }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; UpdateImages(); }
        }

        internal virtual void UpdateImages()
        {
        }

        internal void Activate()
        {
            if (Enabled)
                Target?.Invoke(this);
        }
    }

    public class CCMenuItemImage : CCMenuItem
    {
        CCSprite normal, selected, disabled;

        public CCMenuItemImage(string normalSprite, string selectedSprite, Action<object> target = null) : base(target)
        {
            NormalImage = new CCSprite(normalSprite);
            SelectedImage = new CCSprite(selectedSprite);
        }

        public CCSprite NormalImage
        {
            get => normal;
            set
            {
                if (value == normal)
                    return;
                var old = normal;
                normal = Place(value);
                if (old != null && old != selected && old != disabled)
                    RemoveChild(old);
                ContentSize = value?.ContentSize ?? CCSize.Zero;
                UpdateImages();
            }
        }

        public CCSprite SelectedImage
        {
            get => selected;
            set
            {
                // As in the engine, the normal image cannot double as the selected one.
                if (value == normal || value == selected)
                    return;
                if (selected != null && selected != disabled)
                    RemoveChild(selected);
                selected = Place(value);
                UpdateImages();
            }
        }

        public CCSprite DisabledImage
        {
            get => disabled;
            set
            {
                if (value == disabled)
                    return;
                if (disabled != null && disabled != normal && disabled != selected)
                    RemoveChild(disabled);
                disabled = Place(value);
                UpdateImages();
            }
        }

        CCSprite Place(CCSprite image)
        {
            if (image != null && image.Parent != this)
            {
                image.AnchorPoint = CCPoint.AnchorLowerLeft;
                image.Position = CCPoint.Zero;
                AddChild(image);
            }
            return image;
        }

        // The normal image shows, or the disabled one while disabled; selection is not drawn.
        internal override void UpdateImages()
        {
            var shown = !Enabled && disabled != null ? disabled : normal;
            foreach (var image in new[] { normal, selected, disabled })
                if (image != null)
                    image.Visible = image == shown;
        }
    }

    public class CCMenuItemLabel : CCMenuItem
    {
        /// <summary>
        /// A pressed label item does not zoom here, unlike CocosSharp, which scales it up while
        /// selected.
        /// </summary>
        public CCMenuItemLabel(CCLabel label, Action<object> target = null) : base(target)
        {
            Label = label;
            label.AnchorPoint = CCPoint.AnchorLowerLeft;
            label.Position = CCPoint.Zero;
            AddChild(label);
            ContentSize = label.ContentSize;
        }

        public CCLabel Label { get; }
    }

    public class CCMenu : CCNode
    {
        public CCMenu(params CCMenuItem[] items)
        {
            IgnoreAnchorPointForPosition = true;
            AnchorPoint = CCPoint.AnchorMiddle;
            IsOpacityCascaded = true;
            foreach (var item in items)
                AddChild(item);
        }

        public void AlignItemsVertically(float padding)
        {
            var items = Children.OfType<CCMenuItem>().ToList();
            float height = items.Sum(i => i.ContentSize.Height * i.ScaleY) + padding * (items.Count - 1);
            float y = height / 2;
            foreach (var item in items)
            {
                var h = item.ContentSize.Height * item.ScaleY;
                item.Position = new CCPoint(0, y - h / 2);
                y -= h + padding;
            }
        }

        public void AlignItemsHorizontally(float padding)
        {
            var items = Children.OfType<CCMenuItem>().ToList();
            float width = items.Sum(i => i.ContentSize.Width * i.ScaleX) + padding * (items.Count - 1);
            float x = -width / 2;
            foreach (var item in items)
            {
                var w = item.ContentSize.Width * item.ScaleX;
                item.Position = new CCPoint(x + w / 2, 0);
                x += w + padding;
            }
        }

        // The enabled, visible item under the point, if this menu and its parents are visible.
        internal CCMenuItem ItemAt(CCPoint point)
        {
            if (!IsRunning)
                return null;
            for (CCNode n = this; n != null; n = n.Parent)
                if (!n.Visible)
                    return null;
            return Children.OfType<CCMenuItem>().Reverse()
                .FirstOrDefault(i => i.Enabled && i.Visible && i.BoundingBoxTransformedToWorld.ContainsPoint(point));
        }
    }
}
