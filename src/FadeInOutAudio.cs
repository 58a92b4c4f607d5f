using UnityEngine;

/// <summary>
/// Плавная смена звука: the playing clip fades out, then the new clip starts and fades in to the
/// given volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class FadeInOutAudio : MonoBehaviour {

	public float fadeSpeed = 1;
	private AudioSource source;
	private AudioClip nextClip;
	private float targetVolume;
	private bool nextLoop;
	private bool fadingOut;

	void Awake(){
		source = GetComponent<AudioSource>();
	}

	public bool IsPlaying {
		get { return source.isPlaying; }
	}

	public void Fade(AudioClip clip, float volume, bool loop){
		nextClip = clip;
		targetVolume = volume;
		nextLoop = loop;
		fadingOut = source.isPlaying;
		if (!fadingOut)
			PlayNext();
	}

	void PlayNext(){
		source.clip = nextClip;
		source.loop = nextLoop;
		source.volume = 0;
		source.Play();
	}

	void Update(){
		if (fadingOut) {
			source.volume = Mathf.MoveTowards(source.volume, 0, fadeSpeed * Time.deltaTime);
			if (source.volume <= 0) {
				fadingOut = false;
				PlayNext();
			}
		} else if (source.volume < targetVolume) {
			source.volume = Mathf.MoveTowards(source.volume, targetVolume, fadeSpeed * Time.deltaTime);
		}
	}
}
