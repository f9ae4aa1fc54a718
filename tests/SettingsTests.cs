/*
 * These tests drive a Game harness with scripted commands ("wait", "click", "hit", "event",
 * "quit") and then read back the save, scene objects and printed log. They check the first-start
 * defaults, save round trips, and the music, haptic and language settings. Each test disposes the
 * game through a using block. To start from a prepared save, a test calls WriteSave and then
 * Restart. The On and Off colors are the exact label colors expected for a selected and an
 * unselected option.
 */
using System.Globalization;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Label colors are compared exactly with Text.color, so any change to the game's palette
        /// must be mirrored here and in Off.
        /// </summary>
        private static readonly Color On = new Color(0.2f, 0.8f, 0.2f);
        private static readonly Color Off = new Color(0.5f, 0.5f, 0.5f);

        [Fact]
        public void FirstStartWritesTheSaveAndTriesSignInAfterTheSplash()
        {
            // The culture is set before the Game is built because the first start takes its
            // language from it, and en-US must yield ENGLISH.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            using (var game = new Game())
            {
                LevelProgress save = game.Save();
                // A fresh save holds 18 level entries, and only keys 1, 2 and 3 are unlocked.
                Assert.Equal(18, save.levelProgressStorage.Count);
                Assert.Equal(new[] { 1, 2, 3 }, save.levelProgressStorage.Where(p => p.Value.isUnlocked).Select(p => p.Key));
                Assert.Equal(Languages.ENGLISH, save.currentLanguage);
                Assert.Equal(MusicStatus.MUSIC_ON, save.currentMusicStatus);
                Assert.Equal(HapticStatus.HAPTIC_ON, save.currentHapticStatus);

                // The timing brackets the splash. Nothing mentions authentication at 3.9 seconds,
                // but another 0.2 seconds (4.1 in total) hides the splash and prints the failed
                // sign-in.
                Assert.DoesNotContain("authenticate", game.Run("wait 3.9"));
                Assert.True(Game.Shown("Splash"));
                Assert.Contains("Failed to authenticate", game.Run("wait 0.2"));
                Assert.False(Game.Shown("Splash"));
            }
        }

        /// <summary>
        /// "ms" and "da" map to their own languages, while "haw" checks that a culture with no
        /// matching entry falls back to ENGLISH.
        /// </summary>
        [Theory]
        [InlineData("ms", Languages.MALAY)]
        [InlineData("da", Languages.DANISH)]
        [InlineData("haw", Languages.ENGLISH)]
        public void FirstStartTakesTheMachinesLanguage(string culture, Languages expected)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            try
            {
                using (var game = new Game())
                {
                    Assert.Equal(expected, game.Save().currentLanguage);
                }
            }
            finally
            {
                // The culture is restored in finally so that a failed assertion does not leave a
                // foreign culture for later tests in the same process.
                CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            }
        }

        [Fact]
        public void LaterStartLoadsTheSaveAndQuitWritesItBack()
        {
            using (var game = new Game())
            {
                // NewProgress(6) builds the save, then language, last level and the level-4 entry
                // are overwritten so each can be traced through load and quit.
                LevelProgress progress = Game.NewProgress(6);
                progress.currentLanguage = Languages.FRENCH;
                progress.lastLevelPlayed = 5;
                progress.levelProgressStorage[4] = new LevelProgress.LevelProperties { isUnlocked = true, completeAmount = 60, totalAttempts = 2, lastDeathPlaceX = 12 };
                game.WriteSave(progress);
                // Restart loads the written save instead of creating a new one, and the 5-second
                // wait carries the game past the splash to the French menu.
                game.Restart();
                game.Run("wait 5");

                Assert.Equal("Paramètres", Game.Text("Settings"));
                // The camera x is checked against Play.Scenes.WorldSpacing after loading a save
                // whose lastLevelPlayed is 5.
                Assert.Equal(Play.Scenes.WorldSpacing, Game.Position("Main Camera").x);
                // The level-4 filler reflects the saved completeAmount of 60, and the test pins
                // its fillAmount at 0.67.
                Assert.Equal(0.67f, Game.Get<Image>("Level 4 Filler").fillAmount);

                // Quitting must both log Application.Quit and write the save, so the reread save
                // shows the new HAPTIC_OFF next to the loaded fields unchanged.
                Assert.Contains("Application.Quit", game.Run("click Haptic", "quit"));
                LevelProgress saved = game.Save();
                Assert.Equal(HapticStatus.HAPTIC_OFF, saved.currentHapticStatus);
                Assert.Equal(Languages.FRENCH, saved.currentLanguage);
                Assert.Equal(5, saved.lastLevelPlayed);
                // Comparing the whole entry checks that the level-4 properties come back as they
                // were written.
                Assert.Equal(progress.levelProgressStorage[4], saved.levelProgressStorage[4]);
                Assert.True(saved.levelProgressStorage[6].isUnlocked);
            }
        }

        [Fact]
        public void SaveFileKeepsEveryFieldThroughAWriteAndARead()
        {
            using (var game = new Game())
            {
                // This test calls the manager directly rather than using commands. It moves every
                // top-level field off its default and saves. Then it swaps in an empty
                // LevelProgress before loading, so the asserted values can only come from the
                // file.
                SingletonGameManager manager = SingletonGameManager.instance;
                LevelProgress progress = manager.levelProgressInstance;
                progress.currentMusicStatus = MusicStatus.MUSIC_OFF;
                progress.currentHapticStatus = HapticStatus.HAPTIC_OFF;
                progress.allLevelCompleted = true;
                progress.currentLanguage = Languages.BANGALI;
                progress.lastLevelPlayed = 17;
                progress.gameRunningForFirstTime = false;
                progress.levelProgressStorage[9] = new LevelProgress.LevelProperties { isUnlocked = true, completeAmount = 99, totalAttempts = 7, lastDeathPlaceX = 3.5f };
                manager.SaveGameData();
                manager.levelProgressInstance = new LevelProgress();
                manager.LoadGameData();

                LevelProgress loaded = manager.levelProgressInstance;
                // The tuple compares all six scalar fields in one assertion.
                Assert.Equal((MusicStatus.MUSIC_OFF, HapticStatus.HAPTIC_OFF, true, Languages.BANGALI, 17, false),
                    (loaded.currentMusicStatus, loaded.currentHapticStatus, loaded.allLevelCompleted, loaded.currentLanguage, loaded.lastLevelPlayed, loaded.gameRunningForFirstTime));
                Assert.Equal(progress.levelProgressStorage, loaded.levelProgressStorage);
            }
        }

        [Fact]
        public void MusicButtonSwitchesTheMusicAndTheSettingLasts()
        {
            using (var game = new Game())
            {
                // After the splash the music is playing; one click mutes it rather than stopping
                // it, and the label turns to Off.
                game.Run("wait 5");
                Assert.True(Game.Get<AudioSource>("Music Player").isPlaying);
                game.Run("click Music");
                Assert.True(Game.Get<AudioSource>("Music Player").mute);
                Assert.Equal(Off, Game.Get<Text>("Music").color);
                game.Run("quit");
                Assert.Equal(MusicStatus.MUSIC_OFF, game.Save().currentMusicStatus);

                // After the restart, 0.1 seconds is enough for the saved MUSIC_OFF to apply before
                // any click, and a second click restores both the sound and the On color.
                game.Restart();
                game.Run("wait 0.1");
                Assert.True(Game.Get<AudioSource>("Music Player").mute);
                Assert.Equal(Off, Game.Get<Text>("Music").color);
                game.Run("click Music");
                Assert.False(Game.Get<AudioSource>("Music Player").mute);
                Assert.Equal(On, Game.Get<Text>("Music").color);
            }
        }

        [Fact]
        public void HapticButtonStopsTheVibrations()
        {
            using (var game = new Game())
            {
                // With haptics off, a level run through a spring and a death still plays the death
                // sound but never calls Handheld.Vibrate.
                game.Run("wait 5", "click Haptic");
                Assert.Equal(Off, Game.Get<Text>("Haptic").color);
                string played = game.Run("click Level 1", "hit ground", "click Play", "hit spring", "hit death", "wait 1");
                Assert.DoesNotContain("Handheld.Vibrate", played);
                Assert.Contains("AudioSource: Player plays death", played);
            }
        }

        [Fact]
        public void LanguageButtonChangesEveryTextNowAndLater()
        {
            using (var game = new Game())
            {
                // A language click logs an analytics event that names the language and redraws the
                // visible texts at once.
                string printed = game.Run("wait 5", "click Language GERMAN");
                Assert.Contains("Analytics: Button Click | Button Clicked | Language : GERMAN | 0", printed);
                Assert.Equal("Einstellungen", Game.Text("Settings"));
                Assert.Equal("Musik", Game.Text("Music"));
                Assert.Equal(On, Game.Get<Text>("Language GERMAN").color);
                Assert.Equal(Off, Game.Get<Text>("Language ENGLISH").color);

                // Screens opened later, such as the settings title and the attempts label after a
                // death, also come out in German, and the choice is stored on the manager's
                // progress instance.
                game.Run("click Settings");
                Assert.Equal("Sprache", Game.Text("Language Title"));
                game.Run("click Level 1", "hit ground", "click Play", "hit death", "wait 1");
                Assert.Equal("Versuche", Game.Text("Attempts Label"));
                Assert.Equal(Languages.GERMAN, SingletonGameManager.instance.levelProgressInstance.currentLanguage);
            }
        }

        [Fact]
        public void ArabicAndBanglaRowsComeOutShapedAndConverted()
        {
            using (var game = new Game())
            {
                game.Run("wait 5", "click Language ARABIC");
                // The Arabic text must match the escaped sequence exactly, so shaping is checked
                // character by character, and it is drawn in Arial.
                Assert.Equal("\uFE95\uFE8D\uFEA9\uFE8D\uFEAA\uFECB\uFEF9\uFE8D", Game.Text("Settings"));
                Assert.Equal("Arial", Game.Get<Text>("Settings").font.name);

                // The Bangla strings are compared exactly as given and use "Bangali Font" on both
                // a settings label and Total Levels.
                game.Run("click Language BANGALI");
                Assert.Equal("\u2021mwUsm", Game.Text("Settings"));
                Assert.Equal("Kg&cb", Game.Text("Haptic"));
                Assert.Equal("Bangali Font", Game.Get<Text>("Settings").font.name);
                Assert.Equal("Bangali Font", Game.Get<Text>("Total Levels").font.name);

                // Switching back to ENGLISH restores plain text and Arial, so the font swap is
                // undone per language and does not persist.
                game.Run("click Language ENGLISH");
                Assert.Equal("Settings", Game.Text("Settings"));
                Assert.Equal("Arial", Game.Get<Text>("Total Levels").font.name);
            }
        }
    }
}
