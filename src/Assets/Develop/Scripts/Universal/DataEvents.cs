/*
 * Holds a fixed, in-memory table of DataEvent records keyed by string id, and hands them out
 * through one lookup method. A record can carry DataEC_Standard choices whose string arguments are
 * keys of the same table. The records therefore form linked graphs, which a caller walks by
 * passing an id taken from a choice back into GetEvent. The table is built once, when the class is
 * first used, and GetEvent only reads it. Null, empty and unknown ids all return null rather than
 * throwing, so every result must be checked before use.
 */
using System.Collections.Generic;

/// <summary>
/// Each DataEC_Standard takes its own id, a target key, an optional DataSkillCheck built from a
/// skill string and a number (10f to 100f in this table), and a second target key that is non-null
/// exactly when a check is present. Targets link entries into per-prefix graphs that contain
/// cycles: CA032_Apple2_OK_1 and CA032_Apple2_OK_3 lead back to CA032_Apple2_EVENT,
/// CA029_Talk2_OK_1 through OK_4 point at one another, and CA041_Enter2_FAIL_4, FAIL_5 and FAIL_6
/// lead back to CA041_Enter2_OK_1. Code that walks every target must track visited ids or it will
/// never finish.
/// </summary>
public static class DataEvents
{
    /// <summary>
    /// Filled by a collection initializer, which calls Add once per entry, so a repeated key throws
    /// ArgumentException during static initialization and surfaces as TypeInitializationException
    /// the first time DataEvents is used. Each key is repeated as the first DataEvent argument, so
    /// keep both equal when adding or renaming an entry. Every entry here passes 1f second and null
    /// fourth, with either null or a DataEC_Standard list third. The last string is not fixed per
    /// prefix: along CA023_Talk5 it changes at every step. Being readonly stops reassignment of the
    /// field, not edits to the dictionary's contents.
    /// </summary>
    private static readonly Dictionary<string, DataEvent> _events = new Dictionary<string, DataEvent>
    {
        {"CA008_Talk1_EVENT", new DataEvent("CA008_Talk1_EVENT", 1f, null, null, "aphrodite")},
        {"CA008_Talk2_EVENT", new DataEvent("CA008_Talk2_EVENT", 1f, null, null, "aphrodite")},
        {"CA008_Talk3_EVENT", new DataEvent("CA008_Talk3_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA008_Talk3_EVENT_CHOICE_1", "CA008_Talk3_OK_1", new DataSkillCheck("Discussion", 100f), "CA008_Talk3_FAIL_1"),
            new DataEC_Standard("CA008_Talk3_EVENT_CHOICE_2", "CA008_Talk3_OK_2", null, null),
            new DataEC_Standard("CA008_Talk3_EVENT_CHOICE_3", "CA008_Talk3_OK_3", null, null)
        }, null, "aphrodite")},
        {"CA008_Talk3_OK_1", new DataEvent("CA008_Talk3_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA008_Talk3_OK_1_CHOICE_1", "CA008_Talk3_OK_2", null, null),
            new DataEC_Standard("CA008_Talk3_OK_1_CHOICE_2", "CA008_Talk3_OK_3", null, null)
        }, null, "aphrodite")},
        {"CA008_Talk3_OK_2", new DataEvent("CA008_Talk3_OK_2", 1f, null, null, "aphrodite")},
        {"CA008_Talk3_OK_3", new DataEvent("CA008_Talk3_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA008_Talk3_OK_3_CHOICE_1", "CA008_Talk3_OK_4", null, null)
        }, null, "aphrodite")},
        {"CA008_Talk3_OK_4", new DataEvent("CA008_Talk3_OK_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA008_Talk3_OK_4_CHOICE_1", "CA008_Talk3_OK_5", null, null),
            new DataEC_Standard("CA008_Talk3_OK_4_CHOICE_2", "CA008_Talk3_OK_6", null, null),
            new DataEC_Standard("CA008_Talk3_OK_4_CHOICE_3", "CA008_Talk3_OK_7", null, null)
        }, null, "aphrodite")},
        {"CA008_Talk3_OK_5", new DataEvent("CA008_Talk3_OK_5", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA008_Talk3_OK_5_CHOICE_1", "CA008_Talk3_OK_6", null, null),
            new DataEC_Standard("CA008_Talk3_OK_5_CHOICE_2", "CA008_Talk3_OK_7", null, null)
        }, null, "aphrodite")},
        {"CA008_Talk3_OK_6", new DataEvent("CA008_Talk3_OK_6", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA008_Talk3_OK_6_CHOICE_1", "CA008_Talk3_OK_5", null, null),
            new DataEC_Standard("CA008_Talk3_OK_6_CHOICE_2", "CA008_Talk3_OK_7", null, null)
        }, null, "aphrodite")},
        {"CA008_Talk3_OK_7", new DataEvent("CA008_Talk3_OK_7", 1f, null, null, "aphrodite")},
        {"CA008_Talk3_FAIL_1", new DataEvent("CA008_Talk3_FAIL_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA008_Talk3_FAIL_1_CHOICE_1", "CA008_Talk3_OK_2", null, null),
            new DataEC_Standard("CA008_Talk3_FAIL_1_CHOICE_2", "CA008_Talk3_OK_3", null, null)
        }, null, "aphrodite")},
        {"CA008_Talk4_EVENT", new DataEvent("CA008_Talk4_EVENT", 1f, null, null, "aphrodite")},
        {"CA019_Talk1_EVENT", new DataEvent("CA019_Talk1_EVENT", 1f, null, null, "dionysos")},
        {"CA019_Talk2_EVENT", new DataEvent("CA019_Talk2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA019_Talk2_EVENT_CHOICE_1", "CA019_Talk2_OK_1", null, null),
            new DataEC_Standard("CA019_Talk2_EVENT_CHOICE_2", "CA019_Talk2_OK_2", null, null),
            new DataEC_Standard("CA019_Talk2_EVENT_CHOICE_3", "CA019_Talk2_OK_3", null, null)
        }, null, "dionysos")},
        {"CA019_Talk2_OK_1", new DataEvent("CA019_Talk2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA019_Talk2_OK_1_CHOICE_1", "CA019_Talk2_OK_3", null, null)
        }, null, "dionysos")},
        {"CA019_Talk2_OK_2", new DataEvent("CA019_Talk2_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA019_Talk2_OK_2_CHOICE_1", "CA019_Talk2_OK_3", null, null)
        }, null, "dionysos")},
        {"CA019_Talk2_OK_3", new DataEvent("CA019_Talk2_OK_3", 1f, null, null, "dionysos")},
        {"CA019_Talk3_EVENT", new DataEvent("CA019_Talk3_EVENT", 1f, null, null, "dionysos")},
        {"CA019_Talk4_EVENT", new DataEvent("CA019_Talk4_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA019_Talk4_EVENT_CHOICE_1", "CA019_Talk4_OK_1", null, null)
        }, null, "dionysos")},
        {"CA019_Talk4_OK_1", new DataEvent("CA019_Talk4_OK_1", 1f, null, null, "dionysos")},
        {"CA019_Talk5_EVENT", new DataEvent("CA019_Talk5_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA019_Talk5_EVENT_CHOICE_1", "CA019_Talk5_OK_1", null, null),
            new DataEC_Standard("CA019_Talk5_EVENT_CHOICE_2", "CA019_Talk5_OK_1", null, null)
        }, null, "dionysos")},
        {"CA019_Talk5_OK_1", new DataEvent("CA019_Talk5_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA019_Talk5_OK_1_CHOICE_1", "CA019_Talk5_OK_2", null, null)
        }, null, "dionysos")},
        {"CA019_Talk5_OK_2", new DataEvent("CA019_Talk5_OK_2", 1f, null, null, "dionysos")},
        {"CA019_Talk6_EVENT", new DataEvent("CA019_Talk6_EVENT", 1f, null, null, "dionysos")},
        {"CA023_Talk1_EVENT", new DataEvent("CA023_Talk1_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk1_EVENT_CHOICE_1", "CA023_Talk1_OK_1", new DataSkillCheck("Discussion", 50f), "CA023_Talk1_FAIL_1"),
            new DataEC_Standard("CA023_Talk1_EVENT_CHOICE_2", "CA023_Talk1_OK_2", null, null),
            new DataEC_Standard("CA023_Talk1_EVENT_CHOICE_3", "CA023_Talk1_OK_3", new DataSkillCheck("Strength", 20f), "CA023_Talk1_FAIL_3")
        }, null, "zeus")},
        {"CA023_Talk1_OK_1", new DataEvent("CA023_Talk1_OK_1", 1f, null, null, "zeus")},
        {"CA023_Talk1_OK_2", new DataEvent("CA023_Talk1_OK_2", 1f, null, null, "zeus")},
        {"CA023_Talk1_OK_3", new DataEvent("CA023_Talk1_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk1_OK_3_CHOICE_1", "CA023_Talk1_OK_1", new DataSkillCheck("Discussion", 10f), "CA023_Talk1_FAIL_1")
        }, null, "zeus")},
        {"CA023_Talk1_FAIL_1", new DataEvent("CA023_Talk1_FAIL_1", 1f, null, null, "zeus")},
        {"CA023_Talk1_FAIL_3", new DataEvent("CA023_Talk1_FAIL_3", 1f, null, null, "zeus")},
        {"CA023_Talk2_EVENT", new DataEvent("CA023_Talk2_EVENT", 1f, null, null, "zeus")},
        {"CA023_Talk3_EVENT", new DataEvent("CA023_Talk3_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk3_EVENT_CHOICE_1", "CA023_Talk3_OK_1", null, null),
            new DataEC_Standard("CA023_Talk3_EVENT_CHOICE_2", "CA023_Talk3_OK_2", null, null)
        }, null, "zeus")},
        {"CA023_Talk3_OK_1", new DataEvent("CA023_Talk3_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk3_OK_1_CHOICE_1", "CA023_Talk3_OK_3", null, null)
        }, null, "zeus")},
        {"CA023_Talk3_OK_2", new DataEvent("CA023_Talk3_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk3_OK_2_CHOICE_1", "CA023_Talk3_OK_3", null, null)
        }, null, "zeus")},
        {"CA023_Talk3_OK_3", new DataEvent("CA023_Talk3_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk3_OK_3_CHOICE_1", "CA023_Talk3_OK_4", null, null)
        }, null, "zeus")},
        {"CA023_Talk3_OK_4", new DataEvent("CA023_Talk3_OK_4", 1f, null, null, "zeus")},
        {"CA023_Talk4_EVENT", new DataEvent("CA023_Talk4_EVENT", 1f, null, null, "zeus")},
        {"CA023_Talk5_EVENT", new DataEvent("CA023_Talk5_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_EVENT_CHOICE_1", "CA023_Talk5_OK_1", null, null)
        }, null, "zeus")},
        {"CA023_Talk5_OK_1", new DataEvent("CA023_Talk5_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_OK_1_CHOICE_1", "CA023_Talk5_OK_2", null, null)
        }, null, "zeus")},
        {"CA023_Talk5_OK_2", new DataEvent("CA023_Talk5_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_OK_2_CHOICE_1", "CA023_Talk5_OK_3", null, null)
        }, null, "athena")},
        {"CA023_Talk5_OK_3", new DataEvent("CA023_Talk5_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_OK_3_CHOICE_1", "CA023_Talk5_OK_4", null, null)
        }, null, "appollon")},
        {"CA023_Talk5_OK_4", new DataEvent("CA023_Talk5_OK_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_OK_4_CHOICE_1", "CA023_Talk5_OK_5", null, null)
        }, null, "artemis")},
        {"CA023_Talk5_OK_5", new DataEvent("CA023_Talk5_OK_5", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_OK_5_CHOICE_1", "CA023_Talk5_OK_6", null, null)
        }, null, "aphrodite")},
        {"CA023_Talk5_OK_6", new DataEvent("CA023_Talk5_OK_6", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_OK_6_CHOICE_1", "CA023_Talk5_OK_7", null, null)
        }, null, "ares")},
        {"CA023_Talk5_OK_7", new DataEvent("CA023_Talk5_OK_7", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA023_Talk5_OK_7_CHOICE_1", "CA023_Talk5_OK_8", null, null),
            new DataEC_Standard("CA023_Talk5_OK_7_CHOICE_2", "CA023_Talk5_OK_9", null, null),
            new DataEC_Standard("CA023_Talk5_OK_7_CHOICE_3", "CA023_Talk5_OK_10", null, null)
        }, null, "dionysos")},
        {"CA023_Talk5_OK_8", new DataEvent("CA023_Talk5_OK_8", 1f, null, null, "dionysos")},
        {"CA023_Talk5_OK_9", new DataEvent("CA023_Talk5_OK_9", 1f, null, null, "dionysos")},
        {"CA023_Talk5_OK_10", new DataEvent("CA023_Talk5_OK_10", 1f, null, null, "dionysos")},
        {"CA024_Search_EVENT", new DataEvent("CA024_Search_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA024_Search_EVENT_CHOICE_1", "CA024_Search_OK_3", new DataSkillCheck("Knowledge", 20f), "CA024_Search_OK_2"),
            new DataEC_Standard("CA024_Search_EVENT_CHOICE_2", "CA024_Search_OK_1", new DataSkillCheck("Stealth", 40f), "CA024_Search_FAIL_1"),
            new DataEC_Standard("CA024_Search_EVENT_CHOICE_3", "CA024_Search_OK_4", new DataSkillCheck("Hunting", 40f), "CA024_Search_FAIL_3")
        }, null, "amoureux")},
        {"CA024_Search_OK_1", new DataEvent("CA024_Search_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA024_Search_OK_1_CHOICE_1", "CA024_Search_OK_4", new DataSkillCheck("Hunting", 20f), "CA024_Search_FAIL_3"),
            new DataEC_Standard("CA024_Search_OK_1_CHOICE_2", "CA024_Search_OK_5", null, null)
        }, null, "amoureux")},
        {"CA024_Search_OK_2", new DataEvent("CA024_Search_OK_2", 1f, null, null, "amoureux")},
        {"CA024_Search_OK_3", new DataEvent("CA024_Search_OK_3", 1f, null, null, "amoureux")},
        {"CA024_Search_OK_4", new DataEvent("CA024_Search_OK_4", 1f, null, null, "amoureux")},
        {"CA024_Search_OK_5", new DataEvent("CA024_Search_OK_5", 1f, null, null, "amoureux")},
        {"CA024_Search_FAIL_1", new DataEvent("CA024_Search_FAIL_1", 1f, null, null, "amoureux")},
        {"CA024_Search_FAIL_3", new DataEvent("CA024_Search_FAIL_3", 1f, null, null, "amoureux")},
        {"CA025_Search_EVENT", new DataEvent("CA025_Search_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA025_Search_EVENT_CHOICE_1", "CA025_Search_OK_1", new DataSkillCheck("Knowledge", 20f), "CA025_Search_FAIL_1")
        }, null, "empereur")},
        {"CA025_Search_OK_1", new DataEvent("CA025_Search_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA025_Search_OK_1_CHOICE_1", "CA025_Search_OK_2", new DataSkillCheck("Agility", 60f), "CA025_Search_FAIL_2"),
            new DataEC_Standard("CA025_Search_OK_1_CHOICE_2", "CA025_Search_OK_3", new DataSkillCheck("Stealth", 40f), "CA025_Search_FAIL_3")
        }, null, "empereur")},
        {"CA025_Search_OK_2", new DataEvent("CA025_Search_OK_2", 1f, null, null, "empereur")},
        {"CA025_Search_OK_3", new DataEvent("CA025_Search_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA025_Search_OK_3_CHOICE_1", "CA025_Search_OK_2", new DataSkillCheck("Agility", 60f), "CA025_Search_FAIL_2"),
            new DataEC_Standard("CA025_Search_OK_3_CHOICE_2", "CA025_Search_OK_4", new DataSkillCheck("Stealth", 40f), "CA025_Search_FAIL_3")
        }, null, "empereur")},
        {"CA025_Search_OK_4", new DataEvent("CA025_Search_OK_4", 1f, null, null, "empereur")},
        {"CA025_Search_FAIL_1", new DataEvent("CA025_Search_FAIL_1", 1f, null, null, "empereur")},
        {"CA025_Search_FAIL_2", new DataEvent("CA025_Search_FAIL_2", 1f, null, null, "empereur")},
        {"CA025_Search_FAIL_3", new DataEvent("CA025_Search_FAIL_3", 1f, null, null, "empereur")},
        {"CA026_Talk1_EVENT", new DataEvent("CA026_Talk1_EVENT", 1f, null, null, "ares")},
        {"CA026_Talk2_EVENT", new DataEvent("CA026_Talk2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA026_Talk2_EVENT_CHOICE_1", "CA026_Talk2_OK_1", null, null),
            new DataEC_Standard("CA026_Talk2_EVENT_CHOICE_2", "CA026_Talk2_OK_2", null, null)
        }, null, "ares")},
        {"CA026_Talk2_OK_1", new DataEvent("CA026_Talk2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA026_Talk2_OK_1_CHOICE_1", "CA026_Talk2_OK_3", new DataSkillCheck("Strength", 50f), "CA026_Talk2_FAIL_1"),
            new DataEC_Standard("CA026_Talk2_OK_1_CHOICE_2", "CA026_Talk2_OK_3", new DataSkillCheck("Intelligence", 50f), "CA026_Talk2_FAIL_1"),
            new DataEC_Standard("CA026_Talk2_OK_1_CHOICE_3", "CA026_Talk2_OK_3", new DataSkillCheck("Agility", 50f), "CA026_Talk2_FAIL_1")
        }, null, "ares")},
        {"CA026_Talk2_OK_2", new DataEvent("CA026_Talk2_OK_2", 1f, null, null, "ares")},
        {"CA026_Talk2_OK_3", new DataEvent("CA026_Talk2_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA026_Talk2_OK_3_CHOICE_1", "CA026_Talk2_OK_4", null, null),
            new DataEC_Standard("CA026_Talk2_OK_3_CHOICE_2", "CA026_Talk2_OK_5", null, null),
            new DataEC_Standard("CA026_Talk2_OK_3_CHOICE_3", "CA026_Talk2_OK_6", null, null)
        }, null, "ares")},
        {"CA026_Talk2_OK_4", new DataEvent("CA026_Talk2_OK_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA026_Talk2_OK_4_CHOICE_1", "CA026_Talk2_OK_7", new DataSkillCheck("Fighting", 50f), "CA026_Talk2_FAIL_2")
        }, null, "ares")},
        {"CA026_Talk2_OK_5", new DataEvent("CA026_Talk2_OK_5", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA026_Talk2_OK_5_CHOICE_1", "CA026_Talk2_OK_7", new DataSkillCheck("Fighting", 50f), "CA026_Talk2_FAIL_2")
        }, null, "ares")},
        {"CA026_Talk2_OK_6", new DataEvent("CA026_Talk2_OK_6", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA026_Talk2_OK_6_CHOICE_1", "CA026_Talk2_OK_7", new DataSkillCheck("Fighting", 50f), "CA026_Talk2_FAIL_2")
        }, null, "ares")},
        {"CA026_Talk2_OK_7", new DataEvent("CA026_Talk2_OK_7", 1f, null, null, "ares")},
        {"CA026_Talk2_FAIL_1", new DataEvent("CA026_Talk2_FAIL_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA026_Talk2_FAIL_1_CHOICE_1", "CA026_Talk2_OK_4", null, null),
            new DataEC_Standard("CA026_Talk2_FAIL_1_CHOICE_2", "CA026_Talk2_OK_5", null, null),
            new DataEC_Standard("CA026_Talk2_FAIL_1_CHOICE_3", "CA026_Talk2_OK_6", null, null)
        }, null, "ares")},
        {"CA026_Talk2_FAIL_2", new DataEvent("CA026_Talk2_FAIL_2", 1f, null, null, "ares")},
        {"CA026_Talk3_EVENT", new DataEvent("CA026_Talk3_EVENT", 1f, null, null, "ares")},
        {"CA027_Talk1_EVENT", new DataEvent("CA027_Talk1_EVENT", 1f, null, null, "artemis")},
        {"CA027_Talk2_EVENT", new DataEvent("CA027_Talk2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk2_EVENT_CHOICE_1", "CA027_Talk2_OK_1", null, null)
        }, null, "artemis")},
        {"CA027_Talk2_OK_1", new DataEvent("CA027_Talk2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk2_OK_1_CHOICE_1", "CA027_Talk2_OK_2", null, null)
        }, null, "artemis")},
        {"CA027_Talk2_OK_2", new DataEvent("CA027_Talk2_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk2_OK_2_CHOICE_1", "CA027_Talk2_OK_3", null, null)
        }, null, "artemis")},
        {"CA027_Talk2_OK_3", new DataEvent("CA027_Talk2_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk2_OK_3_CHOICE_1", "CA027_Talk2_OK_4", null, null)
        }, null, "artemis")},
        {"CA027_Talk2_OK_4", new DataEvent("CA027_Talk2_OK_4", 1f, null, null, "artemis")},
        {"CA027_Talk3_EVENT", new DataEvent("CA027_Talk3_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk3_EVENT_CHOICE_1", "CA027_Talk3_OK_1", new DataSkillCheck("Strength", 80f), "CA027_Talk3_FAIL_1")
        }, null, "artemis")},
        {"CA027_Talk3_FAIL_1", new DataEvent("CA027_Talk3_FAIL_1", 1f, null, null, "artemis")},
        {"CA027_Talk3_OK_1", new DataEvent("CA027_Talk3_OK_1", 1f, null, null, "artemis")},
        {"CA027_Talk4_EVENT", new DataEvent("CA027_Talk4_EVENT", 1f, null, null, "artemis")},
        {"CA027_Talk5_EVENT", new DataEvent("CA027_Talk5_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk5_EVENT_CHOICE_1", "CA027_Talk5_OK_1", null, null)
        }, null, "artemis")},
        {"CA027_Talk5_OK_1", new DataEvent("CA027_Talk5_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk5_OK_1_CHOICE_1", "CA027_Talk5_OK_2", null, null),
            new DataEC_Standard("CA027_Talk5_OK_1_CHOICE_2", "CA027_Talk5_OK_5", null, null),
            new DataEC_Standard("CA027_Talk5_OK_1_CHOICE_3", "CA027_Talk5_OK_3", null, null)
        }, null, "artemis")},
        {"CA027_Talk5_OK_2", new DataEvent("CA027_Talk5_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk5_OK_2_CHOICE_1", "CA027_Talk5_OK_3", null, null)
        }, null, "artemis")},
        {"CA027_Talk5_OK_3", new DataEvent("CA027_Talk5_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk5_OK_3_CHOICE_1", "CA027_Talk5_OK_4", null, null)
        }, null, "artemis")},
        {"CA027_Talk5_OK_4", new DataEvent("CA027_Talk5_OK_4", 1f, null, null, "artemis")},
        {"CA027_Talk5_OK_5", new DataEvent("CA027_Talk5_OK_5", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA027_Talk5_OK_5_CHOICE_1", "CA027_Talk5_OK_2", null, null),
            new DataEC_Standard("CA027_Talk5_OK_5_CHOICE_2", "CA027_Talk5_OK_3", null, null)
        }, null, "artemis")},
        {"CA027_Talk6_EVENT", new DataEvent("CA027_Talk6_EVENT", 1f, null, null, "artemis")},
        {"CA028_Talk1_EVENT", new DataEvent("CA028_Talk1_EVENT", 1f, null, null, "appollon")},
        {"CA028_Talk2_EVENT", new DataEvent("CA028_Talk2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk2_EVENT_CHOICE_1", "CA028_Talk2_OK_1", null, null)
        }, null, "appollon")},
        {"CA028_Talk2_OK_1", new DataEvent("CA028_Talk2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk2_OK_1_CHOICE_1", "CA028_Talk2_OK_2", null, null),
            new DataEC_Standard("CA028_Talk2_OK_1_CHOICE_2", "CA028_Talk2_OK_3", null, null)
        }, null, "appollon")},
        {"CA028_Talk2_OK_2", new DataEvent("CA028_Talk2_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk2_OK_2_CHOICE_1", "CA028_Talk2_OK_3", null, null)
        }, null, "appollon")},
        {"CA028_Talk2_OK_3", new DataEvent("CA028_Talk2_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk2_OK_3_CHOICE_1", "CA028_Talk2_OK_4", null, null)
        }, null, "appollon")},
        {"CA028_Talk2_OK_4", new DataEvent("CA028_Talk2_OK_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk2_OK_4_CHOICE_1", "CA028_Talk2_OK_5", null, null)
        }, null, "appollon")},
        {"CA028_Talk2_OK_5", new DataEvent("CA028_Talk2_OK_5", 1f, null, null, "appollon")},
        {"CA028_Talk3_EVENT", new DataEvent("CA028_Talk3_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk3_EVENT_CHOICE_1", "CA028_Talk3_OK_1", null, null)
        }, null, "appollon")},
        {"CA028_Talk3_OK_1", new DataEvent("CA028_Talk3_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk3_OK_1_CHOICE_1", "CA028_Talk3_OK_2", null, null)
        }, null, "appollon")},
        {"CA028_Talk3_OK_2", new DataEvent("CA028_Talk3_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk3_OK_2_CHOICE_1", "CA028_Talk3_OK_3", null, null)
        }, null, "appollon")},
        {"CA028_Talk3_OK_3", new DataEvent("CA028_Talk3_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA028_Talk3_OK_3_CHOICE_1", "CA028_Talk3_OK_4", null, null)
        }, null, "appollon")},
        {"CA028_Talk3_OK_4", new DataEvent("CA028_Talk3_OK_4", 1f, null, null, "appollon")},
        {"CA029_Talk1_EVENT", new DataEvent("CA029_Talk1_EVENT", 1f, null, null, "athena")},
        {"CA029_Talk2_EVENT", new DataEvent("CA029_Talk2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA029_Talk2_EVENT_CHOICE_1", "CA029_Talk2_OK_1", null, null)
        }, null, "athena")},
        {"CA029_Talk2_OK_1", new DataEvent("CA029_Talk2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA029_Talk2_OK_1_CHOICE_1", "CA029_Talk2_OK_2", null, null),
            new DataEC_Standard("CA029_Talk2_OK_1_CHOICE_2", "CA029_Talk2_OK_3", null, null),
            new DataEC_Standard("CA029_Talk2_OK_1_CHOICE_3", "CA029_Talk2_OK_4", null, null)
        }, null, "athena")},
        {"CA029_Talk2_OK_2", new DataEvent("CA029_Talk2_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA029_Talk2_OK_2_CHOICE_1", "CA029_Talk2_OK_1", null, null),
            new DataEC_Standard("CA029_Talk2_OK_2_CHOICE_2", "CA029_Talk2_OK_4", null, null),
            new DataEC_Standard("CA029_Talk2_OK_2_CHOICE_3", "CA029_Talk2_OK_3", null, null)
        }, null, "athena")},
        {"CA029_Talk2_OK_3", new DataEvent("CA029_Talk2_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA029_Talk2_OK_3_CHOICE_1", "CA029_Talk2_OK_2", null, null),
            new DataEC_Standard("CA029_Talk2_OK_3_CHOICE_2", "CA029_Talk2_OK_1", null, null),
            new DataEC_Standard("CA029_Talk2_OK_3_CHOICE_3", "CA029_Talk2_OK_4", null, null)
        }, null, "athena")},
        {"CA029_Talk2_OK_4", new DataEvent("CA029_Talk2_OK_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA029_Talk2_OK_4_CHOICE_1", "CA029_Talk2_OK_1", null, null),
            new DataEC_Standard("CA029_Talk2_OK_4_CHOICE_2", "CA029_Talk2_OK_5", null, null),
            new DataEC_Standard("CA029_Talk2_OK_4_CHOICE_3", "CA029_Talk2_OK_3", null, null)
        }, null, "athena")},
        {"CA029_Talk2_OK_5", new DataEvent("CA029_Talk2_OK_5", 1f, null, null, "athena")},
        {"CA029_Talk3_EVENT", new DataEvent("CA029_Talk3_EVENT", 1f, null, null, "athena")},
        {"CA031_Search1_EVENT", new DataEvent("CA031_Search1_EVENT", 1f, null, null, "force")},
        {"CA031_Search2_EVENT", new DataEvent("CA031_Search2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA031_Search2_EVENT_CHOICE_1", "CA031_Search2_OK_1", new DataSkillCheck("Stealth", 40f), "CA031_Search2_OK_2"),
            new DataEC_Standard("CA031_Search2_EVENT_CHOICE_2", "CA031_Search2_OK_2", null, null)
        }, null, "force")},
        {"CA031_Search2_OK_1", new DataEvent("CA031_Search2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA031_Search2_OK_1_CHOICE_1", "CA031_Search2_OK_3", new DataSkillCheck("Hunting", 50f), "CA031_Search2_FAIL_1"),
            new DataEC_Standard("CA031_Search2_OK_1_CHOICE_2", "CA031_Search2_OK_4", null, null)
        }, null, "force")},
        {"CA031_Search2_OK_2", new DataEvent("CA031_Search2_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA031_Search2_OK_2_CHOICE_1", "CA031_Search2_FAIL_2", null, null),
            new DataEC_Standard("CA031_Search2_OK_2_CHOICE_2", "CA031_Search2_FAIL_2", null, null),
            new DataEC_Standard("CA031_Search2_OK_2_CHOICE_3", "CA031_Search2_OK_4", null, null)
        }, null, "force")},
        {"CA031_Search2_OK_3", new DataEvent("CA031_Search2_OK_3", 1f, null, null, "force")},
        {"CA031_Search2_FAIL_1", new DataEvent("CA031_Search2_FAIL_1", 1f, null, null, "force")},
        {"CA031_Search2_FAIL_2", new DataEvent("CA031_Search2_FAIL_2", 1f, null, null, "force")},
        {"CA031_Search2_OK_4", new DataEvent("CA031_Search2_OK_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA031_Search2_OK_4_CHOICE_1", "CA031_Search2_FAIL_2", null, null),
            new DataEC_Standard("CA031_Search2_OK_4_CHOICE_2", "CA031_Search2_OK_5", null, null)
        }, null, "force")},
        {"CA031_Search2_OK_5", new DataEvent("CA031_Search2_OK_5", 1f, null, null, "force")},
        {"CA032_Apple1_EVENT", new DataEvent("CA032_Apple1_EVENT", 1f, null, null, "godhouse")},
        {"CA032_Apple2_EVENT", new DataEvent("CA032_Apple2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA032_Apple2_EVENT_CHOICE_1", "CA032_Apple2_OK_1", new DataSkillCheck("Agility", 20f), "CA032_Apple2_FAIL_1"),
            new DataEC_Standard("CA032_Apple2_EVENT_CHOICE_2", "CA032_Apple2_OK_2", new DataSkillCheck("Strength", 100f), "CA032_Apple2_FAIL_2")
        }, null, "godhouse")},
        {"CA032_Apple2_OK_1", new DataEvent("CA032_Apple2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA032_Apple2_OK_1_CHOICE_1", "CA032_Apple2_OK_3", new DataSkillCheck("Agility", 40f), "CA032_Apple2_FAIL_3"),
            new DataEC_Standard("CA032_Apple2_OK_1_CHOICE_2", "CA032_Apple2_EVENT", null, null)
        }, null, "godhouse")},
        {"CA032_Apple2_OK_2", new DataEvent("CA032_Apple2_OK_2", 1f, null, null, "godhouse")},
        {"CA032_Apple2_FAIL_1", new DataEvent("CA032_Apple2_FAIL_1", 1f, null, null, "godhouse")},
        {"CA032_Apple2_FAIL_2", new DataEvent("CA032_Apple2_FAIL_2", 1f, null, null, "godhouse")},
        {"CA032_Apple2_FAIL_3", new DataEvent("CA032_Apple2_FAIL_3", 1f, null, null, "godhouse")},
        {"CA032_Apple2_FAIL_4", new DataEvent("CA032_Apple2_FAIL_4", 1f, null, null, "godhouse")},
        {"CA032_Apple2_OK_3", new DataEvent("CA032_Apple2_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA032_Apple2_OK_3_CHOICE_1", "CA032_Apple2_OK_4", new DataSkillCheck("Agility", 60f), "CA032_Apple2_FAIL_4"),
            new DataEC_Standard("CA032_Apple2_OK_3_CHOICE_2", "CA032_Apple2_EVENT", null, null)
        }, null, "godhouse")},
        {"CA032_Apple2_OK_4", new DataEvent("CA032_Apple2_OK_4", 1f, null, null, "godhouse")},
        {"CA036_Talk1_EVENT", new DataEvent("CA036_Talk1_EVENT", 1f, null, null, "magician")},
        {"CA036_Talk2_EVENT", new DataEvent("CA036_Talk2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA036_Talk2_EVENT_CHOICE_1", "CA036_Talk2_OK_1", null, null),
            new DataEC_Standard("CA036_Talk2_EVENT_CHOICE_2", "CA036_Talk2_OK_2", null, null),
            new DataEC_Standard("CA036_Talk2_EVENT_CHOICE_3", "CA036_Talk2_OK_3", null, null)
        }, null, "magician")},
        {"CA036_Talk2_OK_1", new DataEvent("CA036_Talk2_OK_1", 1f, null, null, "magician")},
        {"CA036_Talk2_OK_2", new DataEvent("CA036_Talk2_OK_2", 1f, null, null, "magician")},
        {"CA036_Talk2_OK_3", new DataEvent("CA036_Talk2_OK_3", 1f, null, null, "magician")},
        {"CA037_Search1_EVENT", new DataEvent("CA037_Search1_EVENT", 1f, null, null, "death")},
        {"CA037_Search2_EVENT", new DataEvent("CA037_Search2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA037_Search2_EVENT_CHOICE_1", "CA037_Search2_OK_1", null, null),
            new DataEC_Standard("CA037_Search2_EVENT_CHOICE_2", "CA037_Search2_OK_2", null, null)
        }, null, "death")},
        {"CA037_Search2_OK_1", new DataEvent("CA037_Search2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA037_Search2_OK_1_CHOICE_1", "CA037_Search2_OK_3", new DataSkillCheck("Agility", 50f), "CA037_Search2_FAIL_1"),
            new DataEC_Standard("CA037_Search2_OK_1_CHOICE_2", "CA037_Search2_OK_4", new DataSkillCheck("Intelligence", 50f), "CA037_Search2_FAIL_2")
        }, null, "death")},
        {"CA037_Search2_OK_2", new DataEvent("CA037_Search2_OK_2", 1f, null, null, "death")},
        {"CA037_Search2_OK_3", new DataEvent("CA037_Search2_OK_3", 1f, null, null, "death")},
        {"CA037_Search2_OK_4", new DataEvent("CA037_Search2_OK_4", 1f, null, null, "death")},
        {"CA037_Search2_OK_5", new DataEvent("CA037_Search2_OK_5", 1f, null, null, "death")},
        {"CA037_Search2_FAIL_1", new DataEvent("CA037_Search2_FAIL_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA037_Search2_FAIL_1_CHOICE_1", "CA037_Search2_OK_5", new DataSkillCheck("Strength", 50f), "CA037_Search2_FAIL_3")
        }, null, "death")},
        {"CA037_Search2_FAIL_2", new DataEvent("CA037_Search2_FAIL_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA037_Search2_FAIL_2_CHOICE_1", "CA037_Search2_OK_5", new DataSkillCheck("Strength", 50f), "CA037_Search2_FAIL_3")
        }, null, "death")},
        {"CA037_Search2_FAIL_3", new DataEvent("CA037_Search2_FAIL_3", 1f, null, null, "death")},
        {"CA041_Enter1_EVENT", new DataEvent("CA041_Enter1_EVENT", 1f, null, null, "devil2")},
        {"CA041_Enter2_EVENT", new DataEvent("CA041_Enter2_EVENT", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_EVENT_CHOICE_1", "CA041_Enter2_OK_1", null, null)
        }, null, "devil")},
        {"CA041_Enter2_OK_1", new DataEvent("CA041_Enter2_OK_1", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_OK_1_CHOICE_1", "CA041_Enter2_OK_2", new DataSkillCheck("Strength", 60f), "CA041_Enter2_FAIL_2"),
            new DataEC_Standard("CA041_Enter2_OK_1_CHOICE_2", "CA041_Enter2_OK_2", new DataSkillCheck("Intelligence", 60f), "CA041_Enter2_FAIL_2"),
            new DataEC_Standard("CA041_Enter2_OK_1_CHOICE_3", "CA041_Enter2_OK_2", new DataSkillCheck("Agility", 60f), "CA041_Enter2_FAIL_2")
        }, null, "devil")},
        {"CA041_Enter2_OK_2", new DataEvent("CA041_Enter2_OK_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_OK_2_CHOICE_1", "CA041_Enter2_OK_3", new DataSkillCheck("Agility", 70f), "CA041_Enter2_FAIL_3"),
            new DataEC_Standard("CA041_Enter2_OK_2_CHOICE_2", "CA041_Enter2_OK_3", new DataSkillCheck("Constitution", 70f), "CA041_Enter2_FAIL_3"),
            new DataEC_Standard("CA041_Enter2_OK_2_CHOICE_3", "CA041_Enter2_OK_3", new DataSkillCheck("Fighting", 70f), "CA041_Enter2_FAIL_3")
        }, null, "devil")},
        {"CA041_Enter2_OK_3", new DataEvent("CA041_Enter2_OK_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_OK_3_CHOICE_1", "CA041_Enter2_OK_4", new DataSkillCheck("Strength", 80f), "CA041_Enter2_FAIL_4"),
            new DataEC_Standard("CA041_Enter2_OK_3_CHOICE_2", "CA041_Enter2_OK_4", new DataSkillCheck("Agility", 80f), "CA041_Enter2_FAIL_4"),
            new DataEC_Standard("CA041_Enter2_OK_3_CHOICE_3", "CA041_Enter2_OK_4", new DataSkillCheck("Stealth", 80f), "CA041_Enter2_FAIL_4")
        }, null, "devil")},
        {"CA041_Enter2_OK_4", new DataEvent("CA041_Enter2_OK_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_OK_4_CHOICE_1", "CA041_Enter2_OK_5", new DataSkillCheck("Strength", 90f), "CA041_Enter2_FAIL_5"),
            new DataEC_Standard("CA041_Enter2_OK_4_CHOICE_2", "CA041_Enter2_OK_5", new DataSkillCheck("Fighting", 90f), "CA041_Enter2_FAIL_5"),
            new DataEC_Standard("CA041_Enter2_OK_4_CHOICE_3", "CA041_Enter2_OK_5", new DataSkillCheck("Agility", 90f), "CA041_Enter2_FAIL_5")
        }, null, "devil")},
        {"CA041_Enter2_OK_5", new DataEvent("CA041_Enter2_OK_5", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_OK_5_CHOICE_1", "CA041_Enter2_OK_6", new DataSkillCheck("Intelligence", 100f), "CA041_Enter2_FAIL_6"),
            new DataEC_Standard("CA041_Enter2_OK_5_CHOICE_2", "CA041_Enter2_OK_6", new DataSkillCheck("Fighting", 100f), "CA041_Enter2_FAIL_6"),
            new DataEC_Standard("CA041_Enter2_OK_5_CHOICE_3", "CA041_Enter2_OK_6", new DataSkillCheck("Agility", 100f), "CA041_Enter2_FAIL_6")
        }, null, "devil")},
        {"CA041_Enter2_OK_6", new DataEvent("CA041_Enter2_OK_6", 1f, null, null, "devil")},
        {"CA041_Enter2_OK_7", new DataEvent("CA041_Enter2_OK_7", 1f, null, null, "devil")},
        {"CA041_Enter2_FAIL_2", new DataEvent("CA041_Enter2_FAIL_2", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_FAIL_2_CHOICE_1", "CA041_Enter2_OK_3", new DataSkillCheck("Agility", 60f), "CA041_Enter2_FAIL_3"),
            new DataEC_Standard("CA041_Enter2_FAIL_2_CHOICE_2", "CA041_Enter2_OK_3", new DataSkillCheck("Constitution", 60f), "CA041_Enter2_FAIL_3")
        }, null, "devil")},
        {"CA041_Enter2_FAIL_3", new DataEvent("CA041_Enter2_FAIL_3", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_FAIL_3_CHOICE_1", "CA041_Enter2_OK_4", new DataSkillCheck("Strength", 70f), "CA041_Enter2_FAIL_4"),
            new DataEC_Standard("CA041_Enter2_FAIL_3_CHOICE_2", "CA041_Enter2_OK_4", new DataSkillCheck("Agility", 70f), "CA041_Enter2_FAIL_4"),
            new DataEC_Standard("CA041_Enter2_FAIL_3_CHOICE_3", "CA041_Enter2_OK_4", new DataSkillCheck("Stealth", 70f), "CA041_Enter2_FAIL_4")
        }, null, "devil")},
        {"CA041_Enter2_FAIL_4", new DataEvent("CA041_Enter2_FAIL_4", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_FAIL_4_CHOICE_1", "CA041_Enter2_OK_1", null, null),
            new DataEC_Standard("CA041_Enter2_FAIL_4_CHOICE_2", "CA041_Enter2_OK_7", new DataSkillCheck("Agility", 80f), "CA041_Enter2_FAIL_7")
        }, null, "devil")},
        {"CA041_Enter2_FAIL_5", new DataEvent("CA041_Enter2_FAIL_5", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_FAIL_5_CHOICE_1", "CA041_Enter2_OK_1", null, null),
            new DataEC_Standard("CA041_Enter2_FAIL_5_CHOICE_2", "CA041_Enter2_OK_7", new DataSkillCheck("Agility", 90f), "CA041_Enter2_FAIL_7")
        }, null, "devil")},
        {"CA041_Enter2_FAIL_6", new DataEvent("CA041_Enter2_FAIL_6", 1f, new List<DataEC_Standard> {
            new DataEC_Standard("CA041_Enter2_FAIL_6_CHOICE_1", "CA041_Enter2_OK_1", null, null),
            new DataEC_Standard("CA041_Enter2_FAIL_6_CHOICE_2", "CA041_Enter2_OK_7", new DataSkillCheck("Agility", 100f), "CA041_Enter2_FAIL_7")
        }, null, "devil")},
        {"CA041_Enter2_FAIL_7", new DataEvent("CA041_Enter2_FAIL_7", 1f, null, null, "devil")}
    };

    /// <summary>
    /// Returns the DataEvent stored under eventId, or null when eventId is null, empty or not a
    /// key. For example, GetEvent("CA023_Talk1_EVENT") returns the entry with three choices. Its
    /// first choice carries DataSkillCheck("Discussion", 50f) and names "CA023_Talk1_OK_1" and
    /// "CA023_Talk1_FAIL_1", and passing either id back in returns an entry whose choice list is
    /// null. The method neither caches nor copies anything and has no side effects, so repeated
    /// calls with the same id return the same object.
    /// </summary>
    public static DataEvent GetEvent(string eventId)
    {
        // Screens out null before the lookup, because Dictionary.TryGetValue throws
        // ArgumentNullException for a null key. The empty string is caught here as well, so it
        // returns null without a lookup.
        if (string.IsNullOrEmpty(eventId))
        {
            // A null or empty id returns the same null as an unknown id, so callers cannot tell
            // these cases apart from the return value alone.
            return null;
        }

        // Needs no initial value because TryGetValue always assigns its out parameter, setting it
        // to the default, null, when the key is absent.
        DataEvent result;
        // The dictionary was created without a comparer, so it uses default string equality, which
        // is ordinal and case-sensitive. "CA019_Talk4_OK_1" is found, but "ca019_talk4_ok_1" or an
        // id with trailing whitespace misses and falls to the null return. A hash lookup stays
        // fast on average however many entries the table holds.
        if (!_events.TryGetValue(eventId, out result))
        {
            // On a miss, result already holds null, so this return and the final one agree. An id
            // named by a choice that has no entry in the table also ends up here.
            return null;
        }

        // DataEvent must be a reference type, since the method can return null, so this hands back
        // the very object stored in the table. Every caller asking for the same id shares that
        // object, and any change made through one caller's reference is seen by later lookups. The
        // returned entry may have a null choice list, as "CA023_Talk1_OK_1" does, so callers
        // should check for that before iterating it.
        return result;
    }
}
