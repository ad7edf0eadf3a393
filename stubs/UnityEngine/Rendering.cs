// Stand-in for the Unity engine: textures with real pixels, sprites, renderers, cameras, lights,
// particle systems, animators and audio. Nothing is drawn and no sound is played: renderers, cameras,
// lights, particle systems and animators keep what is set on them; an AudioSource plays a clip for
// its length in game time.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum SpriteMeshType { FullRect, Tight }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		int w, h;

		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public override int width { get { return w; } set { } }
		public override int height { get { return h; } set { } }
		public bool Resize(int width, int height) { w = width; h = height; pixels = new Color[width * height]; return true; }

		/// <summary>
		/// Out-of-range coordinates are always clamped, whatever wrapMode says. Unity repeats them
		/// under Repeat, the default: on a 4-wide texture, x = -1 reads column 0 here but column 3
		/// in Unity.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int bw, int bh)
		{
			var r = new Color[bw * bh];
			for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void SetPixels(int x, int y, int bw, int bh, Color[] colors)
		{
			for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, colors[j * bw + i]);
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		/// <summary>PNG, 8-bit RGBA, rows top first.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++) { Color32 c = pixels[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new MemoryStream();
			WriteBE(ihdr, w); WriteBE(ihdr, h); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", ihdr.ToArray());
			Chunk(png, "IDAT", Zlib(raw.ToArray()));
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>No JPEG encoder here: the same PNG bytes.</summary>
		public byte[] EncodeToJPG() { return EncodeToPNG(); }

		/// <summary>Reads a PNG written by EncodeToPNG (8-bit RGBA, filter 0) and takes its size and pixels.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 33) return false;
			int pos = 8;
			var idat = new MemoryStream();
			int nw = 0, nh = 0;
			while (pos + 8 <= data.Length)
			{
				int len = ReadBE(data, pos);
				string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				if (type == "IHDR") { nw = ReadBE(data, pos + 8); nh = ReadBE(data, pos + 12); }
				if (type == "IDAT") idat.Write(data, pos + 8, len);
				pos += 12 + len;
			}
			Resize(nw, nh);
			var inflated = new MemoryStream();
			using (var z = new DeflateStream(new MemoryStream(idat.ToArray(), 2, (int)idat.Length - 2), CompressionMode.Decompress)) z.CopyTo(inflated);
			byte[] raw = inflated.ToArray();
			for (int y = 0; y < nh; y++)
				for (int x = 0; x < nw; x++)
				{
					int i = y * (nw * 4 + 1) + 1 + x * 4;
					if (i + 3 < raw.Length) pixels[(nh - 1 - y) * nw + x] = new Color32(raw[i], raw[i + 1], raw[i + 2], raw[i + 3]);
				}
			return true;
		}

		static void WriteBE(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static int ReadBE(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
		static void Chunk(Stream s, string type, byte[] body)
		{
			byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
			WriteBE(s, body.Length); s.Write(t, 0, 4); s.Write(body, 0, body.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { t, body })
				foreach (byte b in part) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
			WriteBE(s, (int)~crc);
		}
		static byte[] Zlib(byte[] data)
		{
			var ms = new MemoryStream();
			ms.WriteByte(0x78); ms.WriteByte(0x01);
			using (var z = new DeflateStream(ms, CompressionMode.Compress, true)) z.Write(data, 0, data.Length);
			uint a = 1, b = 0;
			foreach (byte x in data) { a = (a + x) % 65521; b = (b + a) % 65521; }
			WriteBE(ms, (int)(b << 16 | a));
			return ms.ToArray();
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector4 border { get; private set; }
		public Bounds bounds { get { return new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit)); } }

		/// <summary>pivot is given 0..1 of the rect, as in Unity; the sprite keeps it in pixels.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default(Vector4))
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, border = border, name = "" };
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader, so this never returns null. Unity returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var p in source.props) props[p.Key] = p.Value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { return props.TryGetValue(name, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { return props.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Texture GetTexture(string name) { return props.TryGetValue(name, out object v) ? (Texture)v : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		/// <summary>The id of sortingLayerName: Default is 0, other layers get ids in the order first named.</summary>
		public int sortingLayerID { get { return LayerID(sortingLayerName); } set { sortingLayerName = value > 0 && value < layerNames.Count ? layerNames[value] : "Default"; } }
		static readonly List<string> layerNames = new List<string> { "Default" };
		static int LayerID(string name)
		{
			if (!layerNames.Contains(name)) layerNames.Add(name);
			return layerNames.IndexOf(name);
		}
		Material m_material;
		/// <summary>
		/// The first read gives a new Material with no shader. Unity's material gives the renderer
		/// its own copy of its shared material.
		/// </summary>
		public Material material { get { return m_material ?? (m_material = new Material((Shader)null)); } set { m_material = value; } }
		/// <summary>
		/// This is a zero-size box at the object's position, whatever is drawn. Unity's bounds
		/// enclose the renderer's mesh or sprite in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public Vector2 size;
		public SpriteMaskInteraction maskInteraction;
	}

	/// <summary>Keeps its sprite and the sorting range it masks; masks nothing.</summary>
	public class SpriteMask : Renderer
	{
		public Sprite sprite;
		public bool isCustomRangeActive;
		public int frontSortingLayerID, backSortingLayerID;
		public int frontSortingOrder, backSortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class Font : Object { }

	/// <summary>As in Unity, a TextMesh brings its MeshRenderer along.</summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>The scene's fog; kept, not drawn.</summary>
	public static class RenderSettings
	{
		public static Color fogColor = Color.gray;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float aspect = 16f / 9f;
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;

		/// <summary>Screen pixels (Screen.width x Screen.height, origin bottom left) to the world, z units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = position.x / Screen.width * 2f - 1f, y = position.y / Screen.height * 2f - 1f;
			float halfHeight = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 local = new Vector3(x * halfHeight * aspect, y * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.AllObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
	}

	public enum LightType { Spot, Directional, Point, Area }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public LightType type = LightType.Point;
	}

	/// <summary>Draws no particles; keeps whether it plays.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Keeps its parameters and triggers; plays nothing.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly HashSet<string> triggers = new HashSet<string>();
		public readonly List<string> played = new List<string>();
		public float speed = 1f;
		public void SetTrigger(string name) { triggers.Add(name); played.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void Play(string stateName) { played.Add(stateName); }
		public void Play(string stateName, int layer) { played.Add(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { played.Add(stateName); }
	}

	public class AudioClip : Object
	{
		public float length;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays a clip for its length in game time, silently.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		float startedAt = -1f;
		bool paused;
		float pausedAt;

		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || clip == null || paused) return false;
				if (loop) return true;
				return Time.time - startedAt < clip.length;
			}
		}
		public float time
		{
			get { if (startedAt < 0 || clip == null) return 0f; float t = (paused ? pausedAt : Time.time) - startedAt; return loop && clip.length > 0 ? t % clip.length : Mathf.Min(t, clip.length); }
			set { startedAt = Time.time - value; }
		}
		public void Play() { startedAt = Time.time; paused = false; }
		public void Stop() { startedAt = -1f; paused = false; }
		public void Pause() { if (isPlaying) { paused = true; pausedAt = Time.time; } }
		public void UnPause() { if (paused) { startedAt += Time.time - pausedAt; paused = false; } }
		/// <summary>
		/// Nothing is played or kept, so isPlaying and time stay as they were. In Unity a one-shot
		/// clip plays at once and isPlaying is true while it sounds.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public static class ScreenCapture
	{
		/// <summary>Writes a blank PNG of the screen's size: nothing is rendered.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
		}
	}

	/// <summary>Downloads a URL when yielded (System.Net); texture reads the bytes as EncodeToPNG writes them.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		byte[] bytes;
		/// <summary>Null after a download, else why it failed.</summary>
		public string error;
		public WWW(string url)
		{
			// The download runs to its end inside the constructor, blocking the caller. Unity's
			// WWW starts the request and finishes it while the coroutine waits on it.
			try { using (var client = new System.Net.WebClient()) bytes = client.DownloadData(url); }
			catch (System.Net.WebException e) { error = e.Message; }
		}
		public override bool keepWaiting { get { return false; } }
		public bool isDone { get { return bytes != null || error != null; } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void Dispose() { }
	}

	/// <summary>No webcam here: Play never starts it.</summary>
	public class WebCamTexture : Texture
	{
		public int requestedWidth, requestedHeight;
		public bool isPlaying { get; private set; }
		public void Play() { }
		public void Stop() { }
	}
}
