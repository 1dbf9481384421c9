using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement.Gameplay
{
    /// <summary>
    /// Moves an Entity out of a fixed rectangle by the overlap GetIntersectionDepth reports; the
    /// rectangle itself is never changed.
    /// </summary>
    public static class RectangleExtensions
    {
        /// <summary>
        /// Resolves Y before X and measures again in between, so the X push uses whatever overlap
        /// remains after the vertical move.
        /// </summary>
        public static void resolveCollisionYFirst(Rectangle immovable, Entity movable)
        {
            Vector2 intersectionDepth = immovable.GetIntersectionDepth(movable.BoundingRectangle);

            // did an intersection occur in the y axis
            if (intersectionDepth != Vector2.Zero)
            {
                float absDepthX = Math.Abs((int)intersectionDepth.X);
                int absDepthY = Math.Abs((int)intersectionDepth.Y);

                // The signed depth moves the entity out on the side it entered from: up off a
                // floor, down out of a ceiling.
                movable.Position = new Vector2(movable.Position.X, movable.Position.Y - intersectionDepth.Y);
            }

            intersectionDepth = immovable.GetIntersectionDepth(movable.BoundingRectangle);

            // did an intersection occur in the x axis
            if (intersectionDepth != Vector2.Zero)
            {
                // X uses the signed, untruncated depth, which pushes the entity away from the
                // rectangle's center.
                float absDepthX = Math.Abs((int)intersectionDepth.X);
                float absDepthY = Math.Abs((int)intersectionDepth.Y);

                // fix the position in accordance with the amount of collision
                movable.Position = new Vector2(movable.Position.X - intersectionDepth.X, movable.Position.Y);
            }
        }

        /// <summary>
        /// Same two steps with X first; here both axes use the signed depth, and X moves only
        /// when it is the shallower overlap, so an entity landing on a wide platform is lifted,
        /// not pushed off its side.
        /// </summary>
        public static void resolveCollision(this Rectangle immovable, Entity movable)
        {
            Vector2 intersectionDepth = immovable.GetIntersectionDepth(movable.BoundingRectangle);

            // did an intersection occur in the x axis
            if (intersectionDepth != Vector2.Zero)
            {
                float absDepthX = Math.Abs((int)intersectionDepth.X);
                float absDepthY = Math.Abs((int)intersectionDepth.Y);

                // fix the position in accordance with the amount of collision
                if (absDepthX <= absDepthY)
                {
                    movable.Position = new Vector2(movable.Position.X - intersectionDepth.X, movable.Position.Y);
                }
            }

            // Touching edges report Vector2.Zero, so Y only moves if some overlap survives the X
            // push.
            intersectionDepth = immovable.GetIntersectionDepth(movable.BoundingRectangle);

            // did an intersection occur in the y axis
            if (intersectionDepth != Vector2.Zero)
            {
                float absDepthX = Math.Abs((int)intersectionDepth.X);
                float absDepthY = Math.Abs((int)intersectionDepth.Y);

                // fix the position in accordance with the amount of collision
                movable.Position = new Vector2(movable.Position.X, movable.Position.Y - intersectionDepth.Y);
            }
        }

        /// <summary>
        /// Calculates the signed depth of intersection between two rectangles.
        /// </summary>
        /// <returns>
        /// The amount of overlap between two intersecting rectangles. These
        /// depth values can be negative depending on which wides the rectangles
        /// intersect. This allows callers to determine the correct direction
        /// to push objects in order to resolve collisions.
        /// If the rectangles are not intersecting, Vector2.Zero is returned.
        /// </returns>
        public static Vector2 GetIntersectionDepth(this Rectangle rectA, Rectangle rectB)
        {
            // Calculate half sizes.
            float halfWidthA = rectA.Width / 2.0f;
            float halfHeightA = rectA.Height / 2.0f;
            float halfWidthB = rectB.Width / 2.0f;
            float halfHeightB = rectB.Height / 2.0f;

            // Calculate centers.
            Vector2 centerA = new Vector2(rectA.Left + halfWidthA, rectA.Top + halfHeightA);
            Vector2 centerB = new Vector2(rectB.Left + halfWidthB, rectB.Top + halfHeightB);

            // Calculate current and minimum-non-intersecting distances between centers.
            float distanceX = centerA.X - centerB.X;
            float distanceY = centerA.Y - centerB.Y;
            float minDistanceX = halfWidthA + halfWidthB;
            float minDistanceY = halfHeightA + halfHeightB;

            // If we are not intersecting at all, return (0, 0).
            if (Math.Abs(distanceX) >= minDistanceX || Math.Abs(distanceY) >= minDistanceY)
                return Vector2.Zero;

            // Calculate and return intersection depths.
            float depthX = distanceX > 0 ? minDistanceX - distanceX : -minDistanceX - distanceX;
            // Example: A = (0, 0, 10, 10) and B = (6, 2, 10, 10) give center distances (-6, -2),
            // minimums (10, 10) and depth (-4, -8).
            float depthY = distanceY > 0 ? minDistanceY - distanceY : -minDistanceY - distanceY;
            return new Vector2(depthX, depthY);
        }

        /// <summary>
        /// Bottom is Y + Height, the first row below the rectangle; X = 10 with Width = 5 gives a
        /// center of 12.5.
        /// </summary>
        public static Vector2 GetBottomCenter(this Rectangle rect)
        {
            return new Vector2(rect.X + rect.Width / 2.0f, rect.Bottom);
        }
    }
}
