using Microsoft.Xna.Framework.Input;
using Teleportationman.GameMenu;
using Xunit;

namespace Teleportationman.Tests
{
    [Collection("Game")]
    public sealed class TitleMenuTests
    {
        readonly GameDriver game;
        public TitleMenuTests(GameDriver game) { this.game = game; }

        [Fact]
        public void StartsOnTheTitleMenuAndExitQuits() => game.Run(() =>
        {
            Assert.IsType<TitleMenu>(GameDriver.CurrentMenu);
            Assert.Equal(new[] { "Play", "Credits", "Exit" }, GameDriver.Entries);
            Assert.Equal("Play", GameDriver.FocusedEntry);

            game.Press(Keys.Down, Keys.Down);
            Assert.Equal("Exit", GameDriver.FocusedEntry);
            Assert.False(game.ExitRequested);
            game.Press(Keys.Enter);
            Assert.True(game.ExitRequested);
        });
    }
}
