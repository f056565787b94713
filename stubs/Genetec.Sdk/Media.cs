// Stand-in for the host SDK (Genetec.Sdk): a live source that passes on frames sent to the stand-in Camera.
using System;
using System.Drawing;
using Genetec.Sdk.Entities;

namespace Genetec.Sdk.Media
{
    public class AudioVideoSourceFilter : IDisposable
    {
        private Camera _camera;
        private bool _playing;

        public event UnhandledExceptionEventHandler UnhandledException;
        public event EventHandler<FrameDecodedEventArgs> FrameDecoded;

        public void Initialize(IEngine engine, Guid cameraId)
        {
            _camera = engine.GetEntity(cameraId) as Camera ?? throw new ArgumentException($"No camera {cameraId}");
        }

        public void PlayLive()
        {
            if (_playing) return;
            _playing = true;
            // PlayLive only subscribes to the camera's LiveFrame event, so no frame arrives until
            // something calls Camera.SendLiveFrame, whereas the SDK's filter starts a live stream
            // from the system.
            _camera.LiveFrame += OnLiveFrame;
        }

        public void Stop()
        {
            if (!_playing) return;
            _playing = false;
            _camera.LiveFrame -= OnLiveFrame;
        }

        public void Dispose() => Stop();

        private void OnLiveFrame(Bitmap frame)
        {
            try
            {
                FrameDecoded?.Invoke(this, new FrameDecodedEventArgs(new DecodedFrameContent(new Bitmap(frame))));
            }
            catch (Exception e)
            {
                UnhandledException?.Invoke(this, new UnhandledExceptionEventArgs(e, false));
            }
        }
    }

    public class FrameDecodedEventArgs : EventArgs
    {
        public FrameDecodedEventArgs(DecodedFrameContent content) => DecodedFrameContent = content;

        public DecodedFrameContent DecodedFrameContent { get; }
    }

    public class DecodedFrameContent : IDisposable
    {
        private readonly Bitmap _bitmap;

        public DecodedFrameContent(Bitmap bitmap) => _bitmap = bitmap;

        public bool IsDisposed { get; private set; }

        public DecodedBitmap GetBitmap() => new(new Bitmap(_bitmap));

        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            _bitmap.Dispose();
        }
    }

    public class DecodedBitmap : IDisposable
    {
        public DecodedBitmap(Bitmap bitmap) => Bitmap = bitmap;

        public Bitmap Bitmap { get; }

        public void Dispose() => Bitmap.Dispose();
    }
}
