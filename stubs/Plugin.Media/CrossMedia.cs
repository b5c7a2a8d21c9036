// Stand-in for Plugin.Media (package Xam.Plugin.Media, not served here): the phone's camera and
// gallery. Each call asks on the console for the path of an image file, the photo taken or
// picked, and an empty answer is the user cancelling.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static Media Current { get; } = new Media();
    }

    public class Media
    {
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Ask("Camera: path of the photo taken (empty to cancel):");

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options) => Ask("Gallery: path of the photo picked (empty to cancel):");

        // Completes on another thread, as the device's picker does.
        static Task<MediaFile> Ask(string question) => Task.Run(() =>
        {
            Console.WriteLine(question);
            string path = Console.ReadLine()?.Trim();
            return string.IsNullOrEmpty(path) ? null : new MediaFile(path);
        });
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Full }

    public enum CameraDevice { Rear }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class StoreCameraMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public CameraDevice DefaultCamera { get; set; }
        public bool AllowCropping { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }
}
