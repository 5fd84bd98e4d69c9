/*
 * Rotates a point around a pivot by an angle in radians, keeping its distance from the pivot.
 */
using System;
using Microsoft.Xna.Framework;

namespace AlsaNor
{
    internal static class MathUtility
    {
        internal static Vector2 VectorAroundPoint(Vector2 pointToAround, Vector2 aroundPoint, float radians)
        {
            Vector2 diff = pointToAround - aroundPoint;

            //if not 0 vector.
            if (diff != Vector2.Zero)
            {
                float radAngle = (float)Math.Atan2(diff.Y, diff.X);

                radAngle += radians;

                // Example: the point (2,0) around (1,0) by π/2 gives diff (1,0), angle 0 becomes
                // π/2, and the result is (1,1).
                diff = diff.Length() * new Vector2((float)Math.Cos(radAngle), (float)Math.Sin(radAngle));

                return diff + aroundPoint;
            }

            return pointToAround; //if it was 0 then no need to update.
        }
    }

}
