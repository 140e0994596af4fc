// Stands in for CocosSharp: text labels (nothing is rendered; the text is kept and shown by CCGameView.Screen).
namespace CocosSharp
{
    public enum CCTextAlignment
    {
        Left,
        Center,
        Right
    }

    public class CCLabelFormat
    {
        public static CCLabelFormat SystemFont { get; } = new CCLabelFormat();
    }

    public class CCLabel : CCNode
    {
        public CCLabel(string str, string fntFile, float size, CCLabelFormat labelFormat)
        {
            Text = str;
            SystemFontSize = size;
            AnchorPoint = CCPoint.AnchorMiddle;
            // A rough size from the text, as no font is measured.
            ContentSize = new CCSize((str?.Length ?? 0) * size * 0.5f, size);
        }

        public string Text { get; set; }
        public float SystemFontSize { get; set; }
        public CCTextAlignment HorizontalAlignment { get; set; }
    }
}
