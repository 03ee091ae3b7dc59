// Stand-in for UnityEngine (Unity engine): the art assets, as blank placeholders: Texture, Texture2D,
// Sprite, AudioClip, Font, Material, Shader, GUISkin, RuntimeAnimatorController.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; } = 64;
		public int height { get; set; } = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		Texture2D tex;

		public Texture2D texture { get { return tex ?? (tex = new Texture2D { name = name }); } }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// This always makes a new Shader with that name, whereas Unity returns null when no such
		/// shader exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
		internal Material() { }

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public sealed class GUISkin : ScriptableObject { }

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] clips = new AnimationClip[0];
		public AnimationClip[] animationClips { get { return clips; } }
	}
}
