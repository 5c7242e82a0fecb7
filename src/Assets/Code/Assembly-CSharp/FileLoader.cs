/*
 * Reads text line by line into a list of strings, either from a file path or from a Unity
 * TextAsset. On any exception it logs the message and returns null. The path version keeps every
 * line, blank ones included. The TextAsset version drops empty lines and can also drop lines that
 * start with "//".
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Use this to load from a specific file listed a List of strings
/// </summary>
public class FileLoader
{
    #region util
    public static List<string> Load(string fileName)
    {
        try
        {
            string line;

            StreamReader r = new StreamReader(fileName, System.Text.Encoding.Default);

            List<string> result = new List<string>();

            using (r)
            {
                do
                {
                    line = r.ReadLine();
                    // ReadLine returns null only at the end of the stream, and that ends the loop;
                    // an empty file gives an empty list, not null.
                    if (line != null) result.Add(line);
                }
                while (line != null);
                r.Close();
                return result;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return null;
        }
    }

    public static List<string> Load(TextAsset file, bool ignoreComments)
    {
        try
        {
            string line;

            StringReader r = new StringReader(file.text);

            List<string> result = new List<string>();

            using (r)
            {
                do
                {
                    line = r.ReadLine();
                    if (line != null) 
                    {
                        // In a do-while, continue jumps to the while test, which still passes for
                        // a non-null line, so skipping a line doesn't stop the reading.
                        if (string.IsNullOrEmpty(line))
                            continue;
                        // Only the first two characters are checked: "// note" is dropped, but "
                        // // note" with leading spaces is kept.
                        if (ignoreComments && line.Length >= 2 && line[0] == '/' && line[1] == '/')
                            continue;

                        result.Add(line);
                    }
                }
                while (line != null);
                r.Close();
                return result;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return null;
        }
    }

    #endregion util
}
