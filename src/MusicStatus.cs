/*
 * Two-state music setting whose default value, 0, is MUSIC_ON.
 */
using UnityEngine;

public enum MusicStatus {MUSIC_ON, MUSIC_OFF }
