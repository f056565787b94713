/*
 * Rectangle shape item that also carries an image; Source changes are raised through SetProperty.
 */
using System.Windows.Media;

namespace Broker.Common.Controls.Drawing.Types
{
    public class ImageShapeItem : RectShapeItem
    {
        private ImageSource _source;

        public ImageShapeItem(string id) : base(id)
        {            
        }

        public ImageSource Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }
    }
}
