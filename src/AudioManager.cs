using UnityEngine;

/// <summary>
/// Plays the clips that the scene gives it, indexed by GameSounds, MenuSounds and MusicTracks,
/// through three sources: one-shot sounds, the single persistent sound channel (the bomb's charge,
/// the typing) and the music.
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager instance;

	public AudioSource soundSource;
	public AudioSource persistentSource;
	public AudioSource musicSource;

	public AudioClip[] gameSounds;
	public AudioClip[] menuSounds;
	public AudioClip[] musicTracks;

	AudioClip nextPersistentSound;

	void Awake(){
		instance = this;
	}

	void Update(){
		// The sound set as next loops on the channel once the current one has ended.
		if(nextPersistentSound != null && !persistentSource.isPlaying){
			persistentSource.clip = nextPersistentSound;
			persistentSource.loop = true;
			persistentSource.Play();
			nextPersistentSound = null;
		}
	}

	public void ReproduceSound(GameSounds sound){
		soundSource.PlayOneShot(gameSounds[(int)sound]);
	}

	public void ReproduceSound(MenuSounds sound){
		soundSource.PlayOneShot(menuSounds[(int)sound]);
	}

	public void ReproducePersistentSound(GameSounds sound){
		PlayPersistentSound(gameSounds[(int)sound]);
	}

	public void ReproducePersistentSound(MenuSounds sound){
		PlayPersistentSound(menuSounds[(int)sound]);
	}

	void PlayPersistentSound(AudioClip clip){
		nextPersistentSound = null;
		persistentSource.clip = clip;
		persistentSource.loop = false;
		persistentSource.Play();
	}

	public void SetNextPersistentSound(GameSounds sound){
		nextPersistentSound = gameSounds[(int)sound];
	}

	public void StopPersistentSound(){
		nextPersistentSound = null;
		persistentSource.Stop();
	}

	public bool IsSoundChannelPlaying(){
		return persistentSource.isPlaying;
	}

	/// <summary>
	/// The track already playing goes on, unless restart is set.
	/// </summary>
	public void ChangeMusic(MusicTracks track, bool restart){
		AudioClip clip = musicTracks[(int)track];
		if(musicSource.clip == clip && musicSource.isPlaying && !restart){
			return;
		}
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play();
	}

	public void SetMainMusicVolume(float volume){
		musicSource.volume = volume;
	}

	public void SilenceMusic(bool silence){
		musicSource.mute = silence;
	}
}
