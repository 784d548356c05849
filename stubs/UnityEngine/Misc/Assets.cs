// Stand-in for the Unity engine: assets (ScriptableObject, textures, sprites, audio clips, materials, meshes, bundles); blank data, nothing is drawn or played.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		Texture2D() { }
	}

	public sealed class Sprite : Object
	{
		Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	public sealed class AudioClip : Object
	{
		AudioClip() { }
		public float length { get; internal set; }
	}

	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, float> m_Floats = new System.Collections.Generic.Dictionary<string, float>();
		public Texture mainTexture { get; set; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public void RecalculateBounds() { }
	}

	public sealed class AssetBundle : Object { }
}
