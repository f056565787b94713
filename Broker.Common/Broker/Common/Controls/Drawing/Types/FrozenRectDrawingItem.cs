/*
 * Red highlight copy of a RectDrawingItem that takes its id, position and size, and flags the
 * owner with HasFrozenTwin while it lives.
 */
using System.Windows.Media;

namespace Broker.Common.Controls.Drawing.Types
{
    public class FrozenRectDrawingItem : RectDrawingItem
    {
        public FrozenRectDrawingItem(string id, RectDrawingItem owner) : base(id)
        {
            Owner = owner;
            Owner.HasFrozenTwin = true;
            Stroke = Brushes.Red;
            TopLeft = Owner.TopLeft;
            Size = Owner.Size;
        }

        public RectDrawingItem Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// The _isDisposed check clears the owner's flag only once, while base disposal still runs
        /// on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                if (disposing)
                {                    
                    Owner.HasFrozenTwin = false;
                    Owner = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
