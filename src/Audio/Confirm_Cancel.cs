/*
 * Plays the "Confirm Cancel" clip from Resources. Each PlaySFX call adds a new AudioSource to this
 * GameObject with a random volume and pitch, and that source is destroyed once the clip has
 * finished. Start must have filled the clip array before PlaySFX runs.
 */
using UnityEngine;
 
public class Confirm_Cancel : MonoBehaviour
{
	public enum PlayingMode { Sequential, Shuffle, FullRandom }
	public PlayingMode playingMode = PlayingMode.Shuffle;
 
	[Range( 0f, 1f )]
	public float maxVolume = 1.0f;
	[Range(0f, 1f)]
	public float minVolume = 0.0f;
	[Range(0f, 2f)]
	public float maxPitchVariation = 1.0f;
	//valid range is 0-2, 0 is no pitch shift
 
    private AudioClip[] audioClips;
 
/// <summary>
/// -1 means nothing has played yet, so Sequential's first call moves it to index 0.
/// </summary>
private int lastIndex = -1;
 
// Start is called before the first frame update
void Start()
{
audioClips = new AudioClip[1];
audioClips[0] = Resources.Load<AudioClip>("Confirm Cancel");
}
 
	//called by other game events, for example: step sound
	public void PlaySFX()
	{
		switch (playingMode)
		{
			case PlayingMode.Sequential:
				lastIndex++;
				if (lastIndex == audioClips.Length)
				{
					lastIndex = 0;
				}
				break;
 
			case PlayingMode.Shuffle:
				int prvIdx = lastIndex;
				//don't resuffle until played all
 
				while (prvIdx == lastIndex)
				{
					prvIdx = lastIndex;
					// Re-rolls until the index differs from the previous one; with only one clip,
					// the break ends the loop after a single pick.
					lastIndex = Random.Range(0, audioClips.Length);
					if (audioClips.Length <= 1)
					{
						break;
					}
				}
 
				break;
 
			case PlayingMode.FullRandom:
				lastIndex = UnityEngine.Random.Range(0, audioClips.Length);
				break;
		}
 
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
 
		// Pitch is 2 raised to a uniform value in [-maxPitchVariation, maxPitchVariation], so a
		// variation of 1 gives anything from 0.5 to 2.
		audioSource.pitch = Mathf.Pow( 2,( maxPitchVariation * ( 2f * ( UnityEngine.Random.value ) - 1f ) ) );
		audioSource.volume = minVolume + ( maxVolume - minVolume ) * UnityEngine.Random.value;

		audioSource.loop = false;
		audioSource.clip = audioClips[lastIndex];

		audioSource.Play();
		if ( !audioSource.loop ) {
			// A clip plays faster at higher pitch, so it lasts length / pitch seconds: a 1 s clip
			// at pitch 2 ends after 0.5 s.
			UnityEngine.Object.Destroy( audioSource, audioClips[lastIndex].length / audioSource.pitch );
		}
	}
 
	//looping SFX can be stopped
	private void StopLoops()
	{
		AudioSource[] audioSources = gameObject.GetComponents<AudioSource>();
		foreach (AudioSource src in audioSources)
		{
			Destroy(src);
		}
	}
 
}
