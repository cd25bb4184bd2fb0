/*
 * Tests that each level starts at its beginning with music, that Escape pauses play, that falling
 * or losing all HP opens the death menu, and that each level's exit leads on to the next level
 * and, after the last, to the music credits. Every step starts from the title menu through
 * GameDriver.StartLevel or ExitToTitle.
 */
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Teleportationman.GameMenu;
using Teleportationman.GameStateManagement;
using Teleportationman.Levels;
using Xunit;
using static Teleportationman.Tests.GameDriver;

namespace Teleportationman.Tests
{
    [Collection("Game")]
    public sealed class LevelTests
    {
        readonly GameDriver game;
        public LevelTests(GameDriver game) { this.game = game; }

        [Fact]
        public void EachLevelStartsFromItsBeginning() => game.Run(() =>
        {
            // Level One starts at X 35, on ground between Y 362 and 368, with its song playing.
            game.StartLevel(0);
            Assert.IsType<firstLevel>(CurrentLevel);
            Assert.Equal(35, Player.thePosition.X);
            Assert.InRange(Player.thePosition.Y, 362, 368);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("SeedOfFaith", MediaPlayer.Queue.ActiveSong.Name);

            game.ExitToTitle();
            game.StartLevel(1);
            Assert.IsType<SpaceLevel1>(CurrentLevel);
            Assert.Equal(10, Player.thePosition.X);
            Assert.InRange(Player.thePosition.Y, 400, 412);

            game.ExitToTitle();
            game.StartLevel(2);
            Assert.IsType<SpaceLevel2>(CurrentLevel);
            Assert.Equal(10, Player.thePosition.X);
            Assert.InRange(Player.thePosition.Y, 550, 566);
        });

        [Fact]
        public void EscapePausesTheLevelUntilEscapeAgainOrExitToMenu() => game.Run(() =>
        {
            game.StartLevel(0);
            // The player is moving right before the pause, so an unchanged position during the
            // pause shows that play has stopped.
            game.Hold(20, Keys.Right);
            game.Press(Keys.Escape);
            Assert.IsType<EscapeMenu>(CurrentMenu);
            Assert.True(GSMenu.Popup);
            Vector2 frozen = Player.thePosition;
            // Holding Right while the popup is open leaves the player exactly where it was.
            game.Hold(30, Keys.Right);
            Assert.Equal(frozen, Player.thePosition);

            // A second Escape closes the popup, and the held Right moves the player on again.
            game.Press(Keys.Escape);
            Assert.True(game.InLevel);
            game.Hold(30, Keys.Right);
            Assert.True(Player.thePosition.X > frozen.X);

            // Down, Enter in the pause menu picks its second entry, which returns to the title
            // menu.
            game.Press(Keys.Escape, Keys.Down, Keys.Enter);
            Assert.IsType<GSMenu>(game.CurrentState);
            Assert.IsType<TitleMenu>(CurrentMenu);
        });

        [Fact]
        public void FallingOrLosingAllHpOpensTheDeathMenu() => game.Run(() =>
        {
            // From X 4400, running right ends in a fall below YDeathMargin.
            WriteCheckPoint("firstLevel", 1, 4400, 366);
            game.StartLevel(0, 1);
            game.HoldUntil(() => CurrentMenu is DeathMenu, 240, Keys.Right);
            Assert.True(Player.Dead);
            Assert.True(Player.thePosition.Y > CurrentLevel.YDeathMargin);
            // One more frame runs before the death menu's Messages count of 300 and its Played
            // flag are read.
            game.Frames(1);
            Assert.Equal(300, ((IList)Get(CurrentMenu, "Messages")).Count);
            Assert.True((bool)Get(CurrentMenu, "Played"));
            // Escape from the death menu goes back to the title.
            game.Press(Keys.Escape);
            Assert.IsType<GSMenu>(game.CurrentState);
            Assert.IsType<TitleMenu>(CurrentMenu);

            // With 1 HP and a testMob on top of the player, the first contact brings HP to 0 and
            // opens the death menu.
            WriteCheckPoint("firstLevel", 1, 1000, 366, 1, new[] { ("testMob", 1000f, 366f) });
            game.StartLevel(0, 1);
            game.HoldUntil(() => CurrentMenu is DeathMenu, 120);
            Assert.Equal(0, Player.theHP);
            // Down, Enter in the death menu also leads to the title.
            game.Press(Keys.Down, Keys.Enter);
            Assert.IsType<GSMenu>(game.CurrentState);
            Assert.IsType<TitleMenu>(CurrentMenu);
        });

        [Fact]
        public void TheExitOfEachLevelStartsTheNextAndTheLastOpensTheMusicCredits() => game.Run(() =>
        {
            // The checkpoint is near Level One's exit. Running right switches to SpaceLevel1,
            // which after one more frame is loaded, with the player between X 10 and 30.
            WriteCheckPoint("firstLevel", 1, 24500, 445);
            game.StartLevel(0, 1);
            game.HoldUntil(() => CurrentLevel is SpaceLevel1, 120, Keys.Right);
            game.Frames(1);
            Assert.True(CurrentLevel.LoadedContent);
            Assert.InRange(Player.thePosition.X, 10, 30);

            game.ExitToTitle();
            WriteCheckPoint("SpaceLevel1", 1, 5700, 357);
            game.StartLevel(1, 1);
            game.HoldUntil(() => CurrentLevel is SpaceLevel2, 120, Keys.Right);
            game.Frames(1);
            Assert.True(CurrentLevel.LoadedContent);
            Assert.InRange(Player.thePosition.X, 10, 30);

            game.ExitToTitle();
            WriteCheckPoint("SpaceLevel2", 1, 5800, 277);
            game.StartLevel(2, 1);
            // The last level's exit leaves the level state and shows CreditsMusicMenu.
            game.HoldUntil(() => game.CurrentState is GSMenu, 120, Keys.Right);
            Assert.IsType<CreditsMusicMenu>(CurrentMenu);
        });
    }
}
