// Stand-in for the phone's photo album (not a device): the picked image is a Texture2D a test sets, or an image file named by a setting.
using System;
using UnityEngine;

namespace Devices
{
    public static class PhotoAlbum
    {
        /// <summary>The image the user picks next (a test sets it); when null, PickedFile is read.</summary>
        public static Texture2D Picked;

        /// <summary>An image file (PNG/JPG/BMP) the user picks; default from the GAME_ALBUM_IMAGE environment variable.</summary>
        public static string PickedFile = Environment.GetEnvironmentVariable("GAME_ALBUM_IMAGE");

        /// <summary>How many times the album was opened.</summary>
        public static int Opened;

        /// <summary>Opens the album; returns the picked image, or null when the user cancels (nothing to pick).</summary>
        public static Texture2D Pick()
        {
            Opened++;
            return Picked ?? ImageFiles.Load(PickedFile);
        }
    }
}
