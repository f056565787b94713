/*
 * Gathers per-frame metadata for one tracked object and reduces it once into a summary. Append
 * records class types, colors, human and vehicle facets, the highest bag confidence, a motion mask
 * point and a normalized bounding box for each result. Calculate ranks the three most confident
 * distinct items in each category, derives the movement direction from the object item's start and
 * end centers, caches the result and clears the working storage. After Calculate, Append does
 * nothing and Calculate returns the cached result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Broker.Common.Extensions;
using Broker.Common.Services.MetadataParser.Types;
using static Broker.Common.Services.MetadataParser.Types.Const;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using VideoOS.Platform.Metadata;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types
{
    /// <summary>
    /// This class will store the information for the object stream 
    /// and will calculate the most confident values for every attribute.
    /// </summary>
    internal sealed class MetadataObjectStream
    {
        private readonly List<HumanFacetOptions> _humanFacets;
        private readonly List<ConfidenceItem<Color>> _objectColors;
        private readonly List<ConfidenceItem<ClassTypes>> _objectTypes;
        private readonly List<PositionItem> _positions;
        private readonly List<VehicleFacetOptions> _vehicleFacets;
        private double _bagConfidence;
        private CalculatedResult _calculatedResult;
        private bool _calculated;
        /// <summary>
        /// Side length of the square motion mask grid, 32 by 32 cells.
        /// </summary>
        private readonly int _maskSize = 32;
        private Directions _direction;
        /// <summary>
        /// Allocated in the constructor and handed to the result by reference in Calculate, so the
        /// result keeps the array after Clear nulls this field.
        /// </summary>
        private MaskItem[,] _mask;
        /// <summary>
        /// Supplies the start and end observations that UpdateDirection compares.
        /// </summary>
        private MetadataObjectItem _objectItem;

        /// <summary>
        /// Intialize a new instance of the <see cref="MetadataObjectStream"/>
        /// </summary>
        /// <param name="objectItem">the object item to stream</param>
        public MetadataObjectStream(MetadataObjectItem objectItem)
        {
            _objectTypes = new List<ConfidenceItem<ClassTypes>>();
            _objectColors = new List<ConfidenceItem<Color>>();
            _humanFacets = new List<HumanFacetOptions>();
            _vehicleFacets = new List<VehicleFacetOptions>();
            _positions = new List<PositionItem>();
            _objectItem = objectItem;
            _mask = new MaskItem[_maskSize, _maskSize];
        }

        /// <summary>
        /// Append a new object to the object stream
        /// </summary>
        /// <param name="result">the meta data search result to append</param>
        public void Append(MetadataSearchResult result)
        {
            // Once calculated, the storage has been cleared and the result cached, so new data
            // would never reach the output.
            if (_calculated)
            {
                return;
            }

            // Exactly one class-type entry is added per result, so this list's count later becomes
            // FramesAnalyzed.
            _objectTypes.Add(result.MetadataObject.ClassType);
            _objectColors.AddRange(result.MetadataObject.Colors);
            _humanFacets.Add(result.MetadataObject.HumanFacets);
            _vehicleFacets.Add(result.MetadataObject.VehicleFacets);
            // Keeps the highest bag confidence seen across frames, starting from 0.
            _bagConfidence = Math.Max(_bagConfidence, result.MetadataObject.HumanFacets.BagConfidence);
            UpdateMotionMask(result);
            AppendPosition(result);
        }

        /// <summary>
        /// Calculate the <see cref="MetadataObjectStream"/> 
        /// </summary>
        /// <returns><see cref="CalculatedResult"/></returns>
        public CalculatedResult Calculate()
        {
            if (_calculated)
            {
                return _calculatedResult;
            }

            // Sorting descending before GroupBy puts each item's highest-confidence entry first in
            // its group, and groups keep that order, so Take(3) yields up to three distinct items
            // by best confidence; for example Human 0.9, Car 0.8, Human 0.7 gives Human 0.9 and
            // Car 0.8.
            var objectTypes = _objectTypes.OrderByDescending(x => x.Confidence).GroupBy(x => x.Item).Select(x => x.First()).Take(3);
            var objectColors =
                _objectColors.OrderByDescending(x => x.Confidence).GroupBy(x => x.Item).Select(x => x.First()).Take(3);
            var topColors = _humanFacets.SelectMany(x => x.TopColors).OrderByDescending(x => x.Confidence).GroupBy(x => x.Item).Select(x => x.First()).Take(3);
            var bottomColors = _humanFacets.SelectMany(x => x.BottomColors).OrderByDescending(x => x.Confidence).GroupBy(x => x.Item).Select(x => x.First()).Take(3);
            // Entries failing IsValid are dropped before ranking, so they can't take one of the
            // three slots.
            var vehicleTypes = _vehicleFacets.SelectMany(x => x.VehicleTypes).Where(x => x.IsValid()).OrderByDescending(x => x.Confidence).GroupBy(x => x.Item).Select(x => x.First()).Take(3);
            // Must run before the result is built because the result reads _direction.
            UpdateDirection();
            _calculatedResult = new CalculatedResult
            {
                BagConfidence = _bagConfidence,
                Direction = _direction,
                Mask = _mask,
                ObjectTypes = [.. objectTypes],
                TopColors = [.. topColors],
                BottomColors = [.. bottomColors],
                ObjectColors = [.. objectColors],
                VehicleTypes = [.. vehicleTypes],
                FramesAnalyzed = (uint)_objectTypes.Count,
                Positions = [.. _positions]
            };

            // The flag is set before Clear, and the spread expressions above copied the lists into
            // new collections, so clearing does not empty the cached result.
            _calculated = true;
            Clear();

            return _calculatedResult;
        }

        /// <summary>
        /// clear internal storage.
        /// </summary>
        public void Clear()
        {
            _objectTypes.Clear();
            _objectColors.Clear();
            _humanFacets.Clear();
            _vehicleFacets.Clear();
            _positions.Clear();
            _bagConfidence = 0;
            // Only the field is reset; the cached result already holds the computed direction.
            _direction = Directions.Unknown;
            _mask = null;
            _objectItem = null;
        }

        private void UpdateMotionMask(MetadataSearchResult newerResult)
        {
            // The center of gravity is mapped through the frame's translate and scale before being
            // stamped into the mask with the result's time.
            var center = newerResult.MetadataObject.CenterOfGravity.ScaleAndTranslatePoint(
                newerResult.MetadataObject.Frame.Translate, newerResult.MetadataObject.Frame.Scale);
            Const.AddOnvifPointToMask(center, newerResult.UtcTime, _mask);
        }

        private void AppendPosition(MetadataSearchResult newerResult)
        {
            // translate the bounding box to a normalized rectangle
            var topLeft = newerResult.MetadataObject.BoundingBox.TopLeft.OnvifToNormalizedPoint(
                newerResult.MetadataObject.Frame.Translate, newerResult.MetadataObject.Frame.Scale);

            var bottomRight = newerResult.MetadataObject.BoundingBox.BottomRight.OnvifToNormalizedPoint(
                newerResult.MetadataObject.Frame.Translate, newerResult.MetadataObject.Frame.Scale);

            // The Rect constructor taking two points spans them whatever their order, so a flipped
            // box still gives a non-negative width and height.
            var rectangle = new Rect(topLeft, bottomRight);

            // One position is recorded per appended result, in append order.
            _positions.Add(new PositionItem(new DateTimeOffset(newerResult.UtcTime), rectangle));
        }

        private void UpdateDirection()
        {
            var start = _objectItem.ObjectStart.MetadataObject.CenterOfGravity.OnvifToNormalizedPoint(
                _objectItem.ObjectStart.MetadataObject.Frame.Translate,
                _objectItem.ObjectStart.MetadataObject.Frame.Scale);

            var end = _objectItem.ObjectEnd.MetadataObject.CenterOfGravity.OnvifToNormalizedPoint(
                _objectItem.ObjectEnd.MetadataObject.Frame.Translate,
                _objectItem.ObjectEnd.MetadataObject.Frame.Scale);

            var deltaX = end.X - start.X;
            var deltaY = end.Y - start.Y;

            // Dead zone of 0.05 in normalized units on both axes, for example dx 0.03 and dy
            // -0.04, leaves the direction at its current value, Unknown unless set before.
            if (Math.Abs(deltaX) < 0.05 && Math.Abs(deltaY) < 0.05)
            {
                return;
            }

            // Atan2 returns -180 to 180 degrees, which is shifted into 0 to 360. With Y growing
            // downward, dx 0.1 and dy 0.1 gives 45, which is DownRight, and dx 0 and dy -0.2 gives
            // -90, then 270, which is Up.
            double angle = Math.Atan2(deltaY, deltaX) * (180 / Math.PI);
            if (angle < 0) 
                angle += 360;

            // Eight 45-degree sectors are centered on the compass directions, and each boundary
            // angle falls into the lower sector, so exactly 22.5 counts as Right and 67.5 as
            // DownRight.
            if (angle is > 337.5 or <= 22.5)
            {
                _direction = Directions.Right;
            } else if (angle is > 22.5 and <= 67.5)
            {
                _direction = Directions.DownRight;
            } else if (angle is > 67.5 and <= 112.5)
            {
                _direction = Directions.Down;
            } else if (angle is > 112.5 and <= 157.5)
            {
                _direction = Directions.DownLeft;
            } else if (angle is > 157.5 and <= 202.5)
            {
                _direction = Directions.Left;
            } else if (angle is > 202.5 and <= 247.5)
            {
                _direction = Directions.UpLeft;
            } else if (angle is > 247.5 and <= 292.5)
            {
                _direction = Directions.Up;
            } else if (angle is > 292.5 and <= 337.5)
            {
                _direction = Directions.UpRight;
            }
        }

        /// <summary>
        /// Describes the objects movement
        /// </summary>
        public enum Directions
        {
            /// <summary>
            /// Not calculated or insufficient motion threshold breach
            /// </summary>
            Unknown,
            /// <summary>
            /// Left
            /// </summary>
            Left,
            /// <summary>
            /// Left and up
            /// </summary>
            UpLeft,
            /// <summary>
            /// Up
            /// </summary>
            Up,
            /// <summary>
            /// Right and up
            /// </summary>
            UpRight,
            /// <summary>
            /// Right
            /// </summary>
            Right,
            /// <summary>
            /// Right and down
            /// </summary>
            DownRight,
            /// <summary>
            /// Down
            /// </summary>
            Down,
            /// <summary>
            /// Down and left
            /// </summary>
            DownLeft,
        }
    }
}
