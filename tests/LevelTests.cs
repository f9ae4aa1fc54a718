/*
 * Runs whole levels through the Game harness. Each test writes a save, opens a level from the
 * menu, sends text commands such as hit, enter, tap, click and wait, and then checks positions,
 * velocities, shown objects, printed log lines or the save file read back after "quit". Every test
 * builds its own Game in a using block, so Dispose resets the engine and deletes the temporary
 * save folder between tests. Command order matters: most physics and panel checks only hold after
 * "hit ground" and "click Play" have started the run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Looked up again on every use, so it always refers to the Player of the scene that is
        /// currently loaded, even after a Restart or a scene change.
        /// </summary>
        private static Rigidbody2D Body => Game.Get<Rigidbody2D>("Player");

        /// <summary>
        /// Sets only the vertical speed to -1 and keeps the horizontal one, which puts the player
        /// into a falling state. The jump tests use this to tell an air jump (the speed is set back
        /// to 5) from an ignored tap (the speed stays -1).
        /// </summary>
        private static void Fall()
        {
            Body.velocity = new Vector2(Body.velocity.x, -1);
        }

        [Fact]
        public void TheRunStartsWithThePlayButtonAndCountsTheCompletion()
        {
            using (var game = new Game())
            {
                LevelProgress progress = Game.NewProgress(18);
                progress.levelProgressStorage[2] = new LevelProgress.LevelProperties { isUnlocked = true, lastDeathPlaceX = 42 };
                // The save passed in replaces the default save, which has every level unlocked.
                // OpenLevel returns what was printed while the menu opened the level, and that
                // text includes the attempt's analytics line.
                Assert.Contains("Analytics: Level Trial | Attempted Level | Level : 2 | 2", game.OpenLevel(2, progress));
                // A saved death place of 42 for level 2 appears as a marker at that x before any
                // play starts.
                Assert.Equal(42, Game.Position("last death point(Clone)").x);
                game.Run("wait 1");
                // Waiting a second without pressing Play leaves the player at its start x of 0.
                Assert.Equal(0, Game.Position("Player").x);
                game.Run("click Play", "wait 2");
                // Two seconds after Play the player is near x = 10, which matches the horizontal
                // speed of 5 checked in the jump test. The range allows for frame timing.
                Assert.InRange(Game.Position("Player").x, 9.9f, 10.3f);
                // The score text is the player's x rounded up, followed by a percent sign; for
                // example, x = 10.1 gives "11%".
                Assert.Equal(Mathf.CeilToInt(Game.Position("Player").x) + "%", Game.Text("Score"));
                Assert.Equal(Game.Position("Player").x, Game.Position("Main Camera").x, 3);
            }
        }

        [Fact]
        public void ATapJumpsAndASecondTapInTheAirJumpsOnceMore()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                game.Run("hit ground", "click Play");
                // Dust plays while the player is on the ground during a run and stops once it
                // leaves the ground.
                Assert.True(Game.Get<ParticleSystem>("dust particle").isPlaying);
                game.Run("tap", "leave ground");
                Assert.Equal(5, Body.velocity.y);
                Assert.False(Game.Get<ParticleSystem>("dust particle").isPlaying);
                // After the ground jump, one tap while falling jumps again and sets the vertical
                // speed back to 5.
                Fall();
                game.Run("tap");
                Assert.Equal(5, Body.velocity.y);
                // A tap while still rising also leaves the speed at 5, so this step alone cannot
                // show whether the tap was ignored or jumped.
                game.Run("tap");
                Assert.Equal(5, Body.velocity.y);
                // Falling once more, a further tap leaves the speed at -1, because no air jump is
                // left.
                Fall();
                game.Run("tap");
                Assert.Equal(-1, Body.velocity.y);
                // Landing gives the jump back. The horizontal speed stays at 5 throughout.
                game.Run("hit ground", "tap");
                Assert.Equal(5, Body.velocity.y);
                Assert.Equal(5, Body.velocity.x);
            }
        }

        [Fact]
        public void PowerUpsAreConsumedAndChangeWhatATapDoesUntilLanding()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                // Entering the zigzag pickup removes the scene object and spawns a zigzag(Clone)
                // marker. With it, the run moves at (5, 5), and a tap flips the vertical speed to
                // -5 instead of jumping.
                game.Run("hit ground", "click Play", "enter zigzag");
                Assert.False(Game.Shown("zigzag"));
                Assert.True(Game.Shown("zigzag(Clone)"));
                Assert.Equal((5f, 5f), (Body.velocity.x, Body.velocity.y));
                game.Run("tap", "wait 0.1");
                Assert.Equal((5f, -5f), (Body.velocity.x, Body.velocity.y));

                // The infinite-jump pickup replaces the zigzag marker with its own. While it
                // lasts, every tap while falling jumps again; three in a row succeed here, unlike
                // the single air jump of the previous test.
                game.Run("enter infinite-jump");
                Assert.False(Game.Shown("zigzag(Clone)") || Game.Shown("infinite-jump"));
                Assert.True(Game.Shown("infinite(Clone)"));
                for (int i = 0; i < 3; i++)
                {
                    Fall();
                    game.Run("tap");
                    Assert.Equal(5, Body.velocity.y);
                }
                // Landing ends the power-up and removes its marker.
                game.Run("hit ground");
                Assert.False(Game.Shown("infinite(Clone)"));
            }
        }

        [Fact]
        public void APortalHoldsTheCameraAndSendsThePlayerToItsOutPosition()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                // The camera's x is recorded right after entering the portal.
                game.Run("hit ground", "click Play", "wait 1", "enter portal");
                float held = Game.Position("Main Camera").x;
                game.Run("wait 0.45");
                // 0.45 s later the player sits exactly at x = 60 while the camera has not moved.
                // After another 0.5 s the player has moved past 61 and the camera follows it
                // again.
                Assert.Equal(60, Game.Position("Player").x);
                Assert.Equal(held, Game.Position("Main Camera").x);
                game.Run("wait 0.5");
                Assert.True(Game.Position("Player").x > 61);
                Assert.Equal(Game.Position("Player").x, Game.Position("Main Camera").x, 3);
            }
        }

        [Fact]
        public void SpringsBounceThePlayerAndOnlyTheLevelSpringVibrates()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                // Hitting the level spring prints a vibrate call, sets the velocity to (5, 10) and
                // squashes the spring below scale 1. The spawned Spring Platform sits at the
                // Spring Top point.
                Assert.Contains("Handheld.Vibrate", game.Run("hit ground", "click Play", "hit spring"));
                Assert.Equal((5f, 10f), (Body.velocity.x, Body.velocity.y));
                Assert.True(Game.Find("spring").transform.localScale.y < 1);
                Assert.Equal(Game.Position("Spring Top"), Game.Position("Spring Platform(Clone)"));
                game.Run("wait 0.2");
                // Within 0.2 s the spring's scale is back to 1.
                Assert.Equal(1f, Game.Find("spring").transform.localScale.y, 3);

                // The menu spring bounces the player to a vertical speed of 7.5 without vibrating.
                Assert.DoesNotContain("Handheld.Vibrate", game.Run("hit menu-spring"));
                Assert.Equal(7.5f, Body.velocity.y);
            }
        }

        /// <summary>
        /// One enemy kind per level: squish and rotating enemies move along x, the vertical enemy
        /// along y. Rotating ones must show a turned body and squish ones a rescaled Enemy object.
        /// </summary>
        [Theory]
        [InlineData(1, "squish")]
        [InlineData(2, "vertical")]
        [InlineData(3, "rotating")]
        public void EnemiesPatrolAndDieWhenHit(int level, string kind)
        {
            using (var game = new Game())
            {
                game.OpenLevel(level);
                game.Run("wait 0.5");
                Transform enemy = Game.Find("Enemy Body").transform;
                Assert.True(kind == "vertical" ? enemy.position.y > 0 : enemy.position.x > 40);
                Assert.True(kind != "rotating" || enemy.eulerAngles.z != 0);
                Assert.True(kind != "squish" || Game.Find("Enemy").transform.localScale.y != 1);
                float start = kind == "vertical" ? enemy.position.y : enemy.position.x;
                // Six frames of 0.05 s (0.3 s in total) move the enemy by 0.9 along its axis,
                // which is 3 units per second over this stretch.
                for (int frame = 0; frame < 6; frame++)
                {
                    EngineHost.Frame(0.05f);
                }
                Assert.Equal(start + 0.9f, kind == "vertical" ? enemy.position.y : enemy.position.x, 3);
                game.Run("wait 2.5");
                // After 2.5 s more the enemy is below y = 3 for the vertical kind, or below x = 44
                // for the others.
                Assert.True(kind == "vertical" ? enemy.position.y < 3 : enemy.position.x < 44);

                game.Run("hit ground", "click Play", "enter Star Trigger", "hit enemy-death");
                // After the star trigger and the enemy hit, the vertical speed becomes 5 / 1.5 *
                // 0.02, about 0.067, and the flame is hidden.
                Assert.Equal(5f / 1.5f * 0.02f, Body.velocity.y, 3);
                Assert.False(Game.Shown("flame"));
                // The dead enemy then sinks. After a further 1.1 s the Enemy object is gone.
                float y = enemy.position.y;
                game.Run("wait 0.5");
                Assert.True(enemy.position.y < y);
                game.Run("wait 1.1");
                Assert.False(Game.Shown("Enemy"));
                game.Run("enter Finish", "wait 0.1");
                // Finishing after the kill shows the third star.
                Assert.True(Game.Shown("Star 3"));
            }
        }

        [Fact]
        public void DeathSavesTheRunAndShowsTheEndPanelWithoutStars()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                game.Run("hit ground", "click Play", "wait 1");
                float layer = Game.Position("Far Layer").x;
                // The far layer's x is recorded while the run is moving. The death prints a
                // vibrate call and at once moves the camera off y = 1, but the end panel is not
                // shown yet.
                string printed = game.Run("hit death");
                Assert.Contains("Handheld.Vibrate", printed);
                Assert.NotEqual(1f, Game.Position("Main Camera").y);
                Assert.False(Game.Shown("Game End Panel"));
                // After 0.8 s a Dead Man body is spawned. The panel shows one attempt, no star and
                // no Next Level button.
                game.Run("wait 0.8");
                Assert.True(Game.Shown("Dead Man(Clone)"));
                Assert.True(Game.Shown("Game End Panel"));
                Assert.Equal("1", Game.Text("Text Attempts"));
                Assert.False(Game.Shown("Star 1") || Game.Shown("Next Level"));
                // Later the far layer is still at the x recorded before the death, the camera is
                // back at y = 1, and the music has stopped.
                game.Run("wait 1.2");
                Assert.Equal(layer, Game.Position("Far Layer").x);
                Assert.Equal(1f, Game.Position("Main Camera").y);
                Assert.False(Game.Get<AudioSource>("Music Player").isPlaying);

                // Quitting writes the save. After this one attempt, level 1 records a completion
                // of 6 and a death place between 4 and 5.2, and the completion text reads 6% or
                // 7%.
                game.Run("quit");
                LevelProgress.LevelProperties saved = game.Save().levelProgressStorage[1];
                Assert.Equal((1, 6), (saved.totalAttempts, saved.completeAmount));
                Assert.InRange(saved.lastDeathPlaceX, 4, 5.2f);
                Assert.Matches("^[67]%$", Game.Text("Text Completion"));
            }
        }

        [Fact]
        public void FinishSavesTheLevelCompleteAndRatesTheRun()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                // Entering Finish right after Play completes the level. The completion analytics
                // line is printed, the celebration particle appears at x = 100, one star and Next
                // Level are shown, and the completion text reads 100%.
                string printed = game.Run("hit ground", "click Play", "enter Finish", "wait 0.2");
                Assert.Contains("Analytics: Level Completion | Level Completed | Level : 1 | 1", printed);
                Assert.True(Game.Shown("Level Complete Celebration Particle"));
                Assert.Equal(100, Game.Position("Level Complete Celebration Particle").x);
                Assert.True(Game.Shown("Star 1") && !Game.Shown("Star 2") && Game.Shown("Next Level"));
                Assert.Equal("100%", Game.Text("Text Completion"));
                Assert.DoesNotContain("achievement", printed);
                game.Run("quit");
                // The save holds a completion of 100 and one attempt.
                Assert.Equal((100, 1), (game.Save().levelProgressStorage[1].completeAmount, game.Save().levelProgressStorage[1].totalAttempts));
            }
        }

        [Theory]
        [InlineData(3, 100, "ACHIEVEMENT_WORLD_1_ID")]
        [InlineData(3, 99, null)]
        [InlineData(18, 100, "ACHIEVEMENT_ALL_WORLD_ID")]
        public void TheLastLevelOfAWorldReportsItsAchievement(int level, int others, string achievement)
        {
            using (var game = new Game())
            {
                LevelProgress progress = Game.NewProgress(18);
                // Every level before the tested one gets the given completion. The tested level
                // keeps the unlocked default from NewProgress.
                foreach (int other in Enumerable.Range(1, level - 1))
                {
                    progress.levelProgressStorage[other] = new LevelProgress.LevelProperties { isUnlocked = true, completeAmount = others };
                }
                game.OpenLevel(level, progress);
                string printed = game.Run("hit ground", "click Play", "enter Finish", "wait 0.3");
                // When the achievement is reported, the Social line and the failure to report it
                // are both printed; when it is not, neither appears.
                Assert.Equal(achievement != null, printed.Contains("Social: achievement " + achievement));
                Assert.Equal(achievement != null, printed.Contains("Failed to report achievement"));
                // Expected fill of World Completion for each case: 99 on the other levels leaves
                // 1, level 3 with every other level at 100 gives 0, and level 18 gives 0.8.
                Assert.Equal(achievement == null ? 1f : level == 3 ? 0f : 0.8f, Game.Get<Image>("World Completion").fillAmount);
                game.Run("quit");
                // After quitting and restarting, End Story is interactable only in the level 18
                // case.
                game.Restart();
                Assert.Equal(level == 18, Game.Get<Button>("End Story").interactable);
            }
        }

        [Fact]
        public void AWorseRunKeepsTheBetterCompletion()
        {
            using (var game = new Game())
            {
                LevelProgress progress = Game.NewProgress(18);
                progress.levelProgressStorage[1] = new LevelProgress.LevelProperties { isUnlocked = true, completeAmount = 80, totalAttempts = 4 };
                game.OpenLevel(1, progress);
                // Level 1 starts with a saved completion of 80 and 4 attempts. A death about one
                // second into the run raises the attempts to 5 but keeps the completion at 80,
                // since this run reached less.
                game.Run("hit ground", "click Play", "wait 1", "hit death", "wait 1", "quit");
                Assert.Equal((80, 5), (game.Save().levelProgressStorage[1].completeAmount, game.Save().levelProgressStorage[1].totalAttempts));
            }
        }

        [Fact]
        public void CompletionCapsAt99UntilTheFinishAndNeverGoesBelowZero()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                // CountPercentageCompletion is called directly, with the player placed by hand. x
                // = -3 gives 0, and x = 99.5 gives 99, not 100. Once Finish has been entered, even
                // x = 50 gives 100.
                PlayerController player = Object.FindObjectOfType<PlayerController>();
                player.transform.position = new Vector3(-3, 0, 0);
                Assert.Equal(0, player.CountPercentageCompletion());
                player.transform.position = new Vector3(99.5f, 0, 0);
                Assert.Equal(99, player.CountPercentageCompletion());
                game.Run("enter Finish");
                player.transform.position = new Vector3(50, 0, 0);
                Assert.Equal(100, player.CountPercentageCompletion());
            }
        }

        [Fact]
        public void EndPanelButtonsRetryGoOnOrReturnToTheMenu()
        {
            using (var game = new Game())
            {
                game.OpenLevel(4);
                // Retry after a death reloads scene 4 with the player back at x = 0.
                game.Run("hit ground", "click Play", "wait 1", "hit death", "wait 1", "click Retry", "wait 0.1");
                Assert.Equal(4, Application.loadedLevel);
                Assert.Equal(0, Game.Position("Player").x);
                // Next Level after finishing loads scene 5.
                game.Run("hit ground", "click Play", "enter Finish", "wait 0.1", "click Next Level", "wait 0.1");
                Assert.Equal(5, Application.loadedLevel);
                // Menu loads scene 0 showing World 2 Levels, the world that holds level 5 ((5 - 1)
                // / 3 = 1, the second world).
                game.Run("hit ground", "click Play", "hit death", "wait 1", "click Menu", "wait 0.1");
                Assert.Equal(0, Application.loadedLevel);
                Assert.True(Game.Shown("World 2 Levels"));
            }
        }

        [Fact]
        public void ScoreButtonCountsAndKeepsTheHighestScore()
        {
            using (var game = new Game())
            {
                game.OpenLevel(5);
                // Each Add Score click counts up in Score View and is written to current.bat.
                game.Run("click Add Score", "click Add Score");
                Assert.Equal("2", Game.Text("Score View"));
                Assert.Equal(2, ScoreController.ReadFromBinaryFile<int>(Path.Combine(game.DataPath, "current.bat")));
                // After a retry the count starts again at 1, while highest.bat keeps the earlier
                // 2.
                game.Run("hit ground", "click Play", "hit death", "wait 1", "click Retry", "wait 0.1", "click Add Score");
                Assert.Equal(1, ScoreController.ReadFromBinaryFile<int>(Path.Combine(game.DataPath, "current.bat")));
                Assert.Equal(2, ScoreController.ReadFromBinaryFile<int>(Path.Combine(game.DataPath, "highest.bat")));
            }
        }

        [Fact]
        public void TheScenesMovingPartsRun()
        {
            using (var game = new Game())
            {
                game.OpenLevel(1);
                game.Run("wait 1");
                // After a second, the parallax layers have drifted left, with the near layer
                // further left than the far one.
                Assert.True(Game.Position("Far Layer").x < 0 && Game.Position("Near Layer").x < Game.Position("Far Layer").x);
                Assert.InRange(Game.Find("Sun Part 1").transform.eulerAngles.z, -6f, -5f);
                Assert.True(Game.Shown("Swipe Hint") == false);

                game.OpenLevel(2);
                game.Run("wait 1");
                Assert.InRange(Game.Find("Blade 1").transform.eulerAngles.z, 300f, 340f);

                game.OpenLevel(4);
                // 600 waits of 0.02 s cover 12 s of level 4. Distinct leaves exactly two
                // background colours, so the background alternates between two colours.
                Color[] seen = Enumerable.Range(0, 600).Select(i => { game.Run("wait 0.02"); return Camera.main.backgroundColor; }).Distinct().ToArray();
                Assert.Equal(2, seen.Length);

                game.OpenLevel(16);
                // Sampled every 0.25 s on level 16, the spark is shown, hidden, shown and hidden.
                bool[] sparks = Enumerable.Range(0, 4).Select(i => { game.Run("wait 0.25"); return Game.Shown("Spark 1"); }).ToArray();
                Assert.Equal(new[] { true, false, true, false }, sparks);

                game.OpenLevel(9);
                // Within 0.1 s of opening, level 9 prints these five object names in this order.
                Assert.Contains("Player\nzigzag\ninfinite-jump\nportal\nEnemy Body\n", game.Run("wait 0.1"));

                game.OpenLevel(3);
                // A right click during a run on level 3 puts the player back at x = 0.
                game.Run("hit ground", "click Play", "wait 1", "rightclick", "wait 0.1");
                Assert.Equal(0, Game.Position("Player").x);
            }
        }
    }
}
