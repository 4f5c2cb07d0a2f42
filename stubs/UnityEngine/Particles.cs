// Stand-in for the Unity engine: ParticleSystem and its modules (state only; no particles are simulated)
namespace UnityEngine
{
	public enum ParticleSystemGradientMode
	{
		Color = 0,
		Gradient = 1,
		TwoColors = 2,
		TwoGradients = 3,
		RandomColor = 4
	}

	public sealed class ParticleSystem : Component
	{
		float mainDuration = 5f;
		MinMaxCurve mainStartRotation = 0f;
		MinMaxGradient mainStartColor = Color.white;
		bool emissionEnabled = true;
		MinMaxCurve emissionRate = 10f;
		bool playing;

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		/// <summary>The old single-value start rotation (radians); same storage as main.startRotation.</summary>
		public float startRotation { get { return mainStartRotation.constant; } set { mainStartRotation = value; } }

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }

		/// <summary>A live handle: setting a property through any copy changes the system.</summary>
		public struct MainModule
		{
			readonly ParticleSystem ps;

			internal MainModule(ParticleSystem ps) { this.ps = ps; }

			public float duration { get { return ps.mainDuration; } set { ps.mainDuration = value; } }
			public MinMaxCurve startRotation { get { return ps.mainStartRotation; } set { ps.mainStartRotation = value; } }
			public MinMaxGradient startColor { get { return ps.mainStartColor; } set { ps.mainStartColor = value; } }
		}

		/// <summary>A live handle: setting a property through any copy changes the system.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem ps;

			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }

			public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
			public MinMaxCurve rate { get { return ps.emissionRate; } set { ps.emissionRate = value; } }
			public MinMaxCurve rateOverTime { get { return ps.emissionRate; } set { ps.emissionRate = value; } }
		}

		/// <summary>A plain value: a constant, or a range between two constants.</summary>
		public struct MinMaxCurve
		{
			public float constantMin;
			public float constantMax;

			public MinMaxCurve(float constant) { constantMin = constant; constantMax = constant; }
			public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

			public float constant { get { return constantMax; } set { constantMin = value; constantMax = value; } }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		/// <summary>A plain value: one colour, or two colours to pick between.</summary>
		public struct MinMaxGradient
		{
			Color min;
			Color max;
			ParticleSystemGradientMode gradientMode;

			public MinMaxGradient(Color color) { min = color; max = color; gradientMode = ParticleSystemGradientMode.Color; }
			public MinMaxGradient(Color min, Color max) { this.min = min; this.max = max; gradientMode = ParticleSystemGradientMode.TwoColors; }

			public ParticleSystemGradientMode mode { get { return gradientMode; } set { gradientMode = value; } }
			public Color color { get { return max; } set { max = value; } }
			public Color colorMin { get { return min; } set { min = value; } }
			public Color colorMax { get { return max; } set { max = value; } }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}
	}
}
