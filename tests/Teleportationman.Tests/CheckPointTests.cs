/*
 * Tests checkpoint saving and renewal, the checkpoint menu, Continue, and the last-checkpoint
 * entry of the pause and death menus. Each test goes through the shared GameDriver, on the game's
 * thread, starting from the title menu with the CheckPoints folder deleted. Checkpoint files are
 * written to disk with WriteCheckPoint before a level is started, so the game loads them as if it
 * had saved them itself. Keys are then driven frame by frame, and the game's private state and the
 * saved XML are read back by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Input;
using Teleportationman.GameMenu;
using Teleportationman.Levels;
using Xunit;
using static Teleportationman.Tests.GameDriver;

namespace Teleportationman.Tests
{
    /// <summary>
    /// Every test class is in the "Game" collection, so all of them share the one GameDriver
    /// fixture and its single Game1, and they run one after another rather than in parallel.
    /// </summary>
    [Collection("Game")]
    public sealed class CheckPointTests
    {
        readonly GameDriver game;
        public CheckPointTests(GameDriver game) { this.game = game; }

        [Fact]
        public void PassingACheckPointSavesItAndRenewingItDeletesLaterOnes() => game.Run(() =>
        {
            // Checkpoint 1 has script 0 marked used and one testMob ahead at 8300. StartLevel(0,
            // 1) picks Level One and then entry 1 of its checkpoint menu.
            WriteCheckPoint("firstLevel", 1, 6500, 464, 4, new[] { ("testMob", 8300f, 363f) }, 0);
            game.StartLevel(0, 1);
            // The limit of 120 frames is two seconds of game time at 1/60 s a frame; the test
            // fails if 02.xml has not appeared by then.
            game.HoldUntil(() => File.Exists("CheckPoints/firstLevel/02.xml"), 120, Keys.Right);
            Assert.Contains("New CheckPoint!", Messages);

            XElement saved = XDocument.Load("CheckPoints/firstLevel/02.xml").Root;
            XElement player = saved.Element("Teleportationman.Player1");
            // The saved X is only checked to lie within a range, so the assert does not depend on
            // the exact frame on which the save happens.
            Assert.InRange(float.Parse(player.Element("Position").Attribute("X").Value), 6770, 7170);
            Assert.Equal("4", player.Element("HP").Attribute("Amount").Value);
            XElement mob = Assert.Single(saved.Element("Mobs").Elements());
            Assert.Equal("Teleportationman.Mobs.testMob", mob.Name.LocalName);
            // The mob's X comes back exactly as checkpoint 1 gave it, 8300.
            Assert.Equal("8300", mob.Element("Position").Attribute("X").Value);
            // Only script index 0 is listed as used, the same as in checkpoint 1.
            Assert.Equal("0", Assert.Single(saved.Element("ScriptsUsed").Elements()).Attribute("Index").Value);

            // Passing checkpoint 2 again after reloading checkpoint 1 renews it.
            WriteCheckPoint("firstLevel", 3, 11700, 500);
            // Checkpoint 3 and a SpaceLevel1 checkpoint exist only so the asserts below can show
            // that renewing checkpoint 2 removes them.
            WriteCheckPoint("SpaceLevel1", 1, 2900, 400);
            game.ExitToTitle();
            game.StartLevel(0, 1);
            game.HoldUntil(() => Messages.Contains("Renewed CheckPoint!"), 120, Keys.Right);
            // Directory.GetFiles gives no fixed order, so the names are sorted before comparing.
            // Only 01.xml and 02.xml remain after the renewal.
            Assert.Equal(new[] { "01.xml", "02.xml" }, Directory.GetFiles("CheckPoints/firstLevel").Select(Path.GetFileName).OrderBy(f => f));
            // The SpaceLevel1 folder is gone as well, leaving firstLevel's folder as the only one.
            Assert.Equal(new[] { "CheckPoints/firstLevel" }, Directory.GetDirectories("CheckPoints"));
        });

        [Fact]
        public void TheCheckPointMenuListsEachSavedFileAndLoadsOne() => game.Run(() =>
        {
            // Enter on Play, Down, Enter opens Level One's checkpoint menu. With no files saved,
            // it lists only Beginning and Back.
            game.Press(Keys.Enter, Keys.Down, Keys.Enter);
            Assert.Equal(new[] { "Beginning", "Back" }, Entries);
            game.Press(Keys.Down, Keys.Enter);
            Assert.IsType<PlayMenu>(CurrentMenu);

            // Saved while the game runs, after the menu was shown once.
            WriteCheckPoint("firstLevel", 1, 9000, 300, 3, new[] { ("eyeMob", 9500f, 300f) }, 0, 1);
            game.Press(Keys.Down, Keys.Enter);
            Assert.Equal(new[] { "Beginning", "CheckPoint - 1", "Back" }, Entries);
            game.Press(Keys.Down, Keys.Enter);

            Assert.IsType<firstLevel>(CurrentLevel);
            Assert.Equal(9000, Player.thePosition.X);
            Assert.Equal(3, Player.theHP);
            // The range lets the eyeMob move up to 200 from 9500 toward the player during the
            // frames that run after the Enter that loads the level.
            Assert.InRange(Assert.IsType<Mobs.eyeMob>(Assert.Single(MobList)).thePosition.X, 9300, 9500);
            List<Script> scripts = (List<Script>)Get(CurrentLevel, "Scripts");
            // Script indices 0 and 1 were saved as used, so only the third script is still unused.
            Assert.Equal(new[] { true, true, false }, scripts.Take(3).Select(s => s.Used));
        });

        [Fact]
        public void ContinueStartsTheNewestCheckPointOfTheFurthestLevel() => game.Run(() =>
        {
            // No checkpoint: the level played last starts from its beginning.
            game.StartLevel(1);
            game.ExitToTitle();
            // Enter twice picks Play and then the Play menu's first entry. With no checkpoints,
            // that entry starts SpaceLevel1, the level played last, at its start X of 10.
            game.Press(Keys.Enter, Keys.Enter);
            Assert.IsType<SpaceLevel1>(CurrentLevel);
            Assert.Equal(10, Player.thePosition.X);

            // The level played last lies further on than the checkpoints.
            WriteCheckPoint("firstLevel", 1, 2300, 173);
            WriteCheckPoint("firstLevel", 2, 6900, 370);
            game.ExitToTitle();
            game.Press(Keys.Enter, Keys.Enter);
            Assert.IsType<SpaceLevel1>(CurrentLevel);
            Assert.Equal(10, Player.thePosition.X);

            // A SpaceLevel2 checkpoint makes SpaceLevel2 the furthest level, so Continue loads
            // that checkpoint at X 1800.
            WriteCheckPoint("SpaceLevel2", 1, 1800, 300);
            game.ExitToTitle();
            game.Press(Keys.Enter, Keys.Enter);
            Assert.IsType<SpaceLevel2>(CurrentLevel);
            Assert.Equal(1800, Player.thePosition.X);

            // Once SpaceLevel2's folder is deleted and firstLevel is played last, Continue loads
            // the newer firstLevel checkpoint, 02 at X 6900, not 01 at X 2300.
            Directory.Delete("CheckPoints/SpaceLevel2", true);
            game.ExitToTitle();
            game.StartLevel(0);
            game.ExitToTitle();
            game.Press(Keys.Enter, Keys.Enter);
            Assert.IsType<firstLevel>(CurrentLevel);
            Assert.Equal(6900, Player.thePosition.X);
        });

        [Fact]
        public void LastCheckPointInThePauseAndDeathMenusContinues() => game.Run(() =>
        {
            WriteCheckPoint("firstLevel", 1, 2300, 173);
            WriteCheckPoint("firstLevel", 2, 4400, 366);
            game.StartLevel(0);
            // The first entry of the pause menu continues from checkpoint 2 at X 4400, the newer
            // of the two saved checkpoints.
            game.Press(Keys.Escape);
            Assert.IsType<EscapeMenu>(CurrentMenu);
            game.Press(Keys.Enter);
            Assert.True(game.InLevel);
            Assert.Equal(4400, Player.thePosition.X);

            // Running on falls into the pit at 4611.
            game.HoldUntil(() => CurrentMenu is DeathMenu, 240, Keys.Right);
            game.Press(Keys.Enter);
            Assert.True(game.InLevel);
            Assert.Equal(4400, Player.thePosition.X);
            // Choosing the death menu's first entry reloads the checkpoint with the player alive
            // again.
            Assert.False(Player.Dead);
        });
    }
}
