// Stand-in for the phone's camera (not a device): its frames are a Texture2D a test hands it, or an image file named by a setting.
using System;
using System.IO;
using UnityEngine;

namespace Devices
{
    public static class DeviceCamera
    {
        /// <summary>What the camera sees (a test may set it); when null, ImageFile is read.</summary>
        public static Texture2D Frame;

        /// <summary>An image file (PNG/JPG/BMP) the camera sees; default from the GAME_CAMERA_IMAGE environment variable.</summary>
        public static string ImageFile = Environment.GetEnvironmentVariable("GAME_CAMERA_IMAGE");

        public static bool IsPlaying { get; private set; }

        public static void Play() => IsPlaying = true;

        public static void Stop() => IsPlaying = false;

        /// <summary>The current frame while the camera plays, else null.</summary>
        public static Texture2D GetFrame()
        {
            if (!IsPlaying)
                return null;
            return Frame ?? ImageFiles.Load(ImageFile);
        }
    }

    /// <summary>Reads an image file into a Texture2D (the engine's LoadImage), cached per file and write time.</summary>
    static class ImageFiles
    {
        static string s_Key;
        static Texture2D s_Tex;

        public static Texture2D Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            string key = path + "|" + File.GetLastWriteTimeUtc(path).Ticks;
            if (key != s_Key)
            {
                var tex = new Texture2D(2, 2);
                s_Tex = tex.LoadImage(File.ReadAllBytes(path)) ? tex : null;
                s_Key = key;
            }
            return s_Tex;
        }
    }
}
