using Broker.Common.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Model;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions {
    /// <summary>
    /// Provides extension methods for various geometric shapes such as points, lines, and polygons.
    /// </summary>
    public static class GeometryExtensions {

        #region Rectangle Transformation

        /// <summary>
        /// Scales a rectangle to a new size by updating the position of one of its corners.
        /// </summary>
        /// <param name="rectangle">The original rectangle to be scaled.</param>
        /// <param name="updateIdx">The index of the corner to be updated (0-3).</param>
        /// <returns>The scaled rectangle with the specified corner updated to its new position.</returns>
        public static IList<Point> ScaleToRectangle(this IList<Point> rectangle, int updateIdx) {
            if (!rectangle.IsValid() || rectangle.Count != 4 || updateIdx < 0 || updateIdx >= 4) {
                return rectangle;
            }
            var idxOne = updateIdx == 0 ? 3 : updateIdx - 1;
            var idxTwo = updateIdx == 3 ? 0 : updateIdx + 1;
            var updatePoint = rectangle[updateIdx];
            var returnPoints = new List<Point>();
            for (var i = 0; i < 4; i++) {
                var currentPoint = rectangle[i];
                if (i == idxOne) {
                    var p = i == 0 || i == 2 ? new Point(currentPoint.X, updatePoint.Y) : new Point(updatePoint.X, currentPoint.Y);
                    returnPoints.Add(p);
                } else if (i == idxTwo) {
                    var p = i == 0 || i == 2 ? new Point(updatePoint.X, currentPoint.Y) : new Point(currentPoint.X, updatePoint.Y);
                    returnPoints.Add(p);
                } else {
                    returnPoints.Add(rectangle[i]);
                }
            }
            return returnPoints;
        }

        #endregion



        #region Polygon Geometry 

        /// <summary>
        /// Determines whether the given polygon is valid.
        /// </summary>
        /// <param name="polygonPoints">The points that define the polygon.</param>
        /// <returns>True if the polygon is valid; otherwise, false.</returns>
        /// <remarks>
        /// A polygon is considered valid if it has at least 3 points, and does not self-intersect.
        /// Self-intersection is determined by checking if each line does not intersect with siblings not adjacent to it.
        /// If an intersection is found, the polygon is considered invalid.
        /// </remarks>
        /// <example>
        /// Here we determine whether the polygon in this example is valid.
        /// <code>
        /// var points = new List<Point> { new Point(0, 0), new Point(0, 10), new Point(10, 10), new Point(10, 0) };
        /// var isPolygonValid = points.IsValidPolygon();
        /// </code>
        /// </example>

        public static bool IsValidPolygon(this IList<Point> polygonPoints) {
            if (polygonPoints == null || polygonPoints.Count < 3) {
                return false;
            }

            var lines = polygonPoints.PolygonPointsToLineModels();
            if (lines.Count < 3) {
                return false;
            }
            var siblingLines = lines.ToList();
            for (int i = 0; i <= lines.Count - 1; i++) {
                var currentLine = lines[i];
                var prevSiblingLine = GetSiblingLine(lines, currentLineIndex: i, siblingIndexOffset: -1);
                var nextSiblingLine = GetSiblingLine(lines, currentLineIndex: i, siblingIndexOffset: 1);
                siblingLines.Remove(currentLine);
                foreach (var siblingLine in siblingLines) {
                    // skip the current line
                    if (currentLine == siblingLine) { continue; }
                    if (siblingLine == prevSiblingLine ||
                        siblingLine == nextSiblingLine) {
                        // as long as the sibling line are not the same as the current line Attached on one end,
                        // or shares both end points with the current line
                        // then the lines are valid as they are attached.
                        if (ArePolygonSiblingLinesValid(currentLine, siblingLine)) {
                            continue;
                        }
                        return false;
                    }
                    // for sibling lines that are not attached, but 
                    // intersect each other, we consider the polygon
                    // input invalid.
                    else if (DoLinesIntersect(currentLine, siblingLine)) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether two line segments (defined by LineModel objects) intersect with each other.
        /// </summary>
        /// <param name="line1">The first line segment.</param>
        /// <param name="line2">The second line segment.</param>
        /// <returns>True if the line segments intersect with each other, false otherwise.</returns>
        private static bool DoLinesIntersect(LineModel line1, LineModel line2) {
            var P0 = line1.Point1;
            var P1 = line1.Point2;
            var P2 = line2.Point1;
            var P3 = line2.Point2;

            // If either line is a single point, they don't intersect.
            if ((P0.X == P1.X && P0.Y == P1.Y) || (P2.X == P3.X && P2.Y == P3.Y))
                return false;

            // Neither line is a point, so check if they share an endpoint.
            if ((P0.X == P2.X && P0.Y == P2.Y) || (P1.X == P2.X && P1.Y == P2.Y))
                return true;
            if ((P0.X == P3.X && P0.Y == P3.Y) || (P1.X == P3.X && P1.Y == P3.Y))
                return true;

            // We've eliminated duplicate endpoints.

            // Ensure that they don't intersect at locations other than the
            // start or end of each line.

            // Translate so the first line's first endpoint is the origin.
            P1.X -= P0.X; P1.Y -= P0.Y;
            P2.X -= P0.X; P2.Y -= P0.Y;
            P3.X -= P0.X; P3.Y -= P0.Y;

            // Compute line 1's length.
            var line1Length = Math.Sqrt(P1.X * P1.X + P1.Y * P1.Y);

            // Rotate the endpoints so line 1 lies along the X axis.
            var costheta = P1.X / line1Length;
            var sintheta = P1.Y / line1Length;
            double x;
            x = P2.X * costheta + P2.Y * sintheta; P2.Y = P2.Y * costheta - P2.X * sintheta; P2.X = x;
            x = P3.X * costheta + P3.Y * sintheta; P3.Y = P3.Y * costheta - P3.X * sintheta; P3.X = x;

            // If both endpoints of line 2 lie on the same side of line 1, they don't intersect.
            if (P2.Y < 0 && P3.Y < 0 || P2.Y >= 0 && P3.Y >= 0)
                return false;

            // See where the lines intersect on line 1.
            var dx = P3.X + (P2.X - P3.X) * P3.Y / (P3.Y - P2.Y);
            if (dx < 0 || dx > line1Length)
                return false;

            return true;
        }

        /// <summary>
        /// Returns a sibling line from a list of lines relative to a given line index and sibling offset.
        /// </summary>
        /// <param name="lines">List of lines representing a shape.</param>
        /// <param name="currentLineIndex">Index of the line for which to find the sibling.</param>
        /// <param name="siblingIndexOffset">Offset to the sibling index relative to the current line index.</param>
        /// <returns>Sibling line at the specified offset relative to the current line index, or null if the list of lines is null or has less than 2 lines.</returns>
        private static LineModel GetSiblingLine(IList<LineModel> lines, int currentLineIndex, int siblingIndexOffset) {
            if (lines == null || lines.Count < 2) {
                return null;
            }
            var pointAtIndex = currentLineIndex + siblingIndexOffset;
            if (pointAtIndex < 0) {
                // loop back to end
                pointAtIndex = lines.Count - 1;
            } else if (pointAtIndex > lines.Count - 1) {
                // loop back to beginning
                pointAtIndex = 0;
            }
            return lines[pointAtIndex];
        }

        /// <summary>
        /// Converts a list of polygon points into a list of lines defined by sequential points in the list.
        /// </summary>
        /// <param name="polygonPoints">A list of Point objects that defines the polygon.</param>
        /// <returns>A list of lines connecting sequential polygon points.</returns>
        private static IList<LineModel> PolygonPointsToLineModels(this IList<Point> polygonPoints) {
            IList<LineModel> result = new List<LineModel>();
            for (int i = 1; i <= polygonPoints.Count - 1; i++) {
                var p1 = polygonPoints[i - 1];
                var p2 = polygonPoints[i];
                result.Add(new LineModel(p1, p2));
            }
            if (polygonPoints.Count < 3) return result;

            var last = polygonPoints[polygonPoints.Count - 1];
            var first = polygonPoints[0];
            result.Add(new LineModel(last, first));

            return result;
        }

        /// <summary>
        /// Determines whether two lines are valid relative to each other for the purposes of defining a polygon .
        /// </summary>
        /// <remarks>
        /// Lines are considered invalid if they share both of their end points,
        /// thus defining the same busines entity twice in the points that define the polygon.
        /// </remarks>
        /// <returns>
        /// True when the sibling are not overlapping, false otherwise.
        /// </returns>
        /// <param name="currentLine"></param>
        /// <param name="siblingLine"></param>
        private static bool ArePolygonSiblingLinesValid(LineModel currentLine, LineModel siblingLine) {
            if (currentLine.Point1.Equals(siblingLine.Point1)) {
                if (currentLine.Point2.Equals(siblingLine.Point2)) return false;
            } else if (currentLine.Point1.Equals(siblingLine.Point2)) {
                if (currentLine.Point2.Equals(siblingLine.Point1)) return false;
            } else if (currentLine.Point2.Equals(siblingLine.Point1)) {
                if (currentLine.Point1.Equals(siblingLine.Point2)) return false;
            } else if (currentLine.Point2.Equals(siblingLine.Point2)) {
                if (currentLine.Point1.Equals(siblingLine.Point1)) return false;
            } else {
                return false;
            }
            return true;
        }
        #endregion


        #region point translaction

        /// <summary>
        /// Calculates the new point along a line segment between the given start and end points at a given percentage distance along the line.
        /// </summary>
        /// <param name="startPoint">The starting point of the line segment.</param>
        /// <param name="endPoint">The ending point of the line segment.</param>
        /// <param name="percentage">The percentage distance along the line segment at which to calculate the new point (between 0 and 1).</param>
        /// <returns>The new point along the line segment at the specified percentage distance.</returns>
        public static Point PointAlongLine(this Point startPoint, Point endPoint, double percentage) {
            return startPoint + (endPoint - startPoint) * percentage;
        }

        /// <summary>
        /// Moves a point towards another point by a given distance along each axis.
        /// </summary>
        /// <param name="startPoint">The point to be moved.</param>
        /// <param name="towardsPoint">The point towards which the startPoint is moved.</param>
        /// <param name="distance">The distance that the startPoint should move towards the towardsPoint.</param>
        /// <returns>A new point that is the result of moving startPoint towards the towardsPoint by the specified distance.</returns>
        public static Point MovePointTowards(this Point startPoint, Point towardsPoint, double distance) {
            return new Point(
                MoveCoordinateTowards(startPoint.X, towardsPoint.X, distance),
                MoveCoordinateTowards(startPoint.Y, towardsPoint.Y, distance));
        }

        /// <summary>
        /// Returns a new coordinate value by moving the start coordinate towards the specified towards coordinate by a given distance.
        /// </summary>
        /// <param name="startCoord">The starting coordinate value.</param>
        /// <param name="towardsCoord">The target coordinate value.</param>
        /// <param name="distance">The distance to move the start coordinate towards the target coordinate value.</param>
        /// <returns>The new coordinate value after moving the start coordinate towards the specified towards coordinate by a given distance.</returns>
        public static double MoveCoordinateTowards(this double startCoord, double towardsCoord, double distance) {
            if (towardsCoord == startCoord) {
                return startCoord;
            } else if (towardsCoord > startCoord) {
                return startCoord + distance;
            } else {
                return startCoord - distance;
            }
        }


        /// <summary>
        /// Adds the specified X and Y coordinates to a point.
        /// </summary>
        /// <param name="point">The original point.</param>
        /// <param name="x">The X-coordinate to add.</param>
        /// <param name="y">The Y-coordinate to add.</param>
        /// <returns>The updated point.</returns>
        public static Point AddToPoint(this Point point, double x, double y) {
            return new Point(point.X + x, point.Y + y);
        }
        #endregion

        #region Polygon Centroid

        /// <summary>
        /// Calculates the centroid (i.e., center) of a polygon defined by a list of points.
        /// </summary>
        /// <param name="points">The list of points defining the polygon.</param>
        /// <returns>The centroid of the polygon.</returns>
        public static Point CalculatePolygonCentroid(this IList<Point> points) {
            var center = new Point(0, 0);
            double signedArea = 0;

            // Compute the signed area of the polygon
            double x0, y0, x1, y1, a;
            int i;
            for (i = 0; i < points.Count - 1; i++) {
                x0 = points[i].X;
                y0 = points[i].Y;
                x1 = points[i + 1].X;
                y1 = points[i + 1].Y;
                a = x0 * y1 - x1 * y0;
                signedArea += a;
                center.X += (x0 + x1) * a;
                center.Y += (y0 + y1) * a;
            }

            // Wrap-around to the first vertex
            x0 = points[i].X;
            y0 = points[i].Y;
            x1 = points[0].X;
            y1 = points[0].Y;
            a = x0 * y1 - x1 * y0;
            signedArea += a;
            center.X += (x0 + x1) * a;
            center.Y += (y0 + y1) * a;

            // Compute the final centroid
            signedArea *= 0.5;
            center.X /= 6 * signedArea;
            center.Y /= 6 * signedArea;

            return center;
        }

        #endregion


        #region Polygon Convex Hull
        /// <summary>
        /// Determines whether the given set of points defines a convex quadrilateral.
        /// </summary>
        /// <param name="points">The set of 4 points to check for convex quadrilateral.</param>
        /// <returns><c>true</c> if the points define a convex quadrilateral; otherwise, <c>false</c>.</returns>
        public static bool IsSimpleConvexQuadrilateral(this IList<Point> points) {
            return (points == null || points.Count != 4) ? false : points.IsValidPolygon() && points.IsPolygonConvex();
        }
        /// <summary>
        /// Determines whether the specified set of points defines a convex polygon.
        /// </summary>
        /// <param name="points">The set of points representing a polygon.</param>
        /// <returns><c>true</c> if the points define a convex polygon; otherwise, <c>false</c>.</returns>
        public static bool IsPolygonConvex(this IList<Point> points) {
            var length = points.Count;
            //  for each set of three adjacent points, calculate the cross product of the two vectors formed by the points.
            //    if the sign of the cross product is different than the previous product, the polygon is not convex        
            bool signPos = false, signNeg = false;
            for (int i = 0; i < length; i++) {
                var pc = i;
                var pn = (pc + 1) % length;
                var pnn = (pn + 1) % length;
                var z = CrossProductLength(points[pc].X, points[pc].Y, points[pn].X, points[pn].Y, points[pnn].X, points[pnn].Y);
                if (z < 0)
                    signNeg = true;
                else if (z > 0)
                    signPos = true;
                if (signNeg && signPos)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Computes the cross product length between three points A(Ax, Ay), B(Bx, By) and C(Cx, Cy)
        /// </summary>
        /// <param name="Ax">The x-coordinate of point A.</param>
        /// <param name="Ay">The y-coordinate of point A.</param>
        /// <param name="Bx">The x-coordinate of point B.</param>
        /// <param name="By">The y-coordinate of point B.</param>
        /// <param name="Cx">The x-coordinate of point C.</param>
        /// <param name="Cy">The y-coordinate of point C.</param>
        /// <returns>The length of the cross product between the vectors BA and BC.</returns>
        public static double CrossProductLength(double Ax, double Ay, double Bx, double By, double Cx, double Cy) {
            // Get the vectors' coordinates.
            var BAx = Ax - Bx;
            var BAy = Ay - By;
            var BCx = Cx - Bx;
            var BCy = Cy - By;

            // Calculate the Z coordinate of the cross product to get the length
            return (BAx * BCy - BAy * BCx);
        }

        #endregion
    }
}
