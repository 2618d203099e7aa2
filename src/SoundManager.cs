using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects on the starter object. Scene music loops on one source
/// (CurrentPlayingMusicAudio, volume = the track's volume times the music setting); effects play
/// once at the sound setting's volume.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public const string SCENE_SOUND_PATH = "Sounds/SceneSounds/";

	public static AudioSource CurrentPlayingMusicAudio = null;
	public static SoundEffectConfig.SingleSoundElement CurrentPlayingMusicConfig = null;

	private AudioSource _mEffectAudio;

	void Awake()
	{
		CurrentPlayingMusicAudio = gameObject.AddComponent<AudioSource>();
		CurrentPlayingMusicAudio.loop = true;
		CurrentPlayingMusicAudio.playOnAwake = false;
		_mEffectAudio = gameObject.AddComponent<AudioSource>();
		_mEffectAudio.playOnAwake = false;
	}

	void OnDestroy()
	{
		CurrentPlayingMusicAudio = null;
		CurrentPlayingMusicConfig = null;
	}

	/// <summary>
	/// Loops the music of the scene sceneName instead of the one playing.
	/// </summary>
	public void PlaySceneSound(string sceneName)
	{
		if (null != CurrentPlayingMusicConfig && CurrentPlayingMusicConfig.assetName == SCENE_SOUND_PATH + sceneName)
		{
			return;
		}

		SoundEffectConfig.SingleSoundElement music = new SoundEffectConfig.SingleSoundElement();
		music.assetName = SCENE_SOUND_PATH + sceneName;
		music.loop = true;
		music.volume = 1f;

		AudioClip clip = UnityEngine.Resources.Load(music.assetName, typeof(AudioClip)) as AudioClip;
		CurrentPlayingMusicConfig = music;
		if (null == CurrentPlayingMusicAudio)
		{
			return;
		}
		CurrentPlayingMusicAudio.Stop();
		CurrentPlayingMusicAudio.clip = clip;
		CurrentPlayingMusicAudio.loop = music.loop;
		CurrentPlayingMusicAudio.volume = music.volume * GameDefines.Setting_MusicVol / 100f;
		if (null != clip)
		{
			CurrentPlayingMusicAudio.Play();
		}
	}

	/// <summary>
	/// Plays the sound asset once, e.g. "Sounds/UISounds/Button".
	/// </summary>
	public void PlaySoundEffect(string assetName)
	{
		if (string.IsNullOrEmpty(assetName) || null == _mEffectAudio)
		{
			return;
		}

		AudioClip clip = UnityEngine.Resources.Load(assetName, typeof(AudioClip)) as AudioClip;
		if (null != clip)
		{
			_mEffectAudio.PlayOneShot(clip, GameDefines.Setting_SoundVol / 100f);
		}
	}

	/// <summary>
	/// Plays the sound asset once at a world position (battle skill sounds).
	/// </summary>
	public void Play3DMusic(string assetName, ref Vector3 position)
	{
		if (string.IsNullOrEmpty(assetName))
		{
			return;
		}

		AudioClip clip = UnityEngine.Resources.Load(assetName, typeof(AudioClip)) as AudioClip;
		if (null != clip)
		{
			AudioSource.PlayClipAtPoint(clip, position, GameDefines.Setting_SoundVol / 100f);
		}
	}
}
