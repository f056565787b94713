using Broker.Common.Extensions;
using System.IO;
using System.Text;

namespace Broker.Ui.Types
{
    /// <summary>
    /// Since the default SoapFormatter does not allow setting the Encoding type (UTF8 with BOM for ThreatMonitor)
    /// this special type is required.
    /// </summary>
    internal class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding _encoding;

        public StringWriterWithEncoding()
        { }

        public StringWriterWithEncoding(Encoding encoding)
        {
            if (!encoding.IsValid())
            {
                encoding = Encoding.UTF8;
            }

            _encoding = encoding;
        }

        #region Properties

        public override Encoding Encoding => _encoding ?? base.Encoding;

        #endregion Properties
    }
}
