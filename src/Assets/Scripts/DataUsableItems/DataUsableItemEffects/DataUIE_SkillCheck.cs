/*
 * Runs a skill check through CActionEffect.CommonSkillCheckWithEffects and then executes one of
 * two effect lists, as callbacks, depending on the outcome. The lists are either given directly or
 * named by id. Named lists are looked up on first use and cached in the fields. The check id is
 * kept in its own field instead of going to the base constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_SkillCheck : DataUsableItemEffect
{
    protected readonly string _specialSkillCheckId;
    /// <summary>
    /// Non-readonly so OnSuccess and OnFail can cache a list once its id resolves.
    /// </summary>
    protected DataUsableItemEffectList _effectsOnSuccess;
    protected DataUsableItemEffectList _effectsOnFail;
    protected readonly string _effectsOnSuccessListId;
    protected readonly string _effectsOnFailListId;

    #region CONSTRUCTORS

    // Simply create a skillcheck.
    protected DataUIE_SkillCheck(
        string skillMultiplierId,
        string skillCheckId,
        bool invertedSkillCheck = false)
        : base(
            UnityEngine.Vector2.zero,
            skillMultiplierId,
            null,
            invertedSkillCheck,
            true,
            "Actors",
            false)
    { }

    /// <summary>
    /// Lists given directly are used as they are, and their id fields stay null.
    /// </summary>
    public DataUIE_SkillCheck(
        string skillCheckId,
        DataUsableItemEffectList effectsOnSuccess,
        DataUsableItemEffectList effectsOnFail)
        : this(null, null, false)
    {
        _specialSkillCheckId = skillCheckId;
        _effectsOnSuccess = effectsOnSuccess;
        _effectsOnFail = effectsOnFail;
    }

    /// <summary>
    /// Id form: the lists stay null until their callback first runs.
    /// </summary>
    public DataUIE_SkillCheck(
        string skillCheckId,
        string effectsOnSuccessListId,
        string effectsOnFailListId)
        : this(null, null, false)
    {
        _specialSkillCheckId = skillCheckId;
        _effectsOnSuccessListId = effectsOnSuccessListId;
        _effectsOnFailListId = effectsOnFailListId;
    }

    #endregion // CONSTRUCTORS


    #region OVERRIDES

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        // The check result reaches only the callbacks. This method reports success whatever the
        // outcome.
        CActionEffect.CommonSkillCheckWithEffects(
            targets, _specialSkillCheckId, OnSuccess, OnFail);
        return true;
    }

    public void OnSuccess(List<CharacterEntity> targets)
    {
        if (_effectsOnSuccess == null)
        {
            // If the id does not resolve, nothing runs and the lookup is tried again on the next
            // success.
            _effectsOnSuccess = DataLookup.GetEffectsList(_effectsOnSuccessListId);
            if (_effectsOnSuccess == null)
            {
                return;
            }
        }
        _effectsOnSuccess.Execute(targets);
    }

    public void OnFail(List<CharacterEntity> targets)
    {
        if (_effectsOnFail == null)
        {
            // Same lazy lookup and caching as OnSuccess, for the failure list.
            _effectsOnFail = DataLookup.GetEffectsList(_effectsOnFailListId);
            if (_effectsOnFail == null)
            {
                return;
            }
        }
        _effectsOnFail.Execute(targets);
    }

    #endregion // OVERRIDES
}
