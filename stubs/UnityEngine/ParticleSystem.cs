// Stand-in for UnityEngine (Unity engine): ParticleSystem and the parts src uses (data only, no particles).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		[SerializeField] float duration = 5f;
		[SerializeField] bool loop = true;
		[SerializeField] MinMaxGradient startColor = new MinMaxGradient(Color.white);

		public MainModule main { get { return new MainModule(this); } }

		/// <summary>
		/// Play, Stop and Simulate do nothing in this stub, whereas Unity's start, stop and advance
		/// particle emission.
		/// </summary>
		public void Play() { }
		public void Stop() { }
		public void Simulate(float t, bool withChildren, bool restart) { }

		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system) { this.system = system; }

			public float duration { get { return system.duration; } set { system.duration = value; } }
			public bool loop { get { return system.loop; } set { system.loop = value; } }
			public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
		}

		[System.Serializable]
		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color color) { this.color = color; }
		}
	}
}
