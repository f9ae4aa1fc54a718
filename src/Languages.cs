/*
 * Display languages with fixed integer values so stored numbers keep their meaning; UNKNOWN (25)
 * falls back to English in TextLanguageController.
 */
using UnityEngine;

public enum Languages
{
    ENGLISH = 0, SPANISH = 1, CHINESE_SIMPLIFIED = 2, CHINESE_TRADITIONAL = 3, KOREAN = 4, JAPANESE = 5, GERMAN = 6, RUSSIAN = 7, FRENCH = 8, PORTUGUESE = 9, ARABIC = 10, FINNISH = 11, DANISH = 12, DUTCH = 13, GREEK=14, ITALIAN = 15, NORWEGIAN = 16, SWEDISH = 17, THAI = 18, TURKISH = 19, UKRAINIAN = 20, VIETNAMESE = 21, INDONESIAN = 22, MALAY = 23, BANGALI = 24, UNKNOWN = 25
}
