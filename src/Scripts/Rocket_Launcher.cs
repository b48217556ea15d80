/*
 * Plays a launch sound on request. Each call selects an index by playingMode and then creates a
 * separate AudioSource with a random pitch and volume, so repeated calls can overlap. Each source
 * is destroyed once its clip has played through. Awake must run first to load the clip from
 * Resources.
 */
using UnityEngine;

public class Rocket_Launcher : MonoBehaviour {

	public PlayingMode playingMode = PlayingMode.Shuffle;
	[Range (0, 1)]
	public float maxVolume = 1;
	[Range (0, 1)]
	public float minVolume;
	[Range (0, 2)]
	public float maxPitchVariation = 1;
	private AudioClip[] audioClips;
	public enum PlayingMode {
		Sequential, Shuffle, FullRandom
	}

	/// <summary>
	/// Holds the previous pick. Starting at -1 means Sequential begins at 0, and the first Shuffle
	/// pick is never rejected as a repeat.
	/// </summary>
	private int lastIndex = -1;

	private void Awake () {
		audioClips = new AudioClip [1];
		audioClips [0] = Resources.Load<AudioClip> ("Rocket Launcher");
	}

	public void PlaySFX () {
		switch (playingMode) {
			case PlayingMode.Sequential:
			lastIndex++;
			if (lastIndex == audioClips.Length) {
				lastIndex = 0;
			}
			break;
			case PlayingMode.Shuffle: {
				int old;
				int newNumber = lastIndex;
				do {
					old = lastIndex;
					newNumber = Random.Range (0, audioClips.Length);
				} while (old == newNumber && audioClips.Length > 1);
				lastIndex = newNumber;
			}
			break;
			case PlayingMode.FullRandom:
			lastIndex = Random.Range (0, audioClips.Length);
			break;
		}
		AudioSource newAudioSource = gameObject.AddComponent<AudioSource> ();
		// The exponent ranges from -maxPitchVariation to +maxPitchVariation. At the top value of 2
		// the pitch spans 0.25 to 4.
		newAudioSource.pitch = Mathf.Pow (2, maxPitchVariation * (Random.value * 2 - 1));
		newAudioSource.volume = minVolume + (maxVolume - minVolume) * Random.value;
		newAudioSource.loop = false;
		newAudioSource.clip = audioClips [lastIndex];
		newAudioSource.Play ();
		if (!newAudioSource.loop) {
			// The source is removed after the clip's real playing time, which is its length
			// divided by pitch.
			Destroy (newAudioSource, audioClips [lastIndex].length / newAudioSource.pitch);
		}
	}

	private void StopLoops () {
		AudioSource[] aSs = gameObject.GetComponents<AudioSource> ();
		// Destroys every AudioSource on this GameObject, including ones created by PlaySFX that
		// are still playing.
		foreach (AudioSource aS in aSs) {
			Destroy (aS);
		}
	}
}
