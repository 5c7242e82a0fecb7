/*
 * Maps a number to a colour through threshold bands. The first entry whose threshold is at least
 * the value wins. Values above every threshold fall back to the last entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataValueToColorTable : ScriptableObject
{
    [SerializeField]
    protected List<DataValueToColor> Table;

    /// <summary>
    /// With thresholds 0.3, 0.6 and 1, a value of 0.5 returns the second colour. A value of 2 logs
    /// a warning and returns the last colour.
    /// </summary>
    public Color GetColorForValue(float val)
    {
        for (int i = 0; i < Table.Count; i++)
        {
            if (val <= Table[i].ValueThreshold)
                return Table[i].ColorValue;
        }
        
        TPDebug.LogWarning(string.Format("No entry found for value '{0}' => using the last value of the list.", val), this);
        return Table[Table.Count - 1].ColorValue;
    }

    /// <summary>
    /// Same scan as GetColorForValue, but returns the index and gives no warning on overflow.
    /// </summary>
    protected int GetColorIndexForValue(float val)
    {
        for (int i = 0; i < Table.Count; i++)
        {
            if (val <= Table[i].ValueThreshold)
                return i;
        }
        return Table.Count - 1;
    }

    /// <summary>
    /// True for values in the last band and for values above every threshold.
    /// </summary>
    public bool IsLastOfTable(float val)
    {
        return GetColorIndexForValue(val) == (Table.Count - 1);
    }

    public bool IsFirstOfTable(float val)
    {
        return GetColorIndexForValue(val) == 0;
    }
}

[System.Serializable]
public class DataValueToColor
{
    public float ValueThreshold = 1f;
    public Color ColorValue = Color.white;
}
