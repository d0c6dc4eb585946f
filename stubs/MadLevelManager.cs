// Replacement for the level manager plug-in: an ordered list of levels that the host configures,
// loading through Application.LoadLevel, and a profile kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public enum Type
        {
            Other,
            Level
        }

        // Every scene of the game in order, with its type.
        public static readonly List<KeyValuePair<string, Type>> levels = new List<KeyValuePair<string, Type>>();

        // The level of the loaded scene.
        public static string currentLevelName { get { return Application.loadedLevelName; } }

        public static bool HasNext(Type levelType) { return Next(levelType) != null; }

        public static void LoadNext(Type levelType) { LoadLevelByName(Next(levelType)); }

        public static void LoadLevelByName(string levelName) { Application.LoadLevel(levelName); }

        public static void ReloadCurrent() { LoadLevelByName(currentLevelName); }

        static string Next(Type levelType)
        {
            int current = levels.FindIndex(level => level.Key == currentLevelName);
            for (int i = current + 1; i < levels.Count; i++)
            {
                if (levels[i].Value == levelType)
                {
                    return levels[i].Key;
                }
            }
            return null;
        }
    }

    public static class MadLevelProfile
    {
        public static void SetCompleted(string levelName, bool completed)
        {
            SetLevelBoolean(levelName, "completed", completed);
        }

        public static void SetLevelBoolean(string levelName, string property, bool value)
        {
            PlayerPrefs.SetInt(levelName + "_" + property, value ? 1 : 0);
            Console.WriteLine("profile: " + levelName + " " + property + " = " + value);
        }
    }
}
