/*
 * Executes exactly one effect chosen at random, each effect weighted by its chance. ChancesToOccur
 * must have the same count as Effects, or execution logs an error and fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIEList_Or : DataUsableItemEffectList
{
    public List<float> ChancesToOccur;

    public DataUIEList_Or(
        List<DataUsableItemEffect> effects,
        List<float> chancesToOccur)
        : base(effects)
    {
        ChancesToOccur = chancesToOccur;
    }

    // Executes one consequence depending on an random value, and aborts if the consequence returns false.
    public override bool Execute(List<CharacterEntity> targets)
    {
        if (Effects == null || ChancesToOccur == null || ChancesToOccur.Count != Effects.Count)
        {
            TPDebug.LogError("DataUIEList_Or.Execute() => Problem in Effects/ChancesToOccur lists", null);
            return false;
        }

        // Chances add up in order: with (0.2, 0.5, 0.3) and rand 0.6, the running sums are 0.2
        // then 0.7, so the second effect runs. Null effects add no chance. If the chances sum to
        // less than 1, a high roll picks nothing and the method returns false.
        float rand = Random.value;
        float startRange = 0f;
        for (int i = 0; i < Effects.Count; i++)
        {
            if (Effects[i] != null)
            {
                startRange += ChancesToOccur[i];
                if (rand < startRange)
                    return Effects[i].Execute(targets);
            }
        }

        return false;
    }
}
