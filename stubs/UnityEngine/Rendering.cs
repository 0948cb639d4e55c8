// Stand-in for the Unity engine: Renderer, MeshRenderer, SkinnedMeshRenderer, Light, ParticleEmitter, ParticleRenderer, GUIText (values only, nothing drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;

		// As in Unity, reading material gives this renderer its own copy of a shared material.
		public Material material
		{
			get
			{
				if ((object)mat == null || mat.owner != this) mat = (object)mat == null ? new Material() : new Material(mat);
				mat.owner = this;
				return mat;
			}
			set { mat = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class Light : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public float minEnergy { get; set; } = 3;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}
}
