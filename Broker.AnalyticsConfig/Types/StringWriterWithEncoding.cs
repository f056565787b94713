/*
 * A StringWriter whose Encoding property reports a chosen encoding rather than the base one, using
 * UTF-8 when the encoding passed in fails IsValid.
 */
using System.IO;
using System.Text;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Types
{
  internal class StringWriterWithEncoding : StringWriter
  {
    private readonly Encoding _encoding;

    public StringWriterWithEncoding() { }

    public StringWriterWithEncoding(Encoding encoding)
    {
      if (!encoding.IsValid())
      {
        encoding = Encoding.UTF8;
      }

      _encoding = encoding;
    }

    public override Encoding Encoding => _encoding ?? base.Encoding;
  }
}
