namespace Broker.Common.Extensions
{
    using System;
    using System.Windows;

    public static class RectExtensions
    {
        public static Point Center(this Rect self)
        {
            var centerX = self.X + (self.Width / 2); //calculate the center x of the net rect
            var centerY = self.Y + (self.Height / 2); //calculate the center y of the net rect

            return new Point(centerX, centerY);
        }

        public static Rect AddMargin(this Rect self, int margin, Size maxSize)
        {
            var x = Math.Max(0, self.X - margin); //calculate the x so that it starts relative to the net rect and not the image - and also make sure that it doesn't overflow the image limit
            var y = Math.Max(0, self.Y - margin); //calculate the y so that it starts relative to the net rect and not the image - and also make sure that it doesn't overflow the image limit

            var width = Math.Min(self.X + self.Width + margin - x, maxSize!.Width - x); //calculate the width to include the margin in each side
            var height = Math.Min(self.Y + self.Height + margin - y, maxSize!.Height - y); //calculate the height to include the margin in each side

            return new Rect(new Point(x, y), new Size(width, height));
        }
    }
}
