/*
 * Plays music on one AudioSource and effects on a pool of eight, on an object that Instance makes
 * on first use and keeps across scene loads. Clips load from Resources under Sounds/ once per name
 * and stay cached, a missing one as null. Each frame Update first counts down a start delay,
 * during which no fade advances. It then lerps the volume and, at the fade's end, may stop the
 * music or start nextBgm looping at full volume.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	private const int SFX_CHANNELS = 8;

	private static AudioManager instance;

	public static AudioManager Instance {
		get {
			if (!instance) {
				var go = new GameObject("AudioManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<AudioManager>();
			}
			return instance;
		}
	}

	private AudioSource bgm;

	private AudioSource[] sfx;

	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	private float bgmDelayMs;

	// BGMフェード
	private float fadeMs;

	private float fadeElapsedMs;

	private float fadeFrom;

	private float fadeTo;

	private bool stopOnFaded;

	private string nextBgm;

	public void Awake() {
		bgm = gameObject.AddComponent<AudioSource>();
		sfx = new AudioSource[SFX_CHANNELS];
		for (int i = 0; i < SFX_CHANNELS; i++) {
			sfx[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	public void Update() {
		if (bgmDelayMs > 0f) {
			bgmDelayMs -= SceneManager.DtMs;
			if (bgmDelayMs <= 0f) bgm.Play();
			return;
		}
		if (fadeMs <= 0f) return;

		fadeElapsedMs += SceneManager.DtMs;
		var t = Mathf.Clamp01(fadeElapsedMs / fadeMs);
		bgm.volume = Mathf.Lerp(fadeFrom, fadeTo, t);
		if (t < 1f) return;

		fadeMs = 0f;
		if (stopOnFaded) bgm.Stop();
		if (nextBgm != null) PlayBgm(nextBgm, true, -1f, 0f);
	}

	public void PreloadBgm(string bgmName) {
		loadClip(bgmName);
	}

	public void PlayBgm(string bgmName, bool loop, float volume, float delaySec) {
		fadeMs = 0f;
		nextBgm = null;
		bgm.Stop();
		bgm.clip = loadClip(bgmName);
		bgm.loop = loop;
		bgm.volume = volume < 0f ? 1f : volume;
		bgmDelayMs = delaySec * 1000f;
		if (bgmDelayMs <= 0f) bgm.Play();
	}

	public void FadeInBgm(string bgmName, float ms, bool loop, float volume, float delaySec = 0f) {
		// The track starts silent; with a delay, the fade waits until playback begins.
		PlayBgm(bgmName, loop, 0f, delaySec);
		startFade(ms, volume < 0f ? 1f : volume, false);
	}

	public void FadeOutBgm(float ms, bool stop = true) {
		startFade(ms, 0f, stop);
	}

	public void FadeOutBgmInto(string bgmName, float ms) {
		startFade(ms, 0f, true);
		// Set after startFade, which clears nextBgm.
		nextBgm = bgmName;
	}

	public void ChangeBgmVolume(float ms, float volume) {
		startFade(ms, volume, false);
	}

	public void StopBgm() {
		fadeMs = 0f;
		bgmDelayMs = 0f;
		nextBgm = null;
		bgm.Stop();
	}

	/// <summary>
	/// Takes the first idle channel; when all eight are playing, channel 7 is cut off and reused.
	/// The returned index is what StopSfx takes.
	/// </summary>
	public int PlaySfx(string sfxName, float volume = -1f, float pitch = 1f) {
		var channel = 0;
		while (channel < SFX_CHANNELS - 1 && sfx[channel].isPlaying) channel++;

		sfx[channel].clip = loadClip(sfxName);
		sfx[channel].volume = volume < 0f ? 1f : volume;
		sfx[channel].pitch = pitch;
		sfx[channel].Play();
		return channel;
	}

	public void StopSfx(int channel) {
		sfx[channel].Stop();
	}

	private void startFade(float ms, float volume, bool stop) {
		fadeFrom = bgm.volume;
		fadeTo = volume;
		// A zero length becomes the smallest float, so the fade ends on the next Update.
		fadeMs = Mathf.Max(ms, float.Epsilon);
		fadeElapsedMs = 0f;
		stopOnFaded = stop;
		nextBgm = null;
	}

	private AudioClip loadClip(string clipName) {
		AudioClip clip;
		if (!clips.TryGetValue(clipName, out clip)) {
			clip = Resources.Load<AudioClip>("Sounds/" + clipName);
			clips.Add(clipName, clip);
		}
		return clip;
	}
}
