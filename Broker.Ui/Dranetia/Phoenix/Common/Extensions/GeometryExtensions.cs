/*
 * Checks and measures polygons given as ordered lists of WPF points, where the last point joins
 * back to the first. IsValidPolygon turns the points into a closed ring of edges and tests each
 * unordered pair of edges once: neighbouring edges must share exactly one endpoint, and all other
 * pairs must neither cross nor touch at an endpoint. IsSimpleConvexQuadrilateral combines that
 * check with IsPolygonConvex, which compares the turn direction at every vertex through
 * CrossProductLength. The remaining helpers interpolate or step points and compute the
 * area-weighted centroid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Model;

namespace Dranetia.Phoenix.Common.Extensions
{
    public static class GeometryExtensions
    {
        /// <summary>
        /// Returns false for null or fewer than three points. Each edge is compared only with edges
        /// not yet processed, and the first failing pair makes the whole polygon invalid: a bow-tie
        /// (0,0),(2,2),(2,0),(0,2) fails because its first and third edges cross at (1,1).
        /// </summary>
        public static bool IsValidPolygon(this IList<Point> polygonPoints)
        {
            if (polygonPoints == null || polygonPoints.Count < 3)
                return false;

            var decomposedLines = polygonPoints.PolygonPointsToLineModels();

            if (decomposedLines.Count < 3)
                return false;

            // A separate copy lets processed edges be removed while decomposedLines keeps its
            // indices for the sibling lookups.
            var unprocessedLines = decomposedLines.ToList();

            for (var lineIndex = 0; lineIndex <= decomposedLines.Count - 1; lineIndex++)
            {
                var currentLine = decomposedLines[lineIndex];
                // Neighbours wrap around the ring, so the first edge's previous sibling is the
                // closing edge.
                var previousSiblingLine = decomposedLines.GetSiblingLine(lineIndex, -1);
                var nextSiblingLine = decomposedLines.GetSiblingLine(lineIndex, 1);

                unprocessedLines.Remove(currentLine);  // this keeps us from processing a polygon-defined pair of intersecting lines more than once

                foreach (var line in unprocessedLines)
                {
                    if(ReferenceEquals(currentLine, line))
                        continue;

                    // Neighbouring edges always share a vertex, which DoLinesIntersect would
                    // report as an intersection, so they get the sibling test instead; in a
                    // triangle every other edge is a neighbour.
                    if (ReferenceEquals(line, previousSiblingLine) || ReferenceEquals(line, nextSiblingLine))
                    {
                        if (currentLine.ArePolygonSiblingLinesValid(line))
                            continue;
                        return false;
                    }
                    
                    if (DoLinesIntersect(currentLine, line))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares coordinates exactly. A zero-length segment never intersects, and a shared
        /// endpoint always counts. Otherwise line2 is translated and rotated so line1 lies on the
        /// positive X axis from 0 to distance, and line2 crosses when its endpoints lie on opposite
        /// sides of that axis and it meets the axis within that span: line1 (0,0)-(4,0) and line2
        /// (2,-1)-(2,1) give Y values -1 and 1 and posAtX 2, so true. The points are local struct
        /// copies, so the line models stay unchanged.
        /// </summary>
        private static bool DoLinesIntersect(LineModel line1, LineModel line2)
        {
            var line1Point1 = line1.Point1;
            var line1Point2 = line1.Point2;
            var line2Point1 = line2.Point1;
            var line2Point2 = line2.Point2;

            if (line1Point1.X == line1Point2.X && line1Point1.Y == line1Point2.Y ||
                line2Point1.X == line2Point2.X && line2Point1.Y == line2Point2.Y)
                return false;
            if (line1Point1.X == line2Point1.X && line1Point1.Y == line2Point1.Y ||
                line1Point2.X == line2Point1.X && line1Point2.Y == line2Point1.Y)
                return true;
            if (line1Point1.X == line2Point2.X && line1Point1.Y == line2Point2.Y ||
                line1Point2.X == line2Point2.X && line1Point2.Y == line2Point2.Y)
                return true;

            line1Point2.X -= line1Point1.X;
            line1Point2.Y -= line1Point1.Y;
            line2Point1.X -= line1Point1.X;
            line2Point1.Y -= line1Point1.Y;
            line2Point2.X -= line1Point1.X;
            line2Point2.Y -= line1Point1.Y;
            var distance = Math.Sqrt(line1Point2.X * line1Point2.X + line1Point2.Y * line1Point2.Y);
            var cos = line1Point2.X / distance;
            var sin = line1Point2.Y / distance;
            var newX = line2Point1.X * cos + line2Point1.Y * sin;
            line2Point1.Y = line2Point1.Y * cos - line2Point1.X * sin;
            line2Point1.X = newX;
            newX = line2Point2.X * cos + line2Point2.Y * sin;
            line2Point2.Y = line2Point2.Y * cos - line2Point2.X * sin;
            line2Point2.X = newX;
            // A Y of zero counts as the non-negative side, so collinear segments, whose Y values
            // are both zero after rotation, are never reported as crossing here.
            if (line2Point1.Y < 0 && line2Point2.Y < 0 || line2Point1.Y >= 0 && line2Point2.Y >= 0)
                return false;
            //it spans.  where crossing the x axis is
            double posAtX = line2Point2.X + (line2Point1.X - line2Point2.X) * line2Point2.Y / (line2Point2.Y - line2Point1.Y);
            if (posAtX < 0 || posAtX > distance)
                return false;
            return true;
        }

        /// <summary>
        /// Returns null for fewer than two lines. An index past either end moves to the opposite
        /// end rather than being taken modulo, which gives the ring neighbour for the offsets of
        /// one used here.
        /// </summary>
        private static LineModel GetSiblingLine(this IList<LineModel> lines, int currentLineIndex, int siblingIndexOffset)
        {
            if (lines == null || lines.Count < 2)
                return null;
            
            var siblingIndex = currentLineIndex + siblingIndexOffset;

            if (siblingIndex < 0)
                siblingIndex = lines.Count - 1;
            else if (siblingIndex > lines.Count - 1)
                siblingIndex = 0;

            return lines[siblingIndex];
        }

        /// <summary>
        /// n points give n edges, the last running from the final point back to the first; two
        /// points give a single edge.
        /// </summary>
        private static IList<LineModel> PolygonPointsToLineModels(this IList<Point> polygonPoints)
        {
            IList<LineModel> lines = new List<LineModel>();
            for (var i = 1; i <= polygonPoints.Count - 1; i++)
            {
                var point1 = polygonPoints[i - 1];
                var point2 = polygonPoints[i];
                lines.Add(new LineModel(point1, point2));
            }

            //check for the polygon to line
            if (polygonPoints.Count >= 3)
            {
                var firstPoint = polygonPoints[polygonPoints.Count - 1];
                var lastPoint = polygonPoints[0];
                lines.Add(new LineModel(firstPoint, lastPoint));
            }
            return lines;
        }

        /// <summary>
        /// True only when the two edges share exactly one endpoint; sharing none, or both as the
        /// same segment in either direction (as points A, B, A produce), gives false.
        /// </summary>
        private static bool ArePolygonSiblingLinesValid(this LineModel currentLine, LineModel siblingLine)
        {
            if (currentLine.Point1.Equals(siblingLine.Point1))
            {
                if (currentLine.Point2.Equals(siblingLine.Point2))
                    return false;
            }
            else if (currentLine.Point1.Equals(siblingLine.Point2))
            {
                if (currentLine.Point2.Equals(siblingLine.Point1))
                    return false;
            }
            else if (currentLine.Point2.Equals(siblingLine.Point1))
            {
                if (currentLine.Point1.Equals(siblingLine.Point2))
                    return false;
            }                
            else if (currentLine.Point2.Equals(siblingLine.Point2))
            {
                if (currentLine.Point1.Equals(siblingLine.Point1))
                    return false;
            } 
            else
                return false;

            return true;
        }

        /// <summary>
        /// Linear interpolation: 0 gives the start, 1 the end, and values outside that extrapolate;
        /// (0,0) to (10,4) at 0.25 gives (2.5,1).
        /// </summary>
        public static Point PointAlongLine(this Point startPoint, Point endPoint, double percentage)
        {
            return startPoint + ((endPoint - startPoint) * percentage);
        }

        /// <summary>
        /// Each axis moves by the full distance on its own and does not stop at the target
        /// coordinate, so (0,0) towards (1,5) by 2 gives (2,2).
        /// </summary>
        public static Point MovePointTowards(this Point startPoint, Point towardsPoint, double distance)
        {
            return new Point(startPoint.X.MoveCoordinateTowards(towardsPoint.X, distance), startPoint.Y.MoveCoordinateTowards(towardsPoint.Y, distance));
        }

        public static double MoveCoordinateTowards(this double startCoord, double towardsCoord, double distance)
        {
            if (towardsCoord == startCoord)
                return startCoord;           
            if (towardsCoord > startCoord)
                return startCoord + distance;
            return startCoord - distance;
        }

        public static Point AddToPoint(this Point point, double x, double y)
        {
            return new Point(point.X + x, point.Y + y);
        }

        /// <summary>
        /// Determines the center location of a polygonal area bounded by the list of points
        /// supplied in the order they should be connected (See http://bit.ly/1DBqfs1).
        /// </summary>
        /// <param name="points">a list of points describing the vertices of a closed polygon in the order they should be connected</param>
        public static Point CalculatePolygonCentroid(this IList<Point> points)
        {
            // Shoelace sums over every edge divided by six times the signed area, so either
            // winding order gives the same point. Square (0,0),(2,0),(2,2),(0,2): edge terms 0, 4,
            // 4, 0 give area 4 and sums of 24, so the centroid is (1,1). An empty list throws on
            // points[0]; zero area divides by zero.
            var signedArea = 0.0;
            var centroid = new Point(0, 0);

            double x0, y0, x1, y1, twoTimesSignedTriangleArea;
            int i;
            for (i = 0; i < points.Count - 1; i++)
            {
                x0 = points[i].X; y0 = points[i].Y;
                x1 = points[i+1].X; y1 = points[i+1].Y;
                twoTimesSignedTriangleArea = x0 * y1 - x1 * y0;
                signedArea += twoTimesSignedTriangleArea;
                centroid.X += (x0 + x1) * twoTimesSignedTriangleArea;
                centroid.Y += (y0 + y1) * twoTimesSignedTriangleArea;
            }
            // The loop leaves i at the last index, so this adds the closing edge.
            x0 = points[i].X; y0 = points[i].Y;
            x1 = points[0].X; y1 = points[0].Y;
            twoTimesSignedTriangleArea = x0 * y1 - x1 * y0;
            signedArea += twoTimesSignedTriangleArea;
            centroid.X += (x0 + x1) * twoTimesSignedTriangleArea;
            centroid.Y += (y0 + y1) * twoTimesSignedTriangleArea;

            signedArea *= 0.5;
            centroid.X /= (6 * signedArea);
            centroid.Y /= (6 * signedArea);

            return centroid;
        }

        /// <summary>
        /// True only for exactly four points forming a ring that neither crosses itself nor changes
        /// turn direction.
        /// </summary>
        public static bool IsSimpleConvexQuadrilateral(this IList<Point> points)
        {
            if (points == null || points.Count != 4)
                return false;

            bool isValidPolygon = points.IsValidPolygon();
            if (!isValidPolygon)
                return false;

            bool isPolygonConvex = points.IsPolygonConvex();
            return isPolygonConvex;
        }

        /// <summary>
        /// Convex when every non-zero cross product at consecutive vertex triples, wrapping round,
        /// has the same sign; zero (collinear) turns are ignored and fewer than three points return
        /// true. Turn direction alone lets a self-crossing star pass, which is why
        /// IsSimpleConvexQuadrilateral runs IsValidPolygon first.
        /// </summary>
        public static bool IsPolygonConvex(this IList<Point> points)
        {
            bool gotPositive = false;
            bool gotNegative = false;

            int numPoints = points.Count;

            int B, C;
            for (int A = 0; A < numPoints; A++)
            {
                B = (A + 1) % numPoints;
                C = (B + 1) % numPoints;

                var crossProductLength = CrossProductLength(points[A].X, points[A].Y, points[B].X, points[B].Y, points[C].X, points[C].Y);
                if (crossProductLength < 0)
                    gotNegative = true;
                else if (crossProductLength > 0)
                    gotPositive = true;

                if (gotPositive && gotNegative)
                    return false;
            }

            return true; // Convex Polygon
        }


        /// <summary>
        /// Z component of (A - B) x (C - B), whose sign gives the turn at B: A(0,0), B(1,0), C(1,1)
        /// gives -1.
        /// </summary>
        public static double CrossProductLength(double Ax, double Ay,
            double Bx, double By, double Cx, double Cy)
        {
            // Get the vectors' coordinates.
            double BAx = Ax - Bx;
            double BAy = Ay - By;
            double BCx = Cx - Bx;
            double BCy = Cy - By;
            
            // Calculate the Z coordinate of the cross product.
            return (BAx * BCy - BAy * BCx);
        }
    }
}
