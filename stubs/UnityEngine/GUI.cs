// Unity engine stand-in: the immediate GUI, which records what a frame draws, its styles and textures, and the WWW loader.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class GUI
	{
		public static bool enabled = true;
		public static Vector2? click;
		public static List<(string kind, Rect rect, string content, string style)> drawn = new List<(string, Rect, string, string)>();

		public static bool Button(Rect position, string text, GUIStyle style) { return Draw("button", position, text, style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Draw("button", position, image.name, style); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text, style); }
		public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, image.name, null); }

		// the first enabled button under the pending click takes it
		static bool Draw(string kind, Rect position, string content, GUIStyle style)
		{
			drawn.Add((kind, position, content, style?.name));
			if (kind != "button" || !enabled || click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}

	public class GUIStyle
	{
		public static GUIStyle none = new GUIStyle { name = "none" };
		public string name;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class Texture
	{
		public string name;
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// the request is done when the object is made; a PNG reply gives the texture its size
	public class WWW
	{
		public string text;
		public Texture2D texture;

		public WWW(string url)
		{
			byte[] data = new byte[0];
			try
			{
				using (HttpClient http = new HttpClient()) data = http.GetByteArrayAsync(url).Result;
			}
			catch (Exception) { }
			text = Encoding.UTF8.GetString(data);
			bool png = data.Length >= 24;
			texture = new Texture2D(png ? BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)) : 0, png ? BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)) : 0) { name = url };
		}
	}
}
