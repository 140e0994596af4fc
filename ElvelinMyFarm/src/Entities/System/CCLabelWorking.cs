/*
 * Label whose ContentSize is kept in its own field, so reads return exactly the last size assigned
 * and bypass the base label's property.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Entities.System
{
    public class CCLabelWorking : CCLabel
    {
        private CCSize _contentSize;

        public override CCSize ContentSize { get { return _contentSize; } set { _contentSize = value; } }

        public CCLabelWorking(string str, string fntFile, float size, CCLabelFormat labelFormat) : base(str, fntFile, size, labelFormat)
        {
        }
    }
}
