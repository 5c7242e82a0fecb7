/*
 * Plays one music track at a time and one sound effect at a time, on two separate AudioSources.
 * The music's volume is the player's music volume times an attenuation factor, which Update eases
 * toward a target at the constant speed set by FadeMusicAttenuation. Both volumes are read from
 * PlayerPrefs in Awake and written back whenever they are set. Start picks the opening track, so
 * SaveManager must already know whether the game was loaded.
 */
using UnityEngine;

/// <summary>
/// The game's music (by index: Constants.__MUSIC_INDEX_DAY, _NIGHT, _NEW_GAME), its attenuation fades, and the sound effects.
/// Volumes are kept in PlayerPrefs (Constants.__PLAYER_PREF_MUSIC_VOLUME, __PLAYER_PREF_SFX_VOLUME).
/// </summary>
public class SoundManager : TPSingleton<SoundManager>
{
	#region <Variables>
	[SerializeField] protected AudioSource _musicSource;
	[SerializeField] protected AudioSource _sfxSource;
	/// <summary>
	/// Indexed by the music index constants; NextMusic wraps around this array's length.
	/// </summary>
	[SerializeField] protected AudioClip[] _musics = new AudioClip[3];

	[SerializeField] protected AudioClip _camSwipeInClip;
	[SerializeField] protected AudioClip _popupSwipeClip;
	[SerializeField] protected AudioClip _characterDeadClip;
	[SerializeField] protected AudioClip _dleFloatingTextClip;
	[SerializeField] protected AudioClip _dragClip;
	[SerializeField] protected AudioClip _dropClip;
	[SerializeField] protected AudioClip _dropFailClip;
	[SerializeField] protected AudioClip _eatFoodClip;
	[SerializeField] protected AudioClip _entityHoverClip;
	[SerializeField] protected AudioClip _fightClip;
	[SerializeField] protected AudioClip _fightHitClip;
	[SerializeField] protected AudioClip _gaugeTickClip;
	[SerializeField] protected AudioClip _getDrunkClip;

	/// <summary>
	/// Stays -1 until the first SetMusic; a NextMusic before that gives (-1 + 1) % 3 = 0.
	/// </summary>
	protected int _musicIndex = -1;
	protected float _musicVolume;
	protected float _sfxVolume;
	/// <summary>
	/// Current factor multiplied into the music volume; the speed is in attenuation units per
	/// second.
	/// </summary>
	protected float _musicAttenuation = 1.0f;
	protected float _musicAttenuationTarget = 1.0f;
	protected float _musicAttenuationSpeed;
	#endregion

	#region <Properties>
	public float MusicVolume
	{
		get { return _musicVolume; }
		set
		{
			_musicVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat(Constants.__PLAYER_PREF_MUSIC_VOLUME, _musicVolume);
			UpdateMusicSourceVolume();
		}
	}
	public float SfxVolume
	{
		get { return _sfxVolume; }
		set
		{
			_sfxVolume = Mathf.Clamp01(value);
			// The music setter refreshes its source, but this one doesn't: the new value reaches
			// the next PlaySfx, and RoomContent reads it each frame for ambient loops.
			PlayerPrefs.SetFloat(Constants.__PLAYER_PREF_SFX_VOLUME, _sfxVolume);
		}
	}
	#endregion

	#region <Events>
	protected override void Awake()
	{
		base.Awake();

		// Defaults to full volume when nothing was ever saved.
		_musicVolume = PlayerPrefs.GetFloat(Constants.__PLAYER_PREF_MUSIC_VOLUME, 1.0f);
		_sfxVolume = PlayerPrefs.GetFloat(Constants.__PLAYER_PREF_SFX_VOLUME, 1.0f);
	}
	protected override void Start()
	{
		base.Start();

		// A new game opens on its own track (Logic.FirstDialogue then goes on to the next one), a loaded game on the day's
		SetMusic(TPSingleton<SaveManager>.Get()._IsLoadedGame ? Constants.__MUSIC_INDEX_DAY : Constants.__MUSIC_INDEX_NEW_GAME);
	}
	protected override void Update()
	{
		base.Update();

		// Work happens only during a fade; MoveTowards never overshoots, so the two values end up
		// equal and the fade stops.
		if (_musicAttenuation != _musicAttenuationTarget)
		{
			_musicAttenuation = Mathf.MoveTowards(_musicAttenuation, _musicAttenuationTarget, _musicAttenuationSpeed * Time.deltaTime);
			UpdateMusicSourceVolume();
		}
	}
	#endregion

	#region <Methods>
	#region Music
	public void SetMusic(int index)
	{
		if (_extendedDebug.Logs) { TPDebug.Log(string.Format("Music #{0}", index), this); }

		_musicIndex = index;
		_musicSource.Stop();
		_musicSource.clip = _musics[_musicIndex];
		UpdateMusicSourceVolume();
		_musicSource.Play();
	}
	public void NextMusic()
	{
		// With 3 tracks, index 2 goes back to 0.
		SetMusic((_musicIndex + 1) % _musics.Length);
	}
	public void StopMusic()
	{
		_musicSource.Stop();
	}

	/// <summary>Fades the music's attenuation (multiplies its volume, in [0, 1]) to target within duration seconds (0: at once).</summary>
	public void FadeMusicAttenuation(float target, float duration)
	{
		_musicAttenuationTarget = Mathf.Clamp01(target);
		if (duration <= 0.0f)
		{
			_musicAttenuation = _musicAttenuationTarget;
			UpdateMusicSourceVolume();
		}
		else
		{
			// Constant speed so the fade lasts exactly the given duration, e.g. from 1 to 0.25
			// over 3 s gives 0.25 per second. A target equal to the current value gives speed 0,
			// and Update does nothing.
			_musicAttenuationSpeed = Mathf.Abs(_musicAttenuationTarget - _musicAttenuation) / duration;
		}
	}

	protected void UpdateMusicSourceVolume()
	{
		// E.g. music volume 0.8 at attenuation 0.5 plays at 0.4.
		_musicSource.volume = _musicVolume * _musicAttenuation;
	}
	#endregion

	#region Sound effects
	protected void PlaySfx(AudioClip clip)
	{
		// A single source: each new effect cuts off the one still playing.
		_sfxSource.Stop();
		_sfxSource.clip = clip;
		_sfxSource.volume = _sfxVolume;
		_sfxSource.Play();
	}

	public void PlayCamSwipeInSound() { PlaySfx(_camSwipeInClip); }
	public void PlayPopupSwipeSound() { PlaySfx(_popupSwipeClip); }
	public void PlayCharacterDeadSound() { PlaySfx(_characterDeadClip); }
	public void PlayDLEFloatingTextSound() { PlaySfx(_dleFloatingTextClip); }
	public void PlayDragSound() { PlaySfx(_dragClip); }
	public void PlayDropSound() { PlaySfx(_dropClip); }
	public void PlayDropFailSound() { PlaySfx(_dropFailClip); }
	public void PlayEatFoodSound() { PlaySfx(_eatFoodClip); }
	public void PlayEntityHoverSound() { PlaySfx(_entityHoverClip); }
	public void PlayFightSound() { PlaySfx(_fightClip); }
	public void PlayFightHitSound() { PlaySfx(_fightHitClip); }
	public void PlayGaugeTickSound() { PlaySfx(_gaugeTickClip); }
	public void PlayGetDrunkSound() { PlaySfx(_getDrunkClip); }
	#endregion
	#endregion
}
