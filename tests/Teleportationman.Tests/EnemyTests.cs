/*
 * Tests mob spawning by level scripts, contact damage, landing on a mob, mob movement along a
 * path, and the arena's waves. Most tests start Level One from a written checkpoint, so the player
 * already stands near the part under test. The path test builds a testMob directly and updates it
 * against a hand-made list of points, outside any level.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Teleportationman.Levels;
using Teleportationman.Mobs;
using Xunit;
using static Teleportationman.Tests.GameDriver;

namespace Teleportationman.Tests
{
    [Collection("Game")]
    public sealed class EnemyTests
    {
        readonly GameDriver game;
        public EnemyTests(GameDriver game) { this.game = game; }

        [Fact]
        public void ReachingAScriptsRangeSpawnsItsMobsWhichChaseThePlayer() => game.Run(() =>
        {
            // HP 99 keeps the player alive throughout. Marking script 0 as used leaves script 1 as
            // the next one whose range the player runs into.
            WriteCheckPoint("firstLevel", 1, 6900, 370, 99, null, 0);
            game.StartLevel(0, 1);
            Assert.Empty(MobList);
            game.HoldUntil(() => MobList.Count > 0, 120, Keys.Right);
            Assert.True(((List<Script>)Get(CurrentLevel, "Scripts"))[1].Used);
            // Seven mobs spawn. MobList[0] is at 6100, behind the player's start at 6900, and
            // MobList[5] is at 8300, ahead of it.
            Assert.Equal(7, MobList.Count);
            Mob behind = MobList[0], ahead = MobList[5];
            Assert.Equal(6100, behind.thePosition.X, 1f);
            Assert.Equal(8300, ahead.thePosition.X, 1f);

            // After 60 frames each mob has moved toward the player: the one behind has moved right
            // and the one ahead has moved left.
            game.Frames(60);
            Assert.True(behind.thePosition.X > 6100);
            Assert.True(ahead.thePosition.X < 8300);
        });

        [Fact]
        public void ContactCostsOneHpThenImmunityAndKnocksThePlayerBack() => game.Run(() =>
        {
            // Two mobs on the player touch it in the same frame once the first 400 ms are over.
            WriteCheckPoint("firstLevel", 1, 1000, 366, 5, new[] { ("testMob", 1000f, 366f), ("testMob", 1000f, 366f) });
            // Both mobs start inside the player's hitbox, as the next assert confirms.
            game.StartLevel(0, 1);
            Assert.All(MobList, mob => Assert.True(mob.theHitbox.Intersects(Player.theHitbox)));
            Assert.Equal(5, Player.theHP);
            game.HoldUntil(() => Player.theHP < 5, 60);
            // HP falls from 5 to exactly 4 although two mobs touch the player in the same frame,
            // so only one hit counts.
            Assert.Equal(4, Player.theHP);
            Assert.True(Player.theSpeed.X < 0 && Player.theSpeed.Y < 0);
            Assert.Equal(Player1.state.Falling, Player.theState);
        });

        [Fact]
        public void LandingOnAMobHurtsItAndBouncesThePlayer() => game.Run(() =>
        {
            // The player starts at Y 0, above a testMob standing at 366, and drops onto it with no
            // keys held.
            WriteCheckPoint("firstLevel", 1, 1000, 0, 5, new[] { ("testMob", 1000f, 366f) });
            game.StartLevel(0, 1);
            Mob mob = Assert.Single(MobList);
            float hp = (float)Get(mob, "HP");
            game.HoldUntil(() => (float)Get(mob, "HP") < hp, 90);
            // The mob loses 0.4 HP, compared to three decimal places. The player bounces upward,
            // one splatt appears, and the player's HP stays at 5.
            Assert.Equal(hp - 0.4f, (float)Get(mob, "HP"), 3);
            Assert.True(Player.theSpeed.Y < 0);
            Assert.Single(Level.Splatts);
            Assert.Equal(5, Player.theHP);
        });

        [Fact]
        public void MobsJumpUpStepsEitherWayAndKeepToTheEndsOfTheirPath() => game.Run(() =>
        {
            // The level is started only so that its ContentManager and player are available to the
            // mobs built below.
            game.StartLevel(0);
            // A pit at each end, ground at 300 and, past a step down at x 100, at 400.
            List<Vector2> path = new List<Vector2> { new Vector2(0, 1100), new Vector2(0, 300), new Vector2(100, 300), new Vector2(100, 400), new Vector2(300, 400), new Vector2(300, 1100) };
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
            // Places the player at Y 400 and the given X so the mob heads toward it, builds a
            // testMob at (x, y), and updates it for two frames of 1/60 s with no rectangles.
            Mob Run(float x, float y, float playerX)
            {
                Player.thePosition = new Vector2(playerX, 400);
                Mob mob = new testMob((ContentManager)Get(CurrentLevel, "theContentManager"), new Vector2(x, y), true, 1, Player);
                for (int i = 0; i < 2; i++)
                    mob.Update(frame, path, new List<Rectangle>());
                return mob;
            }

            // A mob at 150 on the lower ground (400) that heads left toward the step at X 100
            // rises above 400.
            Assert.True(Run(150, 400, -500).thePosition.Y < 400);
            // A mob at 250 heading right stays at Y 400, because the ground is level up to the pit
            // at 300.
            Assert.Equal(400, Run(250, 400, 1000).thePosition.Y);
            // A mob at 50 on the upper ground heading left stays at Y 300 above the pit at X 0.
            Assert.Equal(300, Run(50, 300, -500).thePosition.Y);
            // A mob placed at -50, left of the path's first point at X 0, sinks below 300.
            Assert.True(Run(-50, 300, -500).thePosition.Y > 300);
        });

        [Fact]
        public void TheArenaHoldsThePlayerAndSendsWavesUntilTheMobsAreGone() => game.Run(() =>
        {
            // Scripts 0 to 5 are marked used, so none of them spawns mobs before the arena.
            WriteCheckPoint("firstLevel", 1, 20950, 590, 99, null, 0, 1, 2, 3, 4, 5);
            game.StartLevel(0, 1);
            game.HoldUntil(() => (bool)Get(CurrentLevel, "BossFight"), 30, Keys.Right);
            game.Hold(120, Keys.Right);
            // After 120 more frames of holding Right, the fight is still on and the player is kept
            // between X 21000 and 21700.
            Assert.True((bool)Get(CurrentLevel, "BossFight"));
            Assert.InRange(Player.thePosition.X, 21000, 21700);

            game.HoldUntil(() => MobList.Count >= 4, 400);
            // Hit(100) is applied to every mob that has appeared, at least four of them. The
            // asserts that follow show this clears the list and ends the fight.
            foreach (Mob mob in MobList)
                mob.Hit(100);
            game.HoldUntil(() => !(bool)Get(CurrentLevel, "BossFight"), 120);
            Assert.Empty(MobList);
            // Once the fight is over, the player can run past 21700.
            game.HoldUntil(() => Player.thePosition.X > 21700, 120, Keys.Right);
        });
    }
}
