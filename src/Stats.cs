/*
 * Holds game counters and one-time achievement flags in static fields and stores them in
 * PlayerPrefs. Load reads each key, giving 0 when a key is missing. Save writes the fields and
 * flushes them, and Delete removes the keys and flushes. Each Report method fires an achievement
 * once, when its counter equals a threshold and its flag is still 0, and then sets the flag to 1.
 * ReportAchievement sends nothing to the Social API while disableAchivements is true.
 */
using UnityEngine;
using System;

[Serializable]
public static class Stats {
    /// <summary>
    /// Starts as true, so ReportAchievement returns at once until this is set to false.
    /// </summary>
    public static bool disableAchivements = true;

    //General
    public static int blockTouchCount;

    //Planets
    public static int houseCount;
    public static int antennaCount;
    public static int flyingCount;
    public static int halfpipeCount;
    public static int ghostCount;

    /// <summary>
    /// Achievement flags: 0 means not yet fired, 1 means the matching Report method has fired. A
    /// flag set to 1 is lost on restart unless Save runs first.
    /// </summary>
    public static int ach25House;
    public static int ach50House;
    public static int ach25Ghost;
    public static int ach50Ghost;
    public static int ach25Antenna;
    public static int ach100Antenna;
    public static int ach25Flying;
    public static int ach50Flying;
    public static int ach25Halfpipe;
    public static int ach100Halfpipe;


    //Save stats
    public static void Load()
    {
        // A missing key yields 0, so the first run, or a run after Delete, starts every counter
        // and flag at zero.
        blockTouchCount = PlayerPrefs.GetInt("BlockTouchCount", 0);

        houseCount = PlayerPrefs.GetInt("HouseCount", 0);
        antennaCount = PlayerPrefs.GetInt("AntennaCount", 0);
        flyingCount = PlayerPrefs.GetInt("FlyingCount", 0);
        halfpipeCount = PlayerPrefs.GetInt("HalfpipeCount", 0);

        ach25House = PlayerPrefs.GetInt("Ach25House", 0);
        ach50House = PlayerPrefs.GetInt("Ach50House", 0);
        ach25Ghost = PlayerPrefs.GetInt("Ach25Ghost", 0);
        ach50Ghost = PlayerPrefs.GetInt("Ach50Ghost", 0);
        ach25Antenna = PlayerPrefs.GetInt("Ach25Antenna", 0);
        ach100Antenna = PlayerPrefs.GetInt("Ach100Antenna", 0);
        ach25Flying = PlayerPrefs.GetInt("Ach25Flying", 0);
        ach50Flying = PlayerPrefs.GetInt("Ach50Flying", 0);
        ach25Halfpipe = PlayerPrefs.GetInt("Ach25Halfpipe", 0);
        ach100Halfpipe = PlayerPrefs.GetInt("Ach100Halfpipe", 0);
    }

    /// <summary>
    /// PlayerPrefs.Save flushes the values to storage at this point.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt("BlockTouchCount", Stats.blockTouchCount);

        PlayerPrefs.SetInt("HouseCount", Stats.houseCount);
        PlayerPrefs.SetInt("AntennaCount", Stats.antennaCount);
        PlayerPrefs.SetInt("FlyingCount", Stats.flyingCount);
        PlayerPrefs.SetInt("HalfpipeCount", Stats.halfpipeCount);

        PlayerPrefs.SetInt("Ach25House", Stats.ach25House);
        PlayerPrefs.SetInt("Ach50House", Stats.ach50House);
        PlayerPrefs.SetInt("Ach25Ghost", Stats.ach25Ghost);
        PlayerPrefs.SetInt("Ach50Ghost", Stats.ach50Ghost);
        PlayerPrefs.SetInt("Ach25Flying", Stats.ach25Flying);
        PlayerPrefs.SetInt("Ach50Flying", Stats.ach50Flying);
        PlayerPrefs.SetInt("Ach25Antenna", Stats.ach25Antenna);
        PlayerPrefs.SetInt("Ach100Antenna", Stats.ach100Antenna);
        PlayerPrefs.SetInt("Ach25Halfpipe", Stats.ach25Halfpipe);
        PlayerPrefs.SetInt("Ach100Halfpipe", Stats.ach100Halfpipe);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only the stored keys are removed; the static fields keep their values until the next Load,
    /// and a later Save writes them back.
    /// </summary>
    public static void Delete()
    {
        PlayerPrefs.DeleteKey("BlockTouchCount");

        PlayerPrefs.DeleteKey("HouseCount");
        PlayerPrefs.DeleteKey("AntennaCount");
        PlayerPrefs.DeleteKey("FlyingCount");
        PlayerPrefs.DeleteKey("HalfpipeCount");

        PlayerPrefs.DeleteKey("Ach25House");
        PlayerPrefs.DeleteKey("Ach50House");
        PlayerPrefs.DeleteKey("Ach25Ghost");
        PlayerPrefs.DeleteKey("Ach50Ghost");
        PlayerPrefs.DeleteKey("Ach25Flying");
        PlayerPrefs.DeleteKey("Ach50Flying");
        PlayerPrefs.DeleteKey("Ach25Antenna");
        PlayerPrefs.DeleteKey("Ach100Antenna");
        PlayerPrefs.DeleteKey("Ach25Halfpipe");
        PlayerPrefs.DeleteKey("Ach100Halfpipe");

        PlayerPrefs.Save();
    }


    public static void Report25House()
    {
        // The test needs the count to be exactly 25. If the counter skips from 24 to 26 between
        // calls, this never fires, so call it after each increment. The flag becomes 1 even when
        // reporting is disabled, so the achievement is not sent again later.
        if (houseCount == 25 && ach25House == 0)
        {
            ReportAchievement("25House", 100d);
            ach25House = 1;
        }
    }

    public static void Report50House()
    {
        if (houseCount == 50 && ach50House == 0)
        {
            ReportAchievement("50House", 100d);
            ach50House = 1;
        }
    }

    public static void Report25Ghost()
    {
        if (ghostCount == 25 && ach25Ghost == 0)
        {
            ReportAchievement("25Ghost", 100d);
            ach25Ghost = 1;
        }
    }

    public static void Report50Ghost()
    {
        if (ghostCount == 50 && ach50Ghost == 0)
        {
            ReportAchievement("50Ghost", 100d);
            ach50Ghost = 1;
        }
    }

    public static void Report25Flying()
    {
        if (flyingCount == 25 && ach25Flying == 0)
        {
            ReportAchievement("25Flying", 100d);
            ach25Flying = 1;
        }
    }

    public static void Report50Flying()
    {
        if (flyingCount == 50 && ach50Flying == 0)
        {
            ReportAchievement("50Flying", 100d);
            ach50Flying = 1;
        }
    }

    public static void Report25Antenna()
    {
        if (antennaCount == 25 && ach25Antenna == 0)
        {
            ReportAchievement("25Antenna", 100d);
            ach25Antenna = 1;
        }
    }

    public static void Report100Antenna()
    {
        if (antennaCount == 100 && ach100Antenna == 0)
        {
            ReportAchievement("100Antenna", 100d);
            ach100Antenna = 1;
        }
    }

    public static void Report25Halfpipe()
    {
        if (halfpipeCount == 25 && ach25Halfpipe == 0)
        {
            ReportAchievement("25Halfpipe", 100d);
            ach25Halfpipe = 1;
        }
    }

    public static void Report100Halfpipe()
    {
        // The Halfpipe and Antenna higher tiers need exactly 100, and the House, Ghost and Flying
        // tiers need exactly 50.
        if (halfpipeCount == 100 && ach100Halfpipe == 0)
        {
            ReportAchievement("100Halfpipe", 100d);
            ach100Halfpipe = 1;
        }
    }


    /// <summary>
    /// Every caller here passes 100, which the Social API treats as a finished achievement on its 0
    /// to 100 progress scale.
    /// </summary>
    public static void ReportAchievement(string achId, double prog)
    {
        if (disableAchivements)
            return;
        // The callback runs once the platform answers and only logs the outcome; nothing is
        // retried on failure.
        Social.ReportProgress(achId, prog, (bool result) => {
            if (result) {
                Debug.Log("Successfully reported achievement progress");
            }
            else {
                Debug.Log("Failed to report achievement");
            }
        });
    }
}
