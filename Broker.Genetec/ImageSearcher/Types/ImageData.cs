/*
 * Pairs a search request with the image bytes found for it.
 */
namespace Broker.Genetec.Services.ImageSearcher.Types;

/// <summary>
/// Record equality compares Image by array reference, not contents.
/// </summary>
public record ImageData(VideoObject VideoObject, byte[] Image);
