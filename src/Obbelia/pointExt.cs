/*
 * Extension and static helpers for Point and Vector2: arithmetic, conversion and simple tests,
 * each returning a new value. Int operands use plain int arithmetic, while float and Vector2
 * operands are truncated toward zero by casting. (-1, -1) is the "empty" point that empty() builds
 * and isEmpty recognises.
 */
using Microsoft.Xna.Framework;

namespace Obbelia
{
    public static class pointExt
    {
        public static Vector2 toVector2(this Point value)
        {
            return new Vector2(value.X, value.Y);
        }

        /// <summary>
        /// The cast truncates toward zero, so (1.9, -1.9) becomes (1, -1) rather than being
        /// rounded.
        /// </summary>
        public static Point toPoint(this Vector2 value)
        {
            return new Point((int)value.X, (int)value.Y);
        }

        public static Vector3 toVector3(this Vector2 value)
        {
            return new Vector3(value.X, value.Y, 0);
        }

        public static bool isZero(this Vector2 value)
        {
            return !((value.X != 0) || (value.Y != 0));
        }

        public static Point toPoint(this int value)
        {
            return new Point(value, value);
        }

        /// <summary>
        /// Only the exact (-1, -1) made by empty() counts as empty; (-1, 0) and (0, 0) do not.
        /// </summary>
        public static bool isEmpty(this Point value)
        {
            return value.X == -1 && value.Y == -1;
        }

        public static bool isZero(this Point value)
        {
            return value.X == 0 && value.Y == 0;
        }

        /// <summary>
        /// The bounds are half-open: x itself is inside but x + width is not, so a width or height
        /// of 0 contains nothing.
        /// </summary>
        public static bool isContainsRectangle(this Point this_, int x, int y, int width, int height)
        {
            return this_.X >= x && this_.X < (x + width) && this_.Y >= y && this_.Y < (y + height);
        }

        public static Point empty()
        {
            return new Point(-1, -1);
        }

        /// <summary>
        /// Squared distance needs no square root and stays an integer, e.g. (0,0) to (3,4) gives
        /// 25; compare it against a squared radius.
        /// </summary>
        public static int getDistanceSquared(this Point this_, Point point)
        {
            int xdif = this_.X - point.X;
            int ydif = this_.Y - point.Y;
            return xdif * xdif + ydif * ydif;
        }

        public static Point add(this Point this_, Point value)
        {
            return new Point(this_.X + value.X, this_.Y + value.Y);
        }

        /// <summary>
        /// This overload, like the other float, Vector2 and mod overloads below without this, is
        /// not an extension and is called as pointExt.add(p, v); the vector's components are
        /// truncated before they are added.
        /// </summary>
        public static Point add(Point this_, Vector2 value)
        {
            return new Point(this_.X + ((int)value.X), this_.Y + ((int)value.Y));
        }

        public static Point add(this Point this_, int value)
        {
            return new Point(this_.X + value, this_.Y + value);
        }

        public static Point add(this Point this_, int x, int y)
        {
            return new Point(this_.X + x, this_.Y + y);
        }

        public static Point sub(this Point this_, int value)
        {
            return new Point(this_.X - value, this_.Y - value);
        }

        /// <summary>
        /// The float is truncated before subtracting, so 1.9 subtracts 1 from each component.
        /// </summary>
        public static Point sub(Point this_, float value)
        {
            return new Point(this_.X - ((int)value), this_.Y - ((int)value));
        }

        public static Point sub(this Point this_, Point value)
        {
            return new Point(this_.X - value.X, this_.Y - value.Y);
        }

        public static Point sub(Point this_, Vector2 value)
        {
            return new Point(this_.X - ((int)value.X), this_.Y - ((int)value.Y));
        }

        /// <summary>
        /// Integer division truncates toward zero, and a value of 0 throws DivideByZeroException.
        /// </summary>
        public static Point div(this Point this_, int value)
        {
            return new Point(this_.X / value, this_.Y / value);
        }

        public static Point div(Point this_, float value)
        {
            return new Point((int)(this_.X / value), (int)(this_.Y / value));
        }

        public static Point multiply(this Point this_, int value)
        {
            return new Point(this_.X * value, this_.Y * value);
        }

        /// <summary>
        /// Here the product is taken in float and truncated afterwards, so (3, 5) times 0.5 gives
        /// (1, 2).
        /// </summary>
        public static Point multiply(Point this_, float value)
        {
            return new Point((int)(this_.X * value), (int)(this_.Y * value));
        }

        public static Point mod(Point this_, int value)
        {
            return new Point(this_.X % value, this_.Y % value);
        }

        /// <summary>
        /// The divisor is truncated first, so 2.9 acts as 2; a value between -1 and 1 truncates to
        /// 0, and the int modulo then throws.
        /// </summary>
        public static Point mod(Point this_, float value)
        {
            return new Point(this_.X % ((int)value), this_.Y % ((int)value));
        }
    }
}
