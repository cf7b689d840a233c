// Stand-in for the Unity engine (not Unity): assets (Texture2D, Sprite, TextAsset, Material, AudioClip, Font), AssetBundle (zip format), Resources and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using LitJson;

namespace UnityEngine
{
    /// <summary>
    /// Only a few of Unity's TextureFormat members are defined here, and pixels are stored as
    /// Color32 whichever format is chosen.
    /// </summary>
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, BGRA32 = 14 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Holds RGBA pixels (row 0 = bottom, as in Unity); PNG/JPG through System.Drawing (libgdiplus under Mono).</summary>
    public sealed class Texture2D : Texture
    {
        Color32[] m_Pixels; int m_W, m_H;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// textureFormat is only stored and mipChain is ignored, so no mipmap levels ever exist,
        /// unlike Unity, where mipChain true builds a mip chain for the texture.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { format = textureFormat; Alloc(width, height); }
        void Alloc(int w, int h) { m_W = Math.Max(1, w); m_H = Math.Max(1, h); m_Pixels = new Color32[m_W * m_H]; }
        public override int width { get => m_W; set { } }
        public override int height { get => m_H; set { } }
        internal void Fill(Color32 c) { for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = c; }
        public Color32[] GetPixels32() => (Color32[])m_Pixels.Clone();
        public void SetPixels32(Color32[] colors) { if (colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height"); Array.Copy(colors, m_Pixels, m_Pixels.Length); }
        /// <summary>
        /// Apply does nothing in this stub; in Unity it uploads the pixels changed by SetPixels32
        /// to the GPU.
        /// </summary>
        public void Apply() { }

        public bool LoadImage(byte[] data) => LoadImage(data, false);
        /// <summary>
        /// markNonReadable is ignored, so the pixels stay readable through GetPixels32 afterwards;
        /// in Unity, passing true drops the CPU copy and makes the texture non-readable.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            try
            {
                using (var bmp = new System.Drawing.Bitmap(new MemoryStream(data)))
                {
                    Alloc(bmp.Width, bmp.Height);
                    for (int y = 0; y < m_H; y++)
                        for (int x = 0; x < m_W; x++) { var c = bmp.GetPixel(x, m_H - 1 - y); m_Pixels[y * m_W + x] = new Color32(c.R, c.G, c.B, c.A); }
                }
                return true;
            }
            catch (Exception e) { Debug.LogWarning("Texture2D.LoadImage: " + e.Message); return false; }
        }
        System.Drawing.Bitmap ToBitmap()
        {
            var bmp = new System.Drawing.Bitmap(m_W, m_H, PixelFormat.Format32bppArgb);
            for (int y = 0; y < m_H; y++)
                for (int x = 0; x < m_W; x++) { var c = m_Pixels[y * m_W + x]; bmp.SetPixel(x, m_H - 1 - y, System.Drawing.Color.FromArgb(c.a, c.r, c.g, c.b)); }
            return bmp;
        }
        public byte[] EncodeToJPG(int quality)
        {
            using (var bmp = ToBitmap())
            {
                var ms = new MemoryStream();
                var enc = ImageCodecInfo.GetImageEncoders().First(e => e.FormatID == ImageFormat.Jpeg.Guid);
                var ps = new EncoderParameters(1);
                ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Mathf.Clamp(quality, 1, 100));
                bmp.Save(ms, enc, ps);
                return ms.ToArray();
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) { Debug.LogError("Sprite.Create: texture is null"); return null; }
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name ?? "" };
        }
        internal static Sprite Blank(string name)
        {
            var t = new Texture2D(4, 4) { name = name }; t.Fill(new Color32(255, 255, 255, 255));
            return new Sprite { texture = t, rect = new Rect(0, 0, 4, 4), pivot = new Vector2(2, 2), name = name };
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        public TextAsset(string text, string name) : this(text) { this.name = name; }
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes ?? new byte[0]; this.name = name; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public class Font : Object { public Font(string name) { this.name = name; } }
    public class Shader : Object { }
    /// <summary>
    /// Keeps only a shader and mainTextureOffset; Unity's Material also has colors, textures,
    /// keywords and the property getters and setters, none of which exist here.
    /// </summary>
    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Vector2 mainTextureOffset { get; set; }
    }
    /// <summary>
    /// Holds no audio at all: Unity's length, samples, channels and frequency are absent from this
    /// stub.
    /// </summary>
    public sealed class AudioClip : Object
    {
    }

    /// <summary>Stand-in bundle format: a zip archive whose entries are the assets.</summary>
    public sealed class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> m_Cache = new Dictionary<string, Object>();
        string m_Path;
        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0, 0);
        /// <summary>
        /// crc and offset are ignored and the whole file is read as a zip archive, whereas Unity
        /// checks a nonzero crc against the bundle's checksum and starts reading the file at
        /// offset.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            string full = Path.GetFullPath(path);
            lock (s_Loaded)
                if (s_Loaded.Exists(b => string.Equals(b.m_Path, full, StringComparison.Ordinal)))
                { Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded."); return null; }
            byte[] data;
            try { data = File.ReadAllBytes(path); } catch (Exception e) { Debug.LogError("Unable to open archive file: " + path + " (" + e.Message + ")"); return null; }
            var ab = FromBytes(data, full);
            if (ab == null) Debug.LogError("Failed to read data for the AssetBundle '" + path + "'.");
            return ab;
        }
        static AssetBundle FromBytes(byte[] data, string path)
        {
            var ab = new AssetBundle { m_Path = path, name = path != null ? Path.GetFileName(path) : "" };
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                    foreach (var e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        using (var s = e.Open()) { var ms = new MemoryStream(); s.CopyTo(ms); ab.m_Entries[e.FullName.Replace('\\', '/')] = ms.ToArray(); }
                    }
            }
            catch (Exception) { return null; }
            lock (s_Loaded) s_Loaded.Add(ab);
            return ab;
        }
        string Match(string name)
        {
            if (name == null) return null;
            if (m_Entries.ContainsKey(name)) return name;
            foreach (var k in m_Entries.Keys)
            {
                string f = Path.GetFileName(k);
                if (string.Equals(f, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) return k;
            }
            return null;
        }
        public bool Contains(string name) => Match(name) != null;
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed) { Debug.LogError("AssetBundle has been unloaded"); return null; }
            string key = Match(name);
            if (key == null) return null;
            string ck = key + "|" + type.FullName;
            lock (m_Cache)
            {
                if (m_Cache.TryGetValue(ck, out var cached)) return cached;
                Object o = Make(key, m_Entries[key], type);
                if (o != null) m_Cache[ck] = o;
                return o;
            }
        }
        /// <summary>
        /// A Sprite request gives a blank white 4×4 placeholder whatever the entry holds, and only
        /// textures and TextAssets are built from the entry's bytes; Unity returns the asset stored
        /// in the bundle for every type, while audio clips, fonts, materials and any other type
        /// give null here.
        /// </summary>
        static Object Make(string key, byte[] bytes, Type type)
        {
            string n = Path.GetFileNameWithoutExtension(key);
            if (type == typeof(Sprite)) return Sprite.Blank(n);
            if (type == typeof(Texture2D) || type == typeof(Texture)) { var t = new Texture2D(2, 2) { name = n }; return t.LoadImage(bytes) ? t : null; }
            if (type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(bytes, n);
            return null;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) lock (m_Cache) foreach (var o in m_Cache.Values) o.m_Destroyed = true;
            lock (s_Loaded) s_Loaded.Remove(this);
            m_Destroyed = true;
        }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { AssetBundle[] all; lock (s_Loaded) all = s_Loaded.ToArray(); foreach (var b in all) b.Unload(unloadAllObjects); }
    }

    /// <summary>The game's art is not available: sprites load as blank placeholders named after the path; everything else is absent.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Sprite> s_Sprites = new Dictionary<string, Sprite>();
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || systemTypeInstance != typeof(Sprite)) return null;
            lock (s_Sprites)
            {
                if (!s_Sprites.TryGetValue(path, out var s) || s == null) s_Sprites[path] = s = Sprite.Blank(Path.GetFileName(path));
                return s;
            }
        }
    }

    /// <summary>JsonUtility rules (public and [SerializeField] fields of serializable types, missing keys keep their value) on LitJson.</summary>
    public static class JsonUtility
    {
        const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (var x = t; x != null && x != typeof(object) && x != typeof(Object); x = x.BaseType) chain.Insert(0, x);
            foreach (var x in chain)
                foreach (var f in x.GetFields(F | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            var w = new JsonWriter(sb) { PrettyPrint = prettyPrint, IndentValue = 4 };
            WriteObject(w, obj, 0);
            return sb.ToString();
        }
        static void WriteObject(JsonWriter w, object obj, int depth)
        {
            w.WriteObjectStart();
            foreach (var f in Fields(obj.GetType())) { w.WritePropertyName(f.Name); WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1); }
            w.WriteObjectEnd();
        }
        static void WriteValue(JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) { w.Write((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.Write((bool)v); return; }
            if (t == typeof(float)) { w.Write(double.Parse(((float)v).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)); return; }
            if (t == typeof(double)) { w.Write((double)v); return; }
            if (t == typeof(decimal)) { w.Write((decimal)v); return; }
            if (t == typeof(ulong)) { w.Write((ulong)v); return; }
            if (t == typeof(long) || t == typeof(uint)) { w.Write(System.Convert.ToInt64(v)); return; }
            if (t.IsPrimitive) { w.Write(System.Convert.ToInt32(v)); return; }
            if (t.IsEnum) { w.Write(System.Convert.ToInt64(v)); return; }
            if (typeof(Object).IsAssignableFrom(t)) { w.WriteObjectStart(); w.WritePropertyName("instanceID"); w.Write(v is Object o && o != null ? o.GetInstanceID() : 0); w.WriteObjectEnd(); return; }
            Type elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem != null) { w.WriteArrayStart(); if (v != null) foreach (var x in (IEnumerable)v) WriteValue(w, x, elem, depth + 1); w.WriteArrayEnd(); return; }
            if (v == null || depth > 10) { w.WriteObjectStart(); w.WriteObjectEnd(); return; }
            WriteObject(w, v, depth);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            var d = Parse(json);
            object o = typeof(Object).IsAssignableFrom(type) ? throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'") : Activator.CreateInstance(type, true);
            Populate(o, d);
            return o;
        }
        static JsonData Parse(string json)
        {
            var d = JsonMapper.ToObject(json);
            if (!d.IsObject) throw new ArgumentException("JSON must represent an object type.");
            return d;
        }
        static void Populate(object o, JsonData d)
        {
            var keys = new HashSet<string>(((IDictionary)d).Keys.Cast<string>());
            foreach (var f in Fields(o.GetType()))
            {
                if (!keys.Contains(f.Name)) continue;
                if (Convert(d[f.Name], f.FieldType, f.GetValue(o), out var v)) f.SetValue(o, v);
            }
        }
        static bool Convert(JsonData j, Type t, object current, out object v)
        {
            v = null;
            if (j == null) { if (t.IsValueType) return false; v = t == typeof(string) ? "" : null; return !typeof(Object).IsAssignableFrom(t); }
            try
            {
                if (t == typeof(string)) { v = j.IsString ? (string)j : j.ToJson(); return true; }
                if (t == typeof(bool)) { if (!j.IsBoolean) return false; v = (bool)j; return true; }
                if (t.IsEnum) { if (j.IsString) { v = Enum.Parse(t, (string)j, true); return true; } v = Enum.ToObject(t, Number(j)); return true; }
                if (t.IsPrimitive || t == typeof(decimal))
                {
                    if (!(j.IsInt || j.IsLong || j.IsDouble)) return false;
                    v = System.Convert.ChangeType(j.IsDouble ? (double)j : j.IsLong ? (long)j : (object)(int)j, t, CultureInfo.InvariantCulture);
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(t)) return false;
                if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    if (!j.IsArray) return false;
                    var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                    for (int i = 0; i < j.Count; i++) { Convert(j[i], et, null, out var x); list.Add(x ?? (et.IsValueType ? Activator.CreateInstance(et) : null)); }
                    if (!t.IsArray) { v = list; return true; }
                    var arr = Array.CreateInstance(et, list.Count); list.CopyTo(arr, 0); v = arr; return true;
                }
                if (!j.IsObject) return false;
                object o = current ?? Activator.CreateInstance(t, true);
                Populate(o, j);
                v = o; return true;
            }
            catch (Exception) { return false; }
        }
        static long Number(JsonData j) => j.IsLong ? (long)j : j.IsInt ? (int)j : j.IsDouble ? (long)(double)j : 0;
    }
}
