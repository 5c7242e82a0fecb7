using UnityEngine;

/// <summary>
/// The visual content of a room (a template of Room.PossibleRoomContent, or the camp's child).
/// Its entities are placed in its "RoomEntities/Slot1".."SlotN" children; its ambient loop plays on its AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class RoomContent : TPBehavior
{
	#region <Variables>
	/// <summary>Camera scroll range (min x, max x) in this room.</summary>
	public Vector2 CamScrollRange = Vector2.zero;
	/// <summary>One LUT per time of day (DayManager._TimeOfDay).</summary>
	public Texture2D[] DayTimeLUTs = new Texture2D[DayManager.DAYTIME_DIVISION];
	/// <summary>Optional props, instantiated in this content once generated.</summary>
	public GameObject PropsGO = null;

	protected AudioSource _ambientSource;
	protected AudioClip _defaultAmbientClip;
	#endregion

	#region <Events>
	protected override void Awake()
	{
		base.Awake();

		_ambientSource = GetComponent<AudioSource>();
		_defaultAmbientClip = _ambientSource.clip;
	}
	protected override void Update()
	{
		base.Update();

		// Ambient loops follow the sound effects volume
		_ambientSource.volume = TPSingleton<SoundManager>.Get().SfxVolume;
	}
	#endregion

	#region <Methods>
	public void PlayAmbient(bool play)
	{
		if (play)
		{
			_ambientSource.Play();
		}
		else
		{
			_ambientSource.Stop();
		}
	}

	/// <summary>Changes the ambient loop (null: back to this content's own).</summary>
	public void SetAmbient(AudioClip clip, bool play)
	{
		if (_extendedDebug.Logs) { TPDebug.Log(string.Format("Ambient set to {0}", clip != null ? clip : _defaultAmbientClip), this); }

		_ambientSource.Stop();
		_ambientSource.clip = clip != null ? clip : _defaultAmbientClip;
		PlayAmbient(play);
	}

	public void UpdateMyDayTimeAffectedContent()
	{
		DayTimeAffectedContent[] contents = GetComponentsInChildren<DayTimeAffectedContent>(true);
		for (int i = 0; i < contents.Length; i++)
		{
			contents[i].UpdateDayTimeAffectedContent();
		}
	}
	#endregion
}
