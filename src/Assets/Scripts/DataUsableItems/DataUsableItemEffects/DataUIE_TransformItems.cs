using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Converts the source items into the target item, up to the rounded effect value.
/// </summary>
public class DataUIE_TransformItems : DataUsableItemEffect
{
    protected readonly List<string> _sourceItemIds;
    protected readonly string _targetItemId;

    public DataUIE_TransformItems( 
        List<string> sourceItemIds,
        string targetItemId,
        Vector2 valueRange,
        string skillMultiplierId,
        string skillCheckId,     
        bool invertedSkillCheck = false,
        bool addXpToSkill = true,
        string targetType = "Actors",
        bool addInjuryIfInjured = false)
        : base(
            valueRange,
            skillMultiplierId,
            skillCheckId,
            invertedSkillCheck,
            addXpToSkill,
            targetType,
            addInjuryIfInjured)
    {
        _sourceItemIds = sourceItemIds;
        _targetItemId = targetItemId;

        // Explicitly uses the Standard bonus type.
        _bonusType = E_BonusType.Standard;
    }

    // No multiplier or skillcheck.
    public DataUIE_TransformItems(
        List<string> sourceItemIds,
        string targetItemId,
        Vector2 valueRange)
        : this(
            sourceItemIds,
            targetItemId,
            valueRange,
            null,
            null,
            false,
            true,
            "Actors",
            false)
    { }


    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        CActionEffect.TransformItems(_sourceItemIds, _targetItemId, Mathf.RoundToInt(GetValue(targets)));
        return true;
    }


    public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
    {
        // IMPORTANT: override default implementation since we might not be able to know what we raw for typical
        // range value using standard bonuses (e.g: negative research multiplier applied when crafting a few items, so 0 is
        // the result for the 2nd test range using non-negative multiplier).
        // IMPORTANT ALSO: The only bonus taken into account is the standard one, to simplify things.
        Vector2 estimatedResults = _valueRange;
        // Only the first target's multiplier counts, so targets must not be empty.
        estimatedResults *= GetTotalBonusMultiplier(new List<CharacterEntity>{ targets[0] }, false, false);

        // Example: quantities 2 and 3 of the source items clamp both bounds to the range 0 to 5.
        int craftableItemsCount = 0;
        for (int i = 0; i < _sourceItemIds.Count; i++)
        {
            craftableItemsCount += TPSingleton<Inventory>.Get(false).GetItemQuantity(_sourceItemIds[i]);
        }
        return new Vector2(
            Mathf.Clamp(estimatedResults.x, 0, craftableItemsCount),
            Mathf.Clamp(estimatedResults.y, 0, craftableItemsCount));
    }
}
