// Stand-in for UnityEngine's rendering, sound and physics components. Nothing is drawn or heard:
// they hold what the game sets (colours, sprites, texts, volumes). Camera maps screen points to world
// units; BoxCollider2D gives the boxes whose overlaps StandIn.Engine reports as OnTriggerEnter2D.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// Always 0 here, whereas Unity gives the clip's length in seconds.
		/// </summary>
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Nothing plays, so isPlaying stays true until Stop, unlike Unity, where it ends with the
		/// clip.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}
	}

	public class Camera : Behaviour
	{
		[SerializeField]
		float size = 1f;

		public float orthographicSize
		{
			get { return size; }
			set { size = value; }
		}

		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public void ResetAspect() { }

		/// <summary>
		/// Assumes an unrotated orthographic camera, ignores rect, and returns p.z as is, whereas
		/// Unity takes z as distance from the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2f * size / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat
	{
		ARGB32
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Empty here: unlike Unity, no pixels are copied from the render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		[SerializeField]
		Color spriteColor = Color.white;

		public Color color
		{
			get { return spriteColor; }
			set { spriteColor = value; }
		}

		public Sprite sprite { get; set; }
	}

	public class TextMesh : Component
	{
		[SerializeField]
		string meshText = "";

		public string text
		{
			get { return meshText; }
			set { meshText = value; }
		}

		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isStopped { get { return !playing; } }
		public float startSize { get; set; }
		public float startSpeed { get; set; }

		public void Play()
		{
			playing = true;
		}

		public void Play(bool withChildren)
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Clear() { }
	}

	public class TextAsset : Object
	{
		readonly string text;

		public TextAsset(string text)
		{
			this.text = text;
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		[SerializeField]
		Vector2 boxSize = new Vector2(1, 1);

		public Vector2 size
		{
			get { return boxSize; }
			set { boxSize = value; }
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
			float hx = Math.Abs(boxSize.x * sa.x) / 2 + Math.Abs(other.boxSize.x * sb.x) / 2;
			float hy = Math.Abs(boxSize.y * sa.y) / 2 + Math.Abs(other.boxSize.y * sb.y) / 2;
			return Math.Abs(a.x - b.x) < hx && Math.Abs(a.y - b.y) < hy;
		}
	}
}
