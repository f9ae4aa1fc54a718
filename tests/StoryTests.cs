/*
 * These tests open a story scene from a save with all 18 levels completed, then check the start
 * text, slide stepping, the device-specific button sets and the button toggling driven by the
 * animation. OpenStory writes that save, restarts, waits past the splash, clicks the given story
 * button, waits 0.6 seconds and hands back the game for the caller to dispose. ShownSlides reports
 * which numbered slides are currently visible.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class StoryTests
    {
        /// <summary>
        /// ShownSlides returns each n from 1 to count whose "Slide n" object is shown, for example
        /// { 1 } when only the first slide is visible.
        /// </summary>
        private static int[] ShownSlides(int count) => Enumerable.Range(1, count).Where(i => Game.Shown("Slide " + i)).ToArray();

        /// <summary>
        /// The default 1080x1920 portrait size goes with the iPhone button set, and the theory
        /// passes 1536x2048 for the iPad set.
        /// </summary>
        private static Game OpenStory(string button, int width = 1080, int height = 1920)
        {
            var game = new Game(width, height);
            LevelProgress progress = Game.NewProgress(18);
            progress.allLevelCompleted = true;
            game.WriteSave(progress);
            game.Restart();
            game.Run("wait 5", "click " + button, "wait 0.6");
            return game;
        }

        [Fact]
        public void AStoryOpensWithItsStartTextThenShowsTheFirstSlide()
        {
            using (Game game = OpenStory("Story"))
            {
                // The start text shows first in the Beginning scene. After 2.85 more seconds the
                // controller and starter appear with slide 1, and the starter is gone 0.1 seconds
                // later.
                Assert.Equal("Beginning", SceneManager.GetActiveScene().name);
                Assert.True(Game.Shown("Start Text"));
                Assert.False(Game.Shown("Story Controller"));
                game.Run("wait 2.85");
                Assert.False(Game.Shown("Start Text"));
                Assert.True(Game.Shown("Story Controller") && Game.Shown("Story Starter"));
                Assert.Equal(new[] { 1 }, ShownSlides(7));
                Assert.True(Game.Shown("iPhone Buttons") && Game.Shown("iPhone Skip"));
                Assert.False(Game.Shown("iPad Buttons") || Game.Shown("iPad Skip"));
                game.Run("wait 0.1");
                Assert.False(Game.Shown("Story Starter"));
            }
        }

        [Fact]
        public void SlideButtonsMoveWithinTheStoryAndSkipReturnsToTheMenu()
        {
            using (Game game = OpenStory("End Story"))
            {
                // On End Story's two slides, Previous on slide 1 stays put, two Next clicks stop
                // at slide 2, Replay keeps the current slide, and Skip returns to build index 0.
                game.Run("wait 3", "click iPhone Previous");
                Assert.Equal(new[] { 1 }, ShownSlides(2));
                game.Run("click iPhone Next", "click iPhone Next");
                Assert.Equal(new[] { 2 }, ShownSlides(2));
                game.Run("click iPhone Replay");
                Assert.Equal(new[] { 2 }, ShownSlides(2));
                game.Run("click iPhone Previous");
                Assert.Equal(new[] { 1 }, ShownSlides(2));
                game.Run("click iPhone Skip", "wait 0.1");
                Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            }
        }

        [Theory]
        [InlineData("Story", 1080, 1920, "iPhone", 7)]
        [InlineData("End Story", 1536, 2048, "iPad", 2)]
        public void TheSlideAnimationTogglesTheButtonsAsTheSlideAllows(string story, int width, int height, string aspect, int slides)
        {
            using (Game game = OpenStory(story, width, height))
            {
                game.Run("wait 3");
                Assert.True(Game.Shown(aspect + " Buttons"));
                // Each EnableDisableButtonsFromAnimation event flips the button group. The first
                // call hides it, and the second shows it with Previous hidden on slide 1.
                game.Run("event EnableDisableButtonsFromAnimation");
                Assert.False(Game.Shown(aspect + " Buttons"));
                game.Run("event EnableDisableButtonsFromAnimation");
                Assert.Equal((false, true, true), (Game.Shown(aspect + " Previous"), Game.Shown(aspect + " Replay"), Game.Shown(aspect + " Next")));
                // Starting from slide 1, slides - 1 Next clicks reach the last slide, where the
                // show event hides Next instead of Previous.
                for (int i = 1; i < slides; i++)
                {
                    game.Run("click " + aspect + " Next");
                }
                game.Run("event EnableDisableButtonsFromAnimation", "event EnableDisableButtonsFromAnimation");
                Assert.Equal((true, true, false), (Game.Shown(aspect + " Previous"), Game.Shown(aspect + " Replay"), Game.Shown(aspect + " Next")));
                game.Run("click " + aspect + " Previous", "event EnableDisableButtonsFromAnimation", "event EnableDisableButtonsFromAnimation");
                // One Previous click lands on the second-to-last slide, so Previous shows only
                // when slides > 2. With the two iPad slides it returns to slide 1 and stays
                // hidden.
                Assert.Equal((slides > 2, true, true), (Game.Shown(aspect + " Previous"), Game.Shown(aspect + " Replay"), Game.Shown(aspect + " Next")));
            }
        }
    }
}
