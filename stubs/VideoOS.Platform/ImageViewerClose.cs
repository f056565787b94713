// Stand-in for the host SDK (VideoOS.Platform.Client): the video viewer's Close; with no video here it only disconnects.
namespace VideoOS.Platform.Client;

public static class ImageViewerWpfControlClose
{
    public static void Close(this ImageViewerWpfControl viewer) => viewer.Disconnect();
}
