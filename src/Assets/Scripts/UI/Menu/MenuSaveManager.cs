using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The menu's view of SaveManager's files: "[SteamID/]Profile{id}/SaveInBermuda.sib" (latest save, index -1)
/// and "SaveInBermuda_{day:000}.sib" (day checkpoints, index = day). Index -2 is a new game.
/// </summary>
public class MenuSaveManager : TPSingleton<MenuSaveManager>
{
	public const int __NB_PROFILES = 3;
	
	int _profileId = 0;
	
	protected bool _isSteamVersion = false;
	

	#region INIT - UPDATE - ...
	
	
	protected override void Awake()
	{
		base.Awake();
		
		_isSteamVersion = (SteamChecker.Get(true) != null);
	}
	
	#endregion
	
	
	public void SetProfileId(int profile)
	{
		_profileId = profile;
	}
	
	public bool ProfileExist(int profile)
	{
		return ES2.Exists(GetProfileFolder(profile));
	}
	
	/// <summary> The saves of a profile: the latest save (-1) first if any, then the checkpoints, most recent first </summary>
	public List<int> GetSaves(int profile)
	{
		List<int> saves = new List<int>();
		if(!ProfileExist(profile))
		{
			return saves;
		}
		
		foreach(string file in ES2.GetFiles(GetProfileFolder(profile)))
		{
			string fileName = Path.GetFileNameWithoutExtension(file);
			if(fileName == Constants.__SAVE_FILENAME)
			{
				saves.Add(-1);
			}
			else if(fileName.StartsWith(Constants.__SAVE_FILENAME + "_"))
			{
				saves.Add(int.Parse(fileName.Substring(Constants.__SAVE_FILENAME.Length + 1)));
			}
		}
		saves.Sort(delegate(int a, int b) { return (b == -1 ? int.MaxValue : b).CompareTo(a == -1 ? int.MaxValue : a); });
		
		return saves;
	}
	
	/// <summary> True if no checkpoint of the current profile is more recent </summary>
	public bool IsLatestSave(int checkpoint)
	{
		foreach(int save in GetSaves(_profileId))
		{
			if(save > checkpoint)
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary> New game (-2): the whole profile; latest save (-1): nothing; a checkpoint: the later checkpoints and the latest save </summary>
	public void DeleteCheckpointsSuperiorTo(int checkpoint)
	{
		if(checkpoint == -2)
		{
			if(ProfileExist(_profileId)) ES2.Delete(GetProfileFolder(_profileId));
			return;
		}
		
		if(checkpoint == -1)
		{
			return;
		}
		
		foreach(int save in GetSaves(_profileId))
		{
			if(save == -1 || save > checkpoint)
			{
				if(_extendedDebug.Logs) TPDebug.Log("Deleting save " + save + " of profile " + _profileId, this);
				
				ES2.Delete(GetSaveFile(_profileId, save));
			}
		}
	}
	
	/// <summary> "Day X - Y survivors" and the save's timestamp </summary>
	public string GetSaveSummary(int profile, int checkpoint)
	{
		string savePrefix = GetSaveFile(profile, checkpoint) + "?tag=";
		
		return Localization.Format(Constants.__LOC_MENU_DAY_AND_SURVIVORS, ES2.Load<int>(savePrefix + Constants.__SAVE_TAG_CURRENT_DAY), ES2.Load<int>(savePrefix + Constants.__SAVE_TAG_NB_SURVIVORS)) +
			"\n" + ES2.Load<string>(savePrefix + Constants.__SAVE_TAG_TIMESTAMP);
	}
	
	
	#region Filenames
	
	protected string GetSaveFile(int profile, int checkpoint)
	{
		return string.Format("{0}/{1}{2}{3}", GetProfileFolder(profile), Constants.__SAVE_FILENAME,
		                     checkpoint != -1 ? string.Format("_{0:000}", checkpoint) : string.Empty, Constants.__SAVE_FILE_EXTENSION);
	}
	
	protected string GetProfileFolder(int profile)
	{
		string steamFolder = _isSteamVersion ?
			Steamworks.SteamUser.GetSteamID().ToString() + "/" :
			string.Empty;
		
		return steamFolder + Constants.__SAVE_PROFILENAME + profile;
	}
	
	#endregion
}
