using System.Collections.Generic;
using UnityEngine;

public class DataUIEList_And : DataUsableItemEffectList
{
    public DataUIEList_And(
        List<DataUsableItemEffect> effects)
        : base(effects)
    { }

    // Executes all consequence one after the other and aborts as soon as one of them return false.
    public override bool Execute(List<CharacterEntity> targets)
    {
        if (Effects == null)
        {
            TPDebug.LogError("DataUIEList_And.Execute() => Problem in Effects list", null);
            return false;
        }

        for (int i = 0; i < Effects.Count; i++)
        {
            // Null entries are skipped. Effects after the first failure never run, and earlier
            // ones are not undone.
            if (Effects[i] != null && !Effects[i].Execute(targets))
                return false;
        }
        return true;
    }
}
