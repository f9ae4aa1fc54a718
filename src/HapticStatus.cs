/*
 * Two-state haptic setting whose default value, 0, is HAPTIC_ON.
 */
using UnityEngine;

public enum HapticStatus { HAPTIC_ON, HAPTIC_OFF }
