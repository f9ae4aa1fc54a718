/*
 * Drives the main menu through the Game harness. Where a test needs a path that no command
 * reaches, it calls the menu and store objects directly. The tests cover world swipes and arrow
 * buttons, whether a world shows its levels or its purchase panel, level fillers, the settings and
 * exit panels, the story scenes, store purchases, promotions and the idle swipe hint. Most tests
 * first run "wait 5" after loading, as OpenLevel does, before sending commands. Saves are written
 * with WriteSave followed by Restart, so the menu reads them when it loads.
 */
using System.Linq;
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Camera x distance between neighbouring worlds: the world with index n, counted from 0,
        /// sits at n * Spacing.
        /// </summary>
        private const float Spacing = Play.Scenes.WorldSpacing;

        [Fact]
        public void SwipesAndIndicatorsMoveBetweenTheWorldsUpToTheEnds()
        {
            using (var game = new Game())
            {
                game.Run("wait 5");
                Assert.False(Game.Shown("Previous World"));
                // The first left swipe moves the camera from world 0 to Spacing and prints the
                // world-screen analytics line. The Previous World button is hidden at world 0.
                Assert.Contains("Analytics: Screen Log | World Screen | World : 2 | 2", game.Run("swipe left"));
                Assert.Equal(Spacing, Game.Position("Main Camera").x);
                // Four more steps reach 5 * Spacing, the last world. There the Next World button
                // is hidden, and a further left swipe leaves the camera where it is.
                game.Run("click Next World", "swipe left", "swipe left", "click Next World");
                Assert.Equal(5 * Spacing, Game.Position("Main Camera").x);
                Assert.False(Game.Shown("Next World"));
                game.Run("swipe left");
                Assert.Equal(5 * Spacing, Game.Position("Main Camera").x);
                // Swipe right and Previous World each step back one world, from 5 to 3, and both
                // arrow buttons show again.
                game.Run("swipe right", "click Previous World");
                Assert.Equal(3 * Spacing, Game.Position("Main Camera").x);
                Assert.True(Game.Shown("Next World") && Game.Shown("Previous World"));
            }
        }

        [Theory]
        [InlineData(3, 100, true)]
        [InlineData(3, 99, false)]
        [InlineData(6, 0, true)]
        public void AWorldShowsItsLevelsWhenThePreviousIsCompleteOrItIsBought(int unlocked, int completion, bool levelsShown)
        {
            using (var game = new Game())
            {
                LevelProgress progress = Game.NewProgress(unlocked);
                // Levels 1 and 2 are always at 100; only level 3's completion varies.
                for (int level = 1; level <= 3; level++)
                {
                    progress.levelProgressStorage[level] = new LevelProgress.LevelProperties { isUnlocked = true, completeAmount = level == 3 ? completion : 100 };
                }
                game.WriteSave(progress);
                game.Restart();
                game.Run("wait 5", "swipe left");
                // World 2 shows its levels when level 3 is at 100, or when level 4 is already
                // unlocked (unlocked = 6). A completion of 99 leaves the purchase panel. World 1
                // never shows either panel.
                Assert.Equal(levelsShown, Game.Shown("World 2 Levels"));
                Assert.Equal(!levelsShown, Game.Shown("World 2 Purchase"));
                Assert.True(Game.Find("World 1 Levels") == null && Game.Find("World 1 Purchase") == null);
            }
        }

        [Fact]
        public void TheCameraOpensOnTheWorldOfTheFirstAndLastLevelOfEachWorld()
        {
            using (var game = new Game())
            {
                MenuController menu = Object.FindObjectOfType<MenuController>();
                // Skips each world's middle level (level % 3 == 2). Level n puts the camera on
                // world (n - 1) / 3; for example, level 6 gives world 1 at Spacing, and level 7
                // gives world 2.
                foreach (int level in Enumerable.Range(1, 18).Where(l => l % 3 != 2))
                {
                    menu.ManualCameraPositionChange(level);
                    Assert.Equal(((level - 1) / 3) * Spacing, Game.Position("Main Camera").x);
                    Assert.Equal((level - 1) / 3, menu.currentWorld);
                }
            }
        }

        [Fact]
        public void FillersShowTheCompletionInSteps()
        {
            using (var game = new Game())
            {
                // CalculateFillAmount is not public, so it is called through reflection.
                MethodInfo fill = typeof(MenuController).GetMethod("CalculateFillAmount", BindingFlags.Instance | BindingFlags.NonPublic);
                MenuController menu = Object.FindObjectOfType<MenuController>();
                int[] amounts = { 0, 1, 33, 34, 50, 51, 67, 68, 99, 100 };
                float[] steps = { 0f, 0.17f, 0.17f, 0.5f, 0.5f, 0.67f, 0.67f, 0.83f, 0.83f, 1f };
                // At the boundary amounts tested, the fill steps are: 0 gives 0, 1 and 33 give
                // 0.17, 34 and 50 give 0.5, 51 and 67 give 0.67, 68 and 99 give 0.83, and 100
                // gives 1.
                Assert.Equal(steps, amounts.Select(a => (float)fill.Invoke(menu, new object[] { a })));

                LevelProgress progress = Game.NewProgress();
                progress.levelProgressStorage[2] = new LevelProgress.LevelProperties { isUnlocked = true, completeAmount = 40 };
                game.WriteSave(progress);
                game.Restart();
                game.Run("wait 5");
                // After a restart, a saved completion of 40 on level 2 shows a fill of 0.5 on its
                // filler, and levels with no completion show 0.
                Assert.Equal(new[] { 0f, 0.5f, 0f }, new[] { 1, 2, 3 }.Select(l => Game.Get<Image>("Level " + l + " Filler").fillAmount));
            }
        }

        [Fact]
        public void ABetterRunFillsTheLevelsFillerUpFromNothing()
        {
            using (var game = new Game())
            {
                // A first death on level 1 records some completion; the run then returns to the
                // menu.
                game.Run("wait 5", "click Level 1", "hit ground", "click Play", "wait 1", "hit death", "wait 1", "click Menu", "wait 0.1");
                // The filler starts at 0 after returning to the menu, is partway after 0.5 s, and
                // reaches the 0.17 step within 2 s more.
                Assert.Equal(0f, Game.Get<Image>("Level 1 Filler").fillAmount);
                game.Run("wait 0.5");
                Assert.InRange(Game.Get<Image>("Level 1 Filler").fillAmount, 0.001f, 0.16f);
                game.Run("wait 2");
                Assert.InRange(Game.Get<Image>("Level 1 Filler").fillAmount, 0.17f, 0.18f);
            }
        }

        [Fact]
        public void SettingsButtonAndBackKeyOpenAndCloseThePanels()
        {
            using (var game = new Game())
            {
                game.Run("wait 5", "click Settings");
                Assert.True(Game.Shown("Settings Panel"));
                // Clicking Settings again closes its panel.
                game.Run("click Settings");
                Assert.False(Game.Shown("Settings Panel"));
                // Escape first closes an open settings panel without opening the exit menu. With
                // nothing open, escape toggles the exit menu.
                game.Run("click Settings", "key escape");
                Assert.False(Game.Shown("Settings Panel") || Game.Shown("Exit Menu"));
                game.Run("key escape");
                Assert.True(Game.Shown("Exit Menu"));
                game.Run("key escape");
                Assert.False(Game.Shown("Exit Menu"));
                // After Exit No, neither the exit menu nor the World Panel is shown.
                game.Run("key escape", "click Exit No");
                Assert.False(Game.Shown("Exit Menu") || Game.Shown("World Panel"));
                // The haptic setting is turned off before quitting. Exit Yes prints the quit call,
                // and the save records the haptic status as off.
                game.Run("click Haptic", "key escape");
                Assert.Contains("Application.Quit", game.Run("click Exit Yes"));
                Assert.Equal(HapticStatus.HAPTIC_OFF, game.Save().currentHapticStatus);
            }
        }

        [Fact]
        public void MenuButtonsLoadTheLevelsAndTheStories()
        {
            using (var game = new Game())
            {
                game.Run("wait 5", "click Level 2");
                Assert.Equal(2, Application.loadedLevel);
                // Story first shows a loading screen. At 0.45 s scene 0 is still loaded, and by
                // 0.55 s the Beginning scene is active.
                game.Run("click Menu", "click Story");
                Assert.True(Game.Shown("Loading Screen"));
                game.Run("wait 0.45");
                Assert.Equal(0, Application.loadedLevel);
                game.Run("wait 0.1");
                Assert.Equal("Beginning", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                // Without completed levels, the End Story button stays locked after the story is
                // skipped.
                Assert.Contains("End Story is not interactable", game.Run("wait 3", "click iPhone Skip", "wait 0.1", "click End Story"));
            }
        }

        [Fact]
        public void EndStoryOpensFromTheStartAfterEveryLevelIsComplete()
        {
            using (var game = new Game())
            {
                LevelProgress progress = Game.NewProgress(18);
                progress.allLevelCompleted = true;
                game.WriteSave(progress);
                game.Restart();
                // A save with allLevelCompleted set makes End Story interactable as soon as the
                // menu restarts. Clicking it opens the Ending scene within 0.6 s.
                Assert.True(Game.Get<Button>("End Story").interactable);
                game.Run("wait 5", "click End Story", "wait 0.6");
                Assert.Equal("Ending", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void PurchasesReachTheStoreWhichAnswersUnpaid()
        {
            using (var game = new Game())
            {
                // The harness store refuses every purchase: world 2 reports not paid, all worlds
                // fails with a declined payment, and restore is unsupported on this platform.
                string printed = game.Run("wait 5", "swipe left", "click Buy World 2", "click Buy All Worlds", "click Restore Purchases");
                Assert.Contains("Store: lostroninunlockworld2 not paid", printed);
                Assert.Contains("OnPurchaseFailed: FAIL. Product: 'lostroninunlockallworlds', PurchaseFailureReason: PaymentDeclined", printed);
                Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", printed);
                // After the refused purchases, level 4 stays locked and world 2 still shows its
                // purchase panel.
                Assert.False(SingletonGameManager.instance.levelProgressInstance.levelProgressStorage[4].isUnlocked);
                Assert.True(Game.Shown("World 2 Purchase"));
            }
        }

        [Fact]
        public void APaidStoreUnlocksTheBoughtWorlds()
        {
            using (var game = new Game())
            {
                game.Run("wait 5", "swipe left");
                Purchaser purchaser = Object.FindObjectOfType<Purchaser>();
                // ProcessPurchase is called directly with a paid product. The world 2 id unlocks
                // levels 4 to 6 only and swaps in the World 2 Levels panel.
                purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.world_2_Purchase, ProductType.NonConsumable)));
                var levels = SingletonGameManager.instance.levelProgressInstance.levelProgressStorage;
                Assert.Equal(new[] { true, true, true, false }, new[] { 4, 5, 6, 7 }.Select(l => levels[l].isUnlocked));
                Assert.True(Game.Shown("World 2 Levels"));

                // The all-worlds id unlocks all 18 levels.
                purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.allWorldPurchase, ProductType.NonConsumable)));
                Assert.True(Enumerable.Range(1, 18).All(l => levels[l].isUnlocked));
            }
        }

        [Fact]
        public void AchievementsButtonTriesSignIn()
        {
            using (var game = new Game())
            {
                // Only the text printed after the echoed click is searched, so the authentication
                // failure must come from the button press and not from the menu's start-up.
                Assert.Contains("Failed to authenticate", game.Run("wait 5", "click Achievements").Split("> click Achievements")[1]);
            }
        }

        [Fact]
        public void PromotionsTakeTurnsAndOpenTheirStorePages()
        {
            using (var game = new Game())
            {
                game.Run("wait 5");
                // Two promotions take turns across menu loads, and the first one is shown at
                // start.
                Assert.True(Game.Shown("Mukticamp Promotion") && !Game.Shown("Dorviza Promotion"));
                // Clicking the shown promotion opens its store page and logs the button click.
                // After a level and a return to the menu, the other promotion is shown, and one
                // more round brings the first back.
                string printed = game.Run("click Mukticamp", "click Level 1", "click Menu", "wait 0.1");
                Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.fenrinex.mukticamp", printed);
                Assert.Contains("Analytics: Button Click | Button Clicked | Mukticamp Button | 0", printed);
                Assert.True(Game.Shown("Dorviza Promotion") && !Game.Shown("Mukticamp Promotion"));
                Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/developer?id=Dorviza+Games+Inc", game.Run("click More Games"));
                game.Run("click Level 1", "click Menu", "wait 0.1");
                Assert.True(Game.Shown("Mukticamp Promotion"));
            }
        }

        [Fact]
        public void CameraFollowsTheHeldPointerAndTheSwipeHintWaitsForIdleness()
        {
            using (var game = new Game())
            {
                // The swipe hint is hidden at 4 s and shown by 5.1 s of idleness.
                game.Run("wait 4");
                Assert.False(Game.Shown("Swipe Hint"));
                game.Run("wait 1.1");
                Assert.True(Game.Shown("Swipe Hint"));
                // Half the visible width: orthographicSize times the 1080 / 1920 screen aspect.
                float held = Object.FindObjectOfType<Camera>().orthographicSize * 1080f / 1920f;
                // After a "drag 1080", the camera x sits at that half width. Two more drags leave
                // it there, and the drags hide the swipe hint.
                game.Run("drag 1080");
                Assert.Equal(held, Game.Position("Main Camera").x, 3);
                game.Run("drag 1080", "drag 1080");
                Assert.Equal(held, Game.Position("Main Camera").x, 3);
                Assert.False(Game.Shown("Swipe Hint"));
            }
        }
    }
}
