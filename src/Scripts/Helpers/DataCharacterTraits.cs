/*
 * Keeps a character's traits. Serialized pools list the positive and negative trait ids a
 * character can get, and Init copies them into remaining lists that shrink as traits unlock. Init
 * restores saved traits in their saved order, or unlocks random starting traits when none are
 * saved. Trait XP accumulates toward a threshold that depends on how many traits are owned;
 * reaching it unlocks a random trait and resets XP. Every unlock and the XP are written back to
 * the character's saved data.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataCharacterTraits : ScriptableObject
{	
	[SerializeField] private DataSkillValueToValueTable _dataXPThresholdsForTraitLevel;
	[SerializeField]  protected List<string> _potentialPositiveTraitsIds = new List<string>();
	[SerializeField]  protected List<string> _potentialNegativeTraitsIds = new List<string>();

    // Runtime variables
	protected List<string> _remainingPositiveTraitsIds;
	protected List<string> _remainingNegativeTraitsIds;
	/// <summary>
	/// This mirrors character._SavedData.TraitsXp and is written back on every AddToXp.
	/// </summary>
	protected float _xp;

	public List<string> _TraitsIds { get; protected set; }


	public void Init(CharacterEntity character)
	{
		_remainingPositiveTraitsIds = new List<string>(_potentialPositiveTraitsIds);
		_remainingNegativeTraitsIds = new List<string>(_potentialNegativeTraitsIds);
		_TraitsIds = new List<string>();


        // Load saved traits
		_xp = character._SavedData.TraitsXp;
		if(character._SavedData.UnlockedTraits.Count > 0)
        {
            // We've saved the traits in the right order when we wrote them, so the table should fill properly if we iterate in that order.
            // We do, however, need to remove the trait from _remaining*NegativeTraitsIds.

            // Be safe, though. Iterate through a copy.
            List<string> copy = new List<string>(character._SavedData.UnlockedTraits);
            // The loop iterates a copy because UnlockGivenTrait removes invalid ids from
            // UnlockedTraits, and changing the list being enumerated would throw.
            foreach(var trait in copy)
            {
            	UnlockGivenTrait(character, trait);
            }

        }
        else
        {
        // Start with random unlocked traits
	        for(int i=0; i<character.NbUnlockedTraitsOnStart; i++)
	        {
	        	UnlockNewRandomTrait(character);
	        }
	    }
	}

	public int _NbTraits { get { return _TraitsIds.Count; } }
	/// <summary>
	/// Discovery ends at the maximum trait count or when both pools are empty.
	/// </summary>
	public bool _AllTraitsDiscovered { get { return _NbTraits == DataLookup.__TRAITS_MAX_AMOUNT || (_remainingNegativeTraitsIds.Count == 0 && _remainingPositiveTraitsIds.Count == 0); } }

	public void UnlockNewRandomTrait(CharacterEntity character)
	{
		if(_AllTraitsDiscovered) return;


		string nextTrait = null;

		// A positive trait is drawn when the roll is at most the positive chance and positives
		// remain, or when no negatives remain. For example, with a chance of 0.6, a roll of 0.4
		// picks a positive, while a roll of 0.8 picks a negative if any remain.
		if((Random.value <= DataLookup.__TRAITS_CHANCES_TO_BE_POSITIVE && _remainingPositiveTraitsIds.Count > 0) || _remainingNegativeTraitsIds.Count == 0)
		{
			// If there's still places in the positives
			if(_remainingPositiveTraitsIds.Count > 0)
			{
				nextTrait = _remainingPositiveTraitsIds[Random.Range(0, _remainingPositiveTraitsIds.Count)];
			}
		}
		else
		{
			// Pick a negative trait
			nextTrait = _remainingNegativeTraitsIds[Random.Range(0, _remainingNegativeTraitsIds.Count)];
		}

		if(!string.IsNullOrEmpty(nextTrait)) UnlockGivenTrait(character, nextTrait);
	}

	public void UnlockGivenTrait(CharacterEntity character, string traitId)
	{
		if(_AllTraitsDiscovered) return;


		if(!string.IsNullOrEmpty(traitId))
		{
			DataTrait traitData = DataLookup.GetTrait(traitId);
			// An id is accepted only if it is known and still sits in the remaining pool that
			// matches its sign. Ids that are already unlocked or not in this character's pools
			// therefore go to the replacement branch.
			if(traitData != null && ((traitData._IsPositive && _remainingPositiveTraitsIds.Contains(traitId)) || (!traitData._IsPositive && _remainingNegativeTraitsIds.Contains(traitId))))
			{
				string traitFullName = DataLookup.GetTraitName(traitId);
				
				{
					if(traitData._IsPositive)
					{
						_remainingPositiveTraitsIds.Remove(traitId);
					}
					else
					{
						_remainingNegativeTraitsIds.Remove(traitId);
					}
				}

				// Add the full name to character's traits
				_TraitsIds.Add(traitId);

				if(character._extendedDebug.Logs) TPDebug.Log(string.Format("A new trait of {0} has been discovered : {1}", character.Name, traitFullName));

				// Outside time advancement the unlock is logged at once; during advancement it is
				// queued as a dynamic log entry.
				if(!TPSingleton<DayManager>.Get()._AdvancingTime)
				{
					TPSingleton<EffectsLog>.Get().AddEntry(Localization.Format("LOG_TraitUnlocked", character._Name, traitFullName));
				}
				else
				{
					TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_TraitDiscovery(character, traitId));
				}

				// Save it
				if(!character._SavedData.UnlockedTraits.Contains(traitId)) character._SavedData.UnlockedTraits.Add(traitId);
			
				if(_AllTraitsDiscovered && TPSingleton<SteamStatsAndAchievements>.Get(true) != null && !TPSingleton<DayManager>.Get()._AdvancingTime)
				{
					TPSingleton<SteamStatsAndAchievements>.Get().OnCharacterAllTraitsDiscovered();
				}
			}
			else
			{
				if(traitData == null)
					TPDebug.LogWarning(string.Format("Trait with id {0} not found! Maybe it's been removed entirely from DB. Replacing it with a new random trait.", traitId));
				else
					TPDebug.LogWarning(string.Format("Trait with id {0} not found for {1}! Probably been removed from his possible traits. Replacing it with a new random trait.", traitId, character._Name));
				
				// An invalid saved id is dropped from the save and replaced by a random trait, so
				// the trait count stays the same.
				if(character._SavedData.UnlockedTraits.Contains(traitId)) character._SavedData.UnlockedTraits.Remove(traitId);
				UnlockNewRandomTrait(character);
			}
		}
	}

	public void AddToXp(CharacterEntity character, float offset)
	{
		if(_AllTraitsDiscovered) return;


		// The + 1 because _NbTraits start at 0 (as the index)
		float neededXpForNextTrait = _dataXPThresholdsForTraitLevel.GetValueForSkillValue(_NbTraits + 1);

		if(character.HasTrait("Traits_Xp_Up"))
			offset *= DataLookup.__TRAITS_TRAITS_XP_POSITIVE_MULTIPLIER;

		if(character.HasTrait("Traits_Xp_Down"))
			offset *= DataLookup.__TRAITS_TRAITS_XP_NEGATIVE_MULTIPLIER;

		// Clamping to the threshold discards any surplus; for example, with threshold 100, XP 90
		// and an offset of 30, XP becomes 100, a trait unlocks, and the extra 20 is lost.
		_xp = Mathf.Clamp(_xp + offset, 0, neededXpForNextTrait);


		// If we reach next threshold
		if(_xp == neededXpForNextTrait)
		{
			// Discover a new trait
			UnlockNewRandomTrait(character);

			// Reset xp if not all discovered
			if(!_AllTraitsDiscovered) _xp = 0;

		}

		character._SavedData.TraitsXp = _xp;
	}
}
