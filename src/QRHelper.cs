/*
 * Converts between text and QR images with ZXing.Net: GetQRTexturn encodes text into a square
 * black-on-white Texture2D, and DecodeQR reads a Texture2D back to text or null. Both flip rows,
 * because Unity textures store the bottom row first while ZXing works top row first, so a
 * generated texture decodes the right way up.
 */
using System.Collections.Generic;
using UnityEngine;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

/// <summary>
/// 二维码工具：生成二维码图片，读取图片中的二维码 (ZXing.Net)
/// </summary>
public static class QRHelper
{
    /// <summary>
    /// 生成指定宽高的二维码图片 (黑码白底)。文字为空时给一张白图，从不返回 null。
    /// Texture rows run bottom-up as in Unity, so the matrix's top row is the texture's last row.
    /// </summary>
    public static Texture2D GetQRTexturn(string text, int size)
    {
        // A non-positive size falls back to 256 pixels instead of making an empty texture.
        if (size <= 0)
            size = 256;
        Texture2D tex = new Texture2D(size, size);
        Color32[] pixels = new Color32[size * size];
        Color32 white = new Color32(255, 255, 255, 255), black = new Color32(0, 0, 0, 255);
        BitMatrix matrix = null;
        if (!string.IsNullOrEmpty(text))
        {
            var hints = new Dictionary<EncodeHintType, object>
            {
                { EncodeHintType.CHARACTER_SET, "UTF-8" },
                { EncodeHintType.MARGIN, 1 },
            };
            // When size is too small for the code, ZXing returns a larger matrix, and the loop
            // below keeps only its top size-by-size part.
            matrix = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, size, size, hints);
        }
        for (int y = 0; y < size; y++)
        {
            for (int x = 0; x < size; x++)
            {
                // Pixels outside the matrix, and every pixel when text is empty, stay white.
                bool dark = matrix != null && x < matrix.Width && y < matrix.Height && matrix[x, y];
                // With size 256, matrix row 0 (the top) lands at index 255*256+x, the texture's
                // last row, which Unity draws at the top.
                pixels[(size - 1 - y) * size + x] = dark ? black : white;
            }
        }
        tex.SetPixels32(pixels);
        tex.Apply();
        return tex;
    }

    /// <summary>
    /// 读取图片中的二维码文字；没有可读的二维码时返回 null。
    /// </summary>
    public static string DecodeQR(Texture2D tex)
    {
        // A null or empty texture gives null without calling ZXing.
        if (tex == null || tex.width <= 0 || tex.height <= 0)
            return null;
        int w = tex.width, h = tex.height;
        Color32[] pixels = tex.GetPixels32();
        byte[] rgba = new byte[w * h * 4];
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                // With h 480, rgba row 0 comes from texture row 479, giving the top-down order
                // RGBLuminanceSource expects.
                Color32 c = pixels[(h - 1 - y) * w + x];
                int i = (y * w + x) * 4;
                rgba[i] = c.r;
                rgba[i + 1] = c.g;
                rgba[i + 2] = c.b;
                rgba[i + 3] = c.a;
            }
        }
        var reader = new BarcodeReaderGeneric();
        reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE };
        reader.Options.TryHarder = true;
        reader.Options.CharacterSet = "UTF-8";
        Result result = reader.Decode(new RGBLuminanceSource(rgba, w, h, RGBLuminanceSource.BitmapFormat.RGBA32));
        // 约百分之一的二维码 (看内容) ZXing 的定位找不到；整张图就是二维码时 (生成的图)，按纯码再读一次
        if (result == null)
        {
            // PureBarcode skips locating the code and assumes the image holds only the code and
            // its margin.
            reader.Options.PureBarcode = true;
            result = reader.Decode(new RGBLuminanceSource(rgba, w, h, RGBLuminanceSource.BitmapFormat.RGBA32));
        }
        return result == null ? null : result.Text;
    }
}
