/*
 * Maps a number to a string with the same first-threshold-at-least rule as the colour table.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataValueToStringTable : ScriptableObject
{
    [SerializeField]
    protected List<DataValueToString> Table;

    /// <summary>
    /// A value above every threshold logs a warning and falls back to the last entry's string.
    /// </summary>
    public string GetStringForValue(float val)
    {
        for (int i = 0; i < Table.Count; i++)
        {
            if (val <= Table[i].ValueThreshold)
                return Table[i].StringValue;
        }

        TPDebug.LogWarning(string.Format("No entry found for value '{0}' => using the last value of the list.", val), this);
        return Table[Table.Count - 1].StringValue;
    }
}

[System.Serializable]
public class DataValueToString
{
    public float ValueThreshold = 1f;
    public string StringValue = "TmpString";
}
