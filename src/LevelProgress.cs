/*
 * Holds all saved player state, including sound, haptic and language settings, per-level records,
 * the last level played and a first-run flag, as one serializable object that is written to the
 * save file in one piece.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelProgress {
    public MusicStatus currentMusicStatus = MusicStatus.MUSIC_ON;
    public HapticStatus currentHapticStatus = HapticStatus.HAPTIC_ON;
    public bool allLevelCompleted;
    public Languages currentLanguage; 

    /// <summary>
    /// Keys are level numbers starting at 1. A new save fills keys 1 through totalLevels.
    /// </summary>
    public Dictionary<int,LevelProperties> levelProgressStorage = new Dictionary<int,LevelProperties>();
    public int lastLevelPlayed = 1;

    public bool gameRunningForFirstTime = true;

    [System.Serializable]
    public struct LevelProperties {
        public bool isUnlocked;
        public int completeAmount;
        public int totalAttempts;
        public float lastDeathPlaceX;
    }

}
