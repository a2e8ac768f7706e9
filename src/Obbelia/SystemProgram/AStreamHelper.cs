/*
 * Static helpers that store rectangles and time spans as an IStream's point and unsigned-integer
 * values, and that find or add typed child streams; every method treats a null stream as a no-op
 * and returns the given default or null.
 */
using System;
using Microsoft.Xna.Framework;

namespace Obbelia.SystemProgram
{
	public class AStreamHelper
	{
		/// <summary>
		/// A rectangle is kept as two points: name+"A" holds left/top and name+"B" holds
		/// width/height, the same layout writeRectangle uses.
		/// </summary>
		public static Rectangle readRectangle(IStream stream, string name, Rectangle rect)
		{
			if (stream == null) return rect;
			Point p0 = stream.readPoint(name + "A", new Point(rect.Left, rect.Top));
			Point p1 = stream.readPoint(name + "B", new Point(rect.Width, rect.Height));
			return new Rectangle(p0.X, p0.Y, p1.X, p1.Y);
		}
		public static void writeRectangle(IStream stream, string name, Rectangle rect)
		{
			if (stream == null) return;
			stream.writePoint(name + "A", new Point(rect.Left, rect.Top));
			stream.writePoint(name + "B", new Point(rect.Width, rect.Height));
		}
		public static IStream findChild(IStream stream, string typeName)
		{
			if (stream != null)
			{
				foreach (IStream item in stream.getChilds())
				{
					if (item.getTypeName() == typeName) return item;
				}
			}
			return null;
		}

		public static IStream createChild(IStream stream, string typeName)
		{
			if (stream == null) return null;

			IStream item = stream.creationChild();
			item.setTypeName(typeName);
			return item;
		}

		public static TimeSpan readTimeSpan(IStream stream, string name, TimeSpan time)
		{
			if (stream == null) return time;
			// Values are stored as whole seconds, so fractions are dropped: 90.7 s comes back as
			// 90 s.
			return TimeSpan.FromSeconds(stream.readUInteger(name, (uint)time.TotalSeconds));
		}
		public static void writeTimeSpan(IStream stream, string name, TimeSpan time)
		{
			if (stream == null) return;
			stream.writeUInteger(name, (uint)time.TotalSeconds);
		}
	}
}
