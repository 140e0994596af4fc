/*
 * Resizes rectangles while keeping their centre fixed.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Helpers
{
	public static class CCRectExtensions
	{
		/// <summary>
		/// Scales both sides by factor about the centre. For example, 100 by 40 at 0,0 with factor
		/// 0.5 becomes 50 by 20 at 25,10.
		/// </summary>
		public static CCRect Resize(this CCRect rect, float factor)
		{
			if(factor == 1) return rect;
			var width = rect.Size.Width*factor;
			var height = rect.Size.Height * factor;
			return new CCRect( rect.MidX - width / 2, rect.MidY - height / 2, width, height);
		}

		/// <summary>
		/// Only grows: each side below its minimum is raised to it, and larger sides stay as they
		/// are.
		/// </summary>
		public static CCRect ResizeToMinimum(this CCRect rect, float minWidth, float minHeight)
		{
		    var width = rect.Size.Width < minWidth ? minWidth : rect.Size.Width;
            var height = rect.Size.Height < minHeight ? minHeight : rect.Size.Height;
            return new CCRect(rect.MidX - width / 2, rect.MidY - height / 2, width, height);
		}
	}
}
