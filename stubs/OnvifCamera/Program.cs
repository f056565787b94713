// Stand-in camera (no device here): runs one camera on 127.0.0.1 until Enter is pressed.
using System;

namespace OnvifCamera
{
    internal static class Program
    {
        /// <summary>OnvifCamera [Unity|Welneria] [port]; the camera's device service is http://127.0.0.1:port/onvif/device_service.</summary>
        private static void Main(string[] args)
        {
            var kind = args.Length > 0 ? args[0] : "Unity";
            var port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            using var server = new OnvifCameraServer(new CameraModel(kind), port);
            Console.WriteLine($"{kind} camera on http://127.0.0.1:{port}/onvif/device_service; Enter stops it.");
            Console.ReadLine();
        }
    }
}
