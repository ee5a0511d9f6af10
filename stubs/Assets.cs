// Stand-in for the Unity engine's assets, which can't be had here: prefabs from Resources are
// blank placeholder objects named after the asset, images only give their size, and nothing is
// drawn or played.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A coroutine that yields it goes on the next frame.
	/// </summary>
	public sealed class ResourceRequest
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Prefabs are engine scenes, which aren't written: each is a blank placeholder object,
		/// outside the scene.
		/// </summary>
		public static Object Load (string path, Type systemTypeInstance) {
			return new GameObject (path, false);
		}

		public static T Load<T> (string path) where T : Object {
			return (T)Load (path, typeof (T));
		}

		public static ResourceRequest LoadAsync (string path) {
			return new ResourceRequest { asset = Load (path, typeof (GameObject)) };
		}

		public static void UnloadUnusedAssets () {
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; }

		public TextAsset (byte[] bytes) {
			this.bytes = bytes;
		}
	}

	public enum TextureFormat
	{
		RGBA4444
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Takes the size from a PNG image's header; other data leave the texture as it was and
		/// give false.
		/// </summary>
		public bool LoadImage (byte[] data) {
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24 || !data.AsSpan (0, 8).SequenceEqual (signature)) {
				return false;
			}
			width = data [16] << 24 | data [17] << 16 | data [18] << 8 | data [19];
			height = data [20] << 24 | data [21] << 16 | data [22] << 8 | data [23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		/// <summary>
		/// In pixels from the rect's corner.
		/// </summary>
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>
		/// pivot is given as a share of the rect's size.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite {
				rect = rect,
				pivot = new Vector2 (pivot.x * rect.width, pivot.y * rect.height),
				pixelsPerUnit = pixelsPerUnit
			};
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color (1f, 1f, 1f, 1f);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public float volume { get; set; } = 1f;

		public void PlayOneShot (AudioClip clip) {
		}

		public void Play () {
		}

		public void Stop () {
		}

		public void Pause () {
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}
}
