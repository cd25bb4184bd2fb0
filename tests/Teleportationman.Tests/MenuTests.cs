/*
 * Tests the title menu's entries and music, how Up and Down move the focus, and how Enter and
 * Escape move between the credits, play and checkpoint menus. Focus is read by reflection through
 * GameDriver's FocusedEntry.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Teleportationman.GameMenu;
using Xunit;
using static Teleportationman.Tests.GameDriver;

namespace Teleportationman.Tests
{
    [Collection("Game")]
    public sealed class MenuTests
    {
        readonly GameDriver game;
        public MenuTests(GameDriver game) { this.game = game; }

        [Fact]
        public void StartsOnTheTitleMenuAndExitQuits() => game.Run(() =>
        {
            // The back buffer is 1280 by 720.
            Assert.Equal(new Rectangle(0, 0, 1280, 720), game.Game.GraphicsDevice.PresentationParameters.Bounds);
            Assert.IsType<TitleMenu>(CurrentMenu);
            Assert.Equal(new[] { "Play", "Credits", "Exit" }, Entries);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("JustWorldLies", MediaPlayer.Queue.ActiveSong.Name);
            Assert.Equal("Play", FocusedEntry);

            // Two Downs from Play focus Exit. Enter on Exit raises Game.Exiting, which GameDriver
            // cancels and records in ExitRequested, so the game keeps running for later tests.
            game.Press(Keys.Down, Keys.Down);
            Assert.Equal("Exit", FocusedEntry);
            Assert.False(game.ExitRequested);
            game.Press(Keys.Enter);
            Assert.True(game.ExitRequested);
        });

        [Fact]
        public void UpAndDownMoveTheFocusEnterChoosesAndEscapeGoesBack() => game.Run(() =>
        {
            // Frames of 50 ms add up to exactly the menus' 150 ms input delay.
            TimeSpan frameTime = game.Game.TargetElapsedTime;
            // The frame time is changed only for these two presses. It is restored right after, so
            // later presses run at the usual frame time.
            game.Game.TargetElapsedTime = TimeSpan.FromMilliseconds(50);
            game.Press(Keys.Down, Keys.Down);
            game.Game.TargetElapsedTime = frameTime;
            Assert.Equal("Exit", FocusedEntry);
            // From Exit, three Ups end on Play, not on Exit: the focus stops at the first entry
            // instead of wrapping around.
            game.Press(Keys.Up, Keys.Up);

            game.Press(Keys.Up);
            Assert.Equal("Play", FocusedEntry);
            // Down, Enter on the title menu opens the credits.
            game.Press(Keys.Down, Keys.Enter);
            Assert.IsType<CreditsMenu>(CurrentMenu);
            game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down);
            Assert.Equal("Riverbeat Audio (Click for Info)", FocusedEntry);
            game.Press(Keys.Enter);
            Assert.IsType<CreditsMusicMenu>(CurrentMenu);
            game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down);
            Assert.Equal("Back", FocusedEntry);
            game.Press(Keys.Enter);
            Assert.IsType<CreditsMenu>(CurrentMenu);
            Assert.Equal("Alex Sample (Code Monkey, Sound Effects, Small Graphics)", FocusedEntry);
            game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
            Assert.IsType<TitleMenu>(CurrentMenu);

            // Enter, Down, Enter opens Level One's checkpoint menu. Down, Enter there picks Back
            // and returns to the Play menu.
            game.Press(Keys.Enter, Keys.Down, Keys.Enter);
            Assert.IsType<CPMenu>(CurrentMenu);
            game.Press(Keys.Down, Keys.Enter);
            Assert.IsType<PlayMenu>(CurrentMenu);
            // Escape from a menu opened from the Play menu returns to the Play menu.
            game.Press(Keys.Down, Keys.Enter, Keys.Escape);
            Assert.IsType<PlayMenu>(CurrentMenu);
            game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
            Assert.IsType<TitleMenu>(CurrentMenu);

            // Escape leaves the credits for the title. Escape on the title itself stays on the
            // title menu.
            game.Press(Keys.Down, Keys.Enter, Keys.Escape);
            Assert.IsType<TitleMenu>(CurrentMenu);
            game.Press(Keys.Escape);
            Assert.IsType<TitleMenu>(CurrentMenu);
        });
    }
}
