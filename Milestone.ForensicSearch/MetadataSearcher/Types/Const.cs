using Broker.Common.Extensions;
using System;
using System.Windows;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types
{
    internal static class Const
    {
        // Onvif coordinate system (-1 to +1, (0, 0) in the middle of the image, top left (-1, 1))
        // Map Onvif points to 3 rows x 5 columns mask
        // Example channel, (0, 0) -> column 2, row 1 (0 index) -> _mask[1, 2]
        public static void AddOnvifPointToMask(Point point, DateTimeOffset dateTime, MaskItem[,] mask)
        {
            if (!mask.IsValid() || mask.Length <= 0)
                return;

            var rows = mask.GetLength(0);
            var columns = mask.GetLength(1);

            var row = Math.Min(rows - 1, (int)((1 - point.Y) * rows / 2));
            var column = Math.Min(columns - 1, (int)((point.X + 1) * columns / 2));
            mask[row, column].Crossed = true;
            mask[row, column].CrossedAt = dateTime;
        }
    }
}
