// Stand-in for Unity's Resources folder and asset types (UnityEngine): loads files from the output's Resources/.
using System;
using System.IO;
using System.Text;

namespace UnityEngine {

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Bounds bounds { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			Sprite s = new Sprite();
			s.name = texture.name;
			s.texture = texture;
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			s.bounds = new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), size);
			return s;
		}
	}

	public class AudioClip : Object {
		public float length { get; internal set; }
	}

	public static class Resources {
		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object {
			string dir = AppContext.BaseDirectory + "Resources";
			string[] parts = path.Split('/');
			for(int i = 0; i < parts.Length - 1; i++) {
				dir = Find(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
				if(dir == null) return null;
			}
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach(string f in files) {
				if(string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)) {
					T asset = Read(f, typeof(T) == typeof(Sprite)) as T;
					if(asset != null) return asset;
				}
			}
			return null;
		}

		static string Find(string[] entries, string name) {
			foreach(string e in entries) {
				if(string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)) return e;
			}
			return null;
		}

		static Object Read(string file, bool sprite) {
			byte[] b = File.ReadAllBytes(file);
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset;
			if(ext == ".png") {
				// Only the width and height are read from the PNG header, and no pixel data is
				// loaded, unlike Unity's texture import.
				Texture2D tex = new Texture2D(BigEndian(b, 16), BigEndian(b, 20));
				tex.name = Path.GetFileNameWithoutExtension(file);
				if(!sprite) return tex;
				return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100f);
			} else if(ext == ".wav") {
				AudioClip clip = new AudioClip();
				// An AudioClip here carries only its length and no sample data.
				clip.length = WavLength(b);
				asset = clip;
			} else {
				TextAsset text = new TextAsset();
				text.text = Encoding.UTF8.GetString(b);
				asset = text;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		static int BigEndian(byte[] b, int at) {
			return b.Length < at + 4 ? 0 : b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}

		// Walks the RIFF chunks: byte rate from "fmt ", size from "data".
		static float WavLength(byte[] b) {
			int byteRate = 0;
			for(int at = 12; at + 8 <= b.Length; at += 8 + ((BitConverter.ToInt32(b, at + 4) + 1) & ~1)) {
				string id = Encoding.ASCII.GetString(b, at, 4);
				if(id == "fmt " && at + 16 <= b.Length) byteRate = BitConverter.ToInt32(b, at + 16);
				if(id == "data") return byteRate > 0 ? (float)BitConverter.ToInt32(b, at + 4) / byteRate : 0f;
			}
			return 0f;
		}
	}
}
