/*
 * Keeps one persistent audio object that plays the game's sounds. Start attaches a dedicated
 * AudioSource for each looping or restartable effect, plus a pool of nbOfSources sources for
 * one-shot clips. PlaySound hands a clip to the first idle pooled source. Most Play and Stop
 * methods do nothing while SoundOff is true, and Stop methods fade the source out over a few
 * frames before stopping it. PauseAllSounds fades and pauses busy pooled sources, remembers them,
 * and later resumes exactly those.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class AudioLibrary
{
}

public class AudioManage : MonoBehaviour {

	public AudioSource[] mySources;

	public int nbOfSources;

	public AudioLibrary audioLibrary = null;



	public AudioSource SunFlameAS=null;
	public AudioSource SunPowerFlameAS=null;

	public AudioSource SunControlAS=null;
	public AudioSource BirdAS=null;


	public AudioSource FeatherAS=null;
	public AudioSource BackAS=null;
	public AudioSource DieAS=null;
	public AudioSource WaterAS=null;
	public AudioSource MusicBG=null;

	public AudioClip[] NormalBlock;
	public AudioClip[] Harp;
	public AudioClip[] AngleBlock;
	public AudioClip[] RuffGround;
	public AudioClip[] WaterBlock;
	public AudioClip[] FlyingFace;
	public AudioClip[] DomeBlock;
	public AudioClip[] BlackBlock;
	public AudioClip[] RandomSounds;
	public AudioClip[] Powers;
	public AudioClip[] BackClips;
	public AudioClip[] ControlSounds;
	public AudioClip[] DeadBounce;
	public AudioClip[] LevelChange;
	public AudioClip[] ColoredBlockSounds;
	public AudioClip[] LevelChangeOut;

	public AudioClip ButtonSound;
	public AudioClip lastRandom;

	public AudioClip PlusPoint;
	public AudioClip Roar;
	public AudioClip BearRoar;
	public AudioClip deathnoise;
	public AudioClip ChurchFly;
	public AudioClip Water;
	public AudioClip SongBG;
	public AudioClip tutoShowSlide;
	public AudioClip FlameSound;
	public AudioClip PowerFlameSound;
	public AudioClip BirdCall;

	public bool SoundOff =false;
	public bool MusicOff = false;


	public List<AudioSource> AudioToUnpause = new List<AudioSource>();

	static AudioManage instance;
	// Use this for initialization
	void Awake () {
		// The first instance keeps itself across scene loads; any later copy destroys its own
		// object, so only the survivor's fields stay in use.
		DontDestroyOnLoad (gameObject);
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}



	}

	void Start () {

		// Clips are taken by index, so Powers needs at least one entry, BackClips two, and
		// ControlSounds five, counting the ones played elsewhere.
		FeatherAS = gameObject.AddComponent<AudioSource>();
		FeatherAS.clip = Powers [0];

		BackAS = gameObject.AddComponent<AudioSource>();
		BackAS.clip = BackClips[1];

		SunFlameAS = gameObject.AddComponent<AudioSource>();
		SunFlameAS.clip = FlameSound;

		DieAS = gameObject.AddComponent<AudioSource>();
		DieAS.clip = deathnoise;

		SunControlAS = gameObject.AddComponent<AudioSource>();
		SunControlAS.clip = ControlSounds[0];
		SunControlAS.loop = true;

		SunPowerFlameAS = gameObject.AddComponent<AudioSource>();
		SunPowerFlameAS.clip = PowerFlameSound;
		SunPowerFlameAS.loop = true;

		WaterAS = gameObject.AddComponent<AudioSource>();
		WaterAS.clip = Water;
		WaterAS.loop = true;

		MusicBG = gameObject.AddComponent<AudioSource>();
		MusicBG.clip=SongBG;
		MusicBG.loop = true;
		MusicBG.Play ();

		BirdAS = gameObject.AddComponent<AudioSource> ();
		BirdAS.loop = true;
		BirdAS.clip = BirdCall;
		// Replaces any array set in the inspector with freshly added sources.
		mySources = new AudioSource[nbOfSources];
		for (int i=0; i<nbOfSources;i++)
		{
			mySources [i] = gameObject.AddComponent<AudioSource> ();
		}
	}

	/// <summary>
	/// True pauses and false resumes. Only pooled sources are affected; dedicated ones keep
	/// playing.
	/// </summary>
	public void PauseAllSounds(bool state){
		if (state)
		{
			foreach (AudioSource s in mySources)
			{
				if (s.isPlaying)
				{
					PauseFade(s);
					AudioToUnpause.Add (s);
				}
			}
		} else
		{

			foreach (AudioSource s in AudioToUnpause)
			{
				UnpauseSounds (s);
			}
			// A new list frees the pooled sources for PlaySound again.
			AudioToUnpause = new List<AudioSource> ();
		}
	}



	private void PauseFade(AudioSource Source) {
		StartCoroutine(PauseFadeOutCoroutine(Source));
	}
	private IEnumerator PauseFadeOutCoroutine(AudioSource Source) {
		// Subtracting 0.2 from a volume of 1 reaches zero or just below after about five frames.
		// The source is then paused and set back to full volume so it resumes audibly.
		while (Source.volume > 0) {
			Source.volume -= 0.2f;
			yield return null;
		}
		PauseSound(Source);
		Source.volume = 1;

	}

	public void PlayDeadBounce()
	{
		if (!SoundOff)
		{
			PlaySound (DeadBounce [0]);
		}
	}
	public void PlayButtonSound()
	{
		if (!SoundOff)
		{
			PlaySound (ButtonSound);
		}
	}
	/// <summary>
	/// Replays the clip last picked by PlayRandomSound, or whatever the field holds, without
	/// checking SoundOff.
	/// </summary>
	public void PlayLastSound()
	{
		PlaySound (lastRandom);
	}
	public void PlayRandomSound()
	{
		if (!SoundOff)
		{
			lastRandom = RandomSounds[Random.Range(0,RandomSounds.Length)];
			PlaySound (lastRandom);
		}
	}

	public void PlayPlusOneSound()
	{if (!SoundOff)
		PlaySound (PlusPoint);
	}
	public void PlayChurchSound()
	{
		if (!SoundOff)
		{
			PlaySound (ChurchFly);
		}
	}
	public void PlayHarp(int state)
	{
		if (!SoundOff)
		{
			PlaySound (Harp [state]);
		}
	}
	public void PlayBlock(int state)
	{
		if (!SoundOff)
		{
			PlaySound (NormalBlock [state]);
		}
	}
	public void PlayBlackBlock(int state)
	{
		if (!SoundOff)
		{
			PlaySound (BlackBlock[state]);
		}
	}
	public void PlayDie()
	{
		if (!SoundOff)
		{
			DieAS.Play ();
		}
	}
	//tuto slide
public void PlayTutoShowSlide()
	{
		if (!SoundOff)
		{
			PlaySound (tutoShowSlide);
		}
	}
	#region conditionals


	public void PlayWater()
	{
		if (!SoundOff)
		{
			WaterAS.Play ();
		}
	}
	public void StopWater()
	{
		if (!SoundOff)
		{
			WaterAS.Stop ();
		}
	}

	public void Playflame()
	{
		if (!SoundOff)
		{
			SunFlameAS.Play ();
		}
	}
	public void Stopflame()
	{
		if (!SoundOff)
		{
			fadeOut (SunFlameAS);
		}
	}
	public void PlayPowerFlame()
	{
		if (!SoundOff)
		{
			SunPowerFlameAS.Play ();
		}
	}
	public void StopPowerFlame()
	{
		if (!SoundOff)
		{
			fadeOut (SunPowerFlameAS);
		}
	}

	public void PlayShowControl()
	{
		if (!SoundOff)
		{
			PlaySound (ControlSounds [3]);
		}
	}
	public void PlayPressControl()
	{
		if (!SoundOff)
		{
			PlaySound (ControlSounds [4]);
		}
	}


	public void PlayControl()
	{
		if (!SoundOff)
		{
			SunControlAS.Play ();
		}
	}
	/// <summary>
	/// Pausing keeps the loop position, so resuming needs no PlayControl. Unlike Play and Stop,
	/// this ignores SoundOff.
	/// </summary>
	public void PauseControl(bool state)
	{
		if (state)
			PauseSound (SunControlAS);
		else
			UnpauseSounds (SunControlAS);
	}
	public void StopControl()
	{
		if (!SoundOff)
		{
			fadeOut (SunControlAS);
		}
	}
	public void PlayControlStart()
	{
		if (!SoundOff)
		{
			PlaySound (ControlSounds [1]);
		}
	}
	public void PlayControlStop()
	{
		if (!SoundOff)
		{
			PlaySound (ControlSounds [2]);
		}
	}
	public void PlayCatchBack()
	{
		if (!SoundOff)
		{
			PlaySound (BackClips [0]);
		}

	}
	public void PlayActivateBack()
	{
		if (!SoundOff)
		{
			BackAS.Play ();
		}
	}

	public void StopActivateBack()
	{
		if (!SoundOff)
		{
			fadeOut (BackAS);
		}
	}


	public void PauseBACK(bool state)
	{
		if (state)
			PauseSound (BackAS);
		else
			UnpauseSounds (BackAS);
	}

	/// <summary>
	/// Mutes or unmutes the dedicated back source through its volume rather than stopping it.
	/// </summary>
	public void SetVolumeBack()
	{
		if (SoundOff)
		{
			BackAS.volume = 0f;
		} else
		{
			BackAS.volume = 100f;
			
		}
	}

	public void PauseFeather(bool state)
	{
		if (state)
			PauseSound (FeatherAS);
		else
			UnpauseSounds (FeatherAS);
	}


	/// <summary>
	/// Stop then Play restarts the clip from its beginning. This ignores SoundOff; SetVolumeFeather
	/// handles muting through the volume.
	/// </summary>
	public void PlayFeather()
	{
			FeatherAS.Stop ();
			FeatherAS.Play ();

	}
	public void SetVolumeFeather()
	{
		if (SoundOff)
		{
			FeatherAS.volume = 0f;
		} else
		{
			FeatherAS.volume = 100f;
		}
	}
	public void StopFeather()
	{
		if (!SoundOff)
		{
			fadeOut (FeatherAS);
		}
	}

	#endregion

	public void PlayBirdCall()
	{
		if (!SoundOff)
		{
			BirdAS.Play ();
		}
		
	}
	public void StopBirdCall()
	{
		if (!SoundOff)
		{
			fadeOut (BirdAS);
		}
	}
	
	public void UnpauseSounds(AudioSource Source)
	{
		Source.UnPause ();
	}

	public void PauseSound(AudioSource Source)
	{
		Source.Pause ();
	}
	/// <summary>
	/// Uses the same selection as PlaySound, but is skipped while SoundOff is set.
	/// </summary>
	public void PlayGameSound(AudioClip sound, bool pt)
	{
		if (!SoundOff)
		{
			for (int i=0;i<nbOfSources;i++)
			{
				AudioSource source = mySources [i];
				if (!source.isPlaying) 
				{
					if (!AudioToUnpause.Contains (source))
					{
						source.clip = sound;
						source.Play ();
						break;
					}

				}
			}
		}
		
	}
	public void PlaySound(AudioClip sound)
	{

			// A paused source reports isPlaying false, so sources listed in AudioToUnpause are
			// skipped to keep them for resuming. When all sources are busy, the clip is silently
			// dropped.
			for (int i=0;i<nbOfSources;i++)
			{
				AudioSource source = mySources [i];
				if (!source.isPlaying) 
				{
					if (!AudioToUnpause.Contains (source)) {
					source.clip = sound;
					source.Play ();
					break;
				}

				}
			}
		
	}

	public void MusicToggle()
	{

		// Decides from whether the music is playing, not from MusicOff, and only sets the flag to
		// match.
		if (MusicBG.isPlaying == true)
		{
			MusicOff = true;
			fadeOut (MusicBG);
		} else {
			MusicOff=false;
			MusicBG.Play ();
		}
	}

	public void fadeOut(AudioSource Source) {
		StartCoroutine(fadeOutCoroutine(Source));
	}
	private IEnumerator fadeOutCoroutine(AudioSource Source) {
		while (Source.volume > 0) {
			Source.volume -= 0.2f;
			yield return null;
		}
		Source.Stop();
		// Volume is restored after stopping so the next Play of a faded source starts at full
		// level.
		Source.volume = 1;
	}
}
