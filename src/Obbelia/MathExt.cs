/*
 * Angle and rectangle helpers: rotation gives the signed shortest turn from angle a to angle b,
 * normalize folds an angle by 2π and keeps its sign, and add returns the rectangle that bounds two
 * rectangles.
 */
using System;
using Microsoft.Xna.Framework;

namespace Obbelia
{
    public static class MathExt
    {
        public static double rotation(double a, double b)
        {
            double result = b - a;
            if (result == 0) return 0;
            
            result %= Math.PI * 2;

            // After % the difference lies in (-2π, 2π), and one wrap brings it into [-π, π]; e.g.
            // a=0.1 and b=6.2 give 6.1, which becomes about -0.18.
            if (result > Math.PI) result = -(Math.PI * 2) + result;
            else if (result < -Math.PI) result = Math.PI * 2 + result;

            return result;
        }

        public static double normalize(double angle)
        {
            if (angle == 0) return 0;
            angle %= Math.PI * 2;
            return angle;
        }

        public static Rectangle add(this Rectangle this_, Rectangle value)
        {
            int x1 = Math.Min(this_.X, value.X);
            int y1 = Math.Min(this_.Y, value.Y);
            int x2 = Math.Max(this_.X + this_.Width, value.X + value.Width);
            int y2 = Math.Max(this_.Y + this_.Height, value.Y + value.Height);

            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }
    }
}
