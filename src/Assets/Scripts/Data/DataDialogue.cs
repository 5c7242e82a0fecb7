// A Dialoguer dialogue: played once (CanBeTriggered, saved by SaveManager), and only while its speakers are alive.
public class DataDialogue
{
	public readonly DialoguerDialogues _Id;
	public readonly bool _IsImportant;
	protected readonly string[] _charactersIds;

	public bool CanBeTriggered { get; set; }

	public DataDialogue (DialoguerDialogues id, bool isImportant, params string[] charactersIds)
	{
		_Id = id;
		_IsImportant = isImportant;
		_charactersIds = charactersIds;
		CanBeTriggered = true;
	}

	public bool CanBePlayed ()
	{
		if (!CanBeTriggered)
			return false;

		for (int i = 0; i < _charactersIds.Length; i++)
		{
			if (CharacterEntity.GetCharacter(_charactersIds[i], true) == null)
				return false;
		}
		return true;
	}

	public void Play ()
	{
		CanBeTriggered = false;
		TPSingleton<Logic>.Get().DialogPopup.CurrentDialogId = _Id;
		Dialoguer.StartDialogue(_Id);
	}
}
