using UnityEngine;

/// <summary>
/// Singleton that owns the sound-effect and music sources and the game's sound clips.
/// </summary>
public class SoundController : MonoBehaviour 
{
	
	public static SoundController Instance;
	
	public AudioSource SFXSource;
	public AudioSource MusicSource;
	
	public AudioClip AchievementGainedClip;
	public AudioClip GoldPickupClip;
	public AudioClip InfinityTokenClip;
	public AudioClip HitClip;
	public AudioClip CriticalHitClip;
	public AudioClip LevelUpClip;
	public AudioClip ToInfinityClip;
	
	/// <summary>
	/// Keeps the first instance across scene loads and destroys any later copy, so Instance always
	/// points at one live controller.
	/// </summary>
	void Awake() 
	{
		if (Instance == null) 
		{  
			DontDestroyOnLoad(gameObject);
			Instance = this;  
		} 
		else if(Instance != this) 
		{  
			Destroy(gameObject);
		}
	}
	
	public float SFXVolume
	{
		get
		{
			return SFXSource.volume;
		}
		set
		{
			SFXSource.volume = value;
		}
	}
	
	public float MusicVolume
	{
		get
		{
			return MusicSource.volume;
		}
		set
		{
			MusicSource.volume = value;
		}
	}
	
	/// <summary>
	/// Plays the clip once on the sound-effect source, whose volume is SFXVolume, so several
	/// clips can overlap.
	/// </summary>
	public static void PlayClip(AudioClip clip)
	{
		Instance.SFXSource.PlayOneShot(clip);
	}
}
