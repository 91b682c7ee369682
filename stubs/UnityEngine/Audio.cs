// Stand-in for UnityEngine.AudioSource (UnityEngine): prints the sound it starts and plays for the clip's length.
namespace UnityEngine {

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		float vol = 1f;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] double started;

		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }

		/// <summary>
		/// Ignores pitch; Unity finishes sooner at higher pitch.
		/// </summary>
		public bool isPlaying { get { return playing && (loop || Time.unscaledNow - started < clip.length); } }

		public void Play() {
			if(clip == null) return;
			playing = true;
			started = Time.unscaledNow;
			Debug.Log("[sound] " + clip.name);
		}

		public void Stop() { playing = false; }
	}
}
