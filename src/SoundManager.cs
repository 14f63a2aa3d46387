/*
 * Keeps one persistent set of audio sources and the on/off state for effects and background music.
 * Start reads saved preferences and checkSoundstatus applies them. The Action_ methods toggle and
 * save the state. The Play methods route clips to their sources only while effects are on. In
 * soundAll and soundBG the field value is inverted against the saved one: a saved 1 means on,
 * while a field value of 0 means on.
 */
using UnityEngine;
using PRIDALIN.Promotion;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// After checkSoundstatus, 0 means background music is on and 1 means off. The saved "AudioBG"
	/// key uses the opposite meaning.
	/// </summary>
	public int soundBG;
	public int soundAll;
	public int sound_value_prefs;
	public static bool IsLoaded;

	public AudioSource Vocal_AudioSource;
	public AudioSource Fx_AudioSource;
	public AudioSource Button_AudioSource;
	public AudioSource BG_AudioSource;
    public AudioSource Gardan_Ambiance;
	public AudioSource Extra_AudioSource;
	public AudioSource SFX_Loop_AudioSource;
	public AudioSource SFX_Particle_AudioSource;
    public AudioSource SFX_BallPass;
    public AudioSource SFX_Heat;
	public Material[] matVocal;
	public Material[] matMainSound;
	public Texture[] texVocal;
	public Texture[] texMainSound;

	public static SoundManager _Instance;

	[Header ("_______ Sound Clip _______")]
	public AudioClip ExtraBtnSound;
	public AudioClip[] Particle_Sound;
	public AudioClip FullScreenParticleSound1;
	public AudioClip MainScreen_Clip;
    public AudioClip LevelScreen_Clip;


	void Awake()
	{
		// The first instance survives scene loads. Any later one finds _Instance set to another
		// object and destroys itself.
		if (_Instance == null)
		{
			_Instance = this;
			DontDestroyOnLoad (this.gameObject);
			IsLoaded = true;
		}
		if (_Instance != this)
		{
			Destroy (this.gameObject);
		}
	}

	void Start()
	{
		// A missing key counts as on, so a first run starts with sound enabled.
		if (PlayerPrefs.HasKey ("AudioPlayer")) {
			soundAll = PlayerPrefs.GetInt ("AudioPlayer");
			Debug.Log ("Robin Sound All" + soundAll);
		} else {
			soundAll = 1;
		}

		if (PlayerPrefs.HasKey ("AudioBG")) {
			soundBG = PlayerPrefs.GetInt ("AudioBG");
			Debug.Log ("Robin BG" + soundBG);
		} else {
			soundBG = 1;
		}
		print ("Sound bg  Casey" + soundBG);

		checkSoundstatus ();
	}

	void Update ()
	{
		
	}

	void checkSoundstatus()
	{
		// Turns the saved value into the inverted field value. For example, a saved 1 passes
		// ExtraBtnSound to the extra config and leaves soundAll at 0, which the Play methods
		// check.
		if (soundAll == 1) {
			PRIDALINPromotionExtraConfig.Instance.SetConfig (ExtraBtnSound, 1f);
			soundAll = 0;
		} else {
			PRIDALINPromotionExtraConfig.Instance.SetConfig (null, 1f);
			AllSoundStop ();
			SFX_BallPass.volume = 0f;
			SFX_Heat.volume = 0f;
			soundAll = 1;
		}

		if (soundBG == 1) {
			BG_AudioSource.volume = 0.3f;
			Gardan_Ambiance.volume = 0.3f;
			soundBG = 0;
		} else {
			BG_AudioSource.volume = 0;
			Gardan_Ambiance.volume = 0f;
			soundBG = 1;
		}

		Debug.Log ("Sound check" + soundAll + soundBG);
	}

	public void Action_SoundBG()
	{
		// A field value of 1 means music is currently off, so this branch turns it on and saves 1.
		// The other branch turns it off and saves 0. Each click flips the field.
		if (soundBG == 1) {
			BG_AudioSource.volume = 0.3f;
			Gardan_Ambiance.volume = 0.3f;
			PlayerPrefs.SetInt ("AudioBG", 1);
			soundBG = 0;
			_Instance.ButtonClickSound ();
		} else {
			_Instance.ButtonClickSound ();
			BG_AudioSource.volume = 0;
			Gardan_Ambiance.volume = 0f;
			PlayerPrefs.SetInt ("AudioBG", 0);
			soundBG = 1;
		}
	}

	public void Action_SoundMain()
	{
		Debug.Log ("Call");

		// Same inversion as the music toggle. Turning on restores every effect source to full
		// volume; turning off silences them by volume rather than stopping them.
		if (soundAll == 1) {
			Debug.Log ("Start");
            Vocal_AudioSource.volume = 1f;
			Fx_AudioSource.volume = 1f;
			Button_AudioSource.volume = 1f;
			Extra_AudioSource.volume = 1f;
            SFX_Loop_AudioSource.volume = 1f;
			SFX_Particle_AudioSource.volume = 1f;
			SFX_BallPass.volume = 1f;
            SFX_Heat.volume = 1f;
			PRIDALINPromotionExtraConfig.Instance.SetConfig (ExtraBtnSound, 1f);
			PlayerPrefs.SetInt ("AudioPlayer", 1);
			soundAll = 0;
			_Instance.ButtonClickSound ();
		} else {
			PRIDALINPromotionExtraConfig.Instance.SetConfig (null, 1f);
			PlayerPrefs.SetInt ("AudioPlayer", 0);
			soundAll = 1;
			Debug.Log ("Stop");
            Vocal_AudioSource.volume = 0f;
			Fx_AudioSource.volume = 0f;
			Button_AudioSource.volume = 0f;
			Extra_AudioSource.volume = 0f;
			SFX_Loop_AudioSource.volume = 0f;
			SFX_Particle_AudioSource.volume = 0f;
            SFX_Heat.volume = 0f;
			SFX_BallPass.volume = 0f;
		}
		Debug.Log ("Sound Main" + soundAll);
	}

	/// <summary>
	/// The WithForce variants stop whatever the source is playing and start the new clip. The
	/// WithoutForce variants do nothing while the source is busy, so the new clip is dropped, not
	/// queued.
	/// </summary>
	public void PlayingFxSoundsWithForce(AudioClip ADClip)
	{
		if (soundAll == 0) {
			if (Fx_AudioSource.isPlaying) {
				Fx_AudioSource.Stop ();
			}
			Fx_AudioSource.clip = ADClip;
			Fx_AudioSource.Play ();
		}
	}

	public void PlayingFxSoundsWithoutForce(AudioClip ADClip)
	{
		if (soundAll == 0 && !Fx_AudioSource.isPlaying) {
			Fx_AudioSource.clip = ADClip;
			Fx_AudioSource.Play ();
		}
	}

	public void PlayVocalForceWithForce(AudioClip VocalClip)
	{
		if (soundAll == 0) {
			if (Vocal_AudioSource.isPlaying) {
				Vocal_AudioSource.Stop ();
			}
			Vocal_AudioSource.clip = VocalClip;
			Vocal_AudioSource.Play ();
		}
	}

	public void PlayVocalForceWithoutForce(AudioClip VocalClip)
	{
		if (soundAll == 0 && !Vocal_AudioSource.isPlaying) {
			Vocal_AudioSource.clip = VocalClip;
			Vocal_AudioSource.Play ();
		}
	}

	public void PlayExtraForceWithForce(AudioClip VocalClip)
	{
		if (soundAll == 0) {
			if (Extra_AudioSource.isPlaying) {
				Extra_AudioSource.Stop ();
			}
			Extra_AudioSource.clip = VocalClip;
			Extra_AudioSource.Play ();
		}
	}

	public void PlayExtraForceWithoutForce(AudioClip VocalClip)
	{
		if (soundAll == 0 && !Extra_AudioSource.isPlaying) {
			Extra_AudioSource.clip = VocalClip;
			Extra_AudioSource.Play ();
		}
	}

	public void ButtonClickSound()
	{
		if (soundAll == 0) {
			Button_AudioSource.PlayOneShot (ExtraBtnSound);
		}
	}

	public void PlaySFX_Loop(AudioClip ADClip)
	{
		if (soundAll == 0 && !SFX_Loop_AudioSource.isPlaying) {
			SFX_Loop_AudioSource.clip = ADClip;
			SFX_Loop_AudioSource.Play ();
		}
	}

	public void StopSFX_Loop()
	{
		SFX_Loop_AudioSource.Stop ();
	}

	public void SFX_Particle(AudioClip ADClip)
	{
		if (soundAll == 0 && !SFX_Particle_AudioSource.isPlaying) {
			SFX_Particle_AudioSource.clip = ADClip;
			SFX_Particle_AudioSource.Play ();
		}
	}

	public void BackGroudMusic()
	{
		if (soundBG == 0) {
			BG_AudioSource.Play ();
		}
	}

	public void LevelScreenParticleSoundPlay()
	{
		SFX_Particle (FullScreenParticleSound1);
	}

	/// <summary>
	/// Not gated by soundAll. When effects are off it stays silent only because both the startup
	/// check and the toggle set this source's volume to zero.
	/// </summary>
	public void BallMissedByPlayer()
	{
        SFX_BallPass.Play();
	}

	public void PlayHeatSound()
	{
		SFX_Heat.Play ();
	}

	/// <summary>
	/// Stops every effect and vocal source but leaves the background and ambiance sources playing.
	/// </summary>
	public void AllSoundStop()
	{
		Vocal_AudioSource.Stop ();
		Fx_AudioSource.Stop ();
		Button_AudioSource.Stop ();
		Extra_AudioSource.Stop ();
		SFX_Loop_AudioSource.Stop ();
		SFX_Particle_AudioSource.Stop ();
        SFX_BallPass.Stop();
        SFX_Heat.Stop();
	}

}
