/*
 * Tests that the camera stays within the level's borders, that the player lands on the ground and
 * follows its slopes, that clouds stay within a range while drifting, and how the weapon cooldown
 * readouts rise. The level's waypoints, clouds and weapons are read by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Teleportationman.Entities;
using Teleportationman.Weapons;
using Xunit;
using static Teleportationman.Tests.GameDriver;

namespace Teleportationman.Tests
{
    [Collection("Game")]
    public sealed class RuleTests
    {
        readonly GameDriver game;
        public RuleTests(GameDriver game) { this.game = game; }

        [Fact]
        public void TheCameraStaysWithinTheLevelsBorders() => game.Run(() =>
        {
            game.StartLevel(0);
            game.Hold(30, Keys.Left);
            // Thirty frames of Left from the level's start keep the camera's X at the left border,
            // 0.
            Assert.Equal(0, Camera.Position.X);
            Assert.InRange(Camera.Position.Y, -245, -53);

            game.ExitToTitle();
            WriteCheckPoint("firstLevel", 1, 24500, 445);
            game.StartLevel(0, 1);
            // Near the level's right end, the camera sits at exactly (23700, -53).
            Assert.Equal(new Vector2(23700, -53), Camera.Position);
        });

        [Fact]
        public void ThePlayerLandsOnTheGroundAndFollowsItsSlopes() => game.Run(() =>
        {
            // Dropped from Y 100 at X 1400, the player lands at Y 367 with no vertical speed left.
            WriteCheckPoint("firstLevel", 1, 1400, 100);
            game.StartLevel(0, 1);
            game.HoldUntil(() => Player.theState != Player1.state.Falling, 120);
            Assert.Equal(new Vector2(1400, 367), Player.thePosition);
            Assert.Equal(0, Player.theSpeed.Y);

            // Up the slope from (1588, 366) to (2013, 203), whose steepness the game rounds to -0.38.
            List<Vector2> wayPoints = (List<Vector2>)Get(CurrentLevel, "WayPoints");
            // checkedOnSlope counts frames checked past X 1600, so the test needs more than 10
            // frames on the slope itself. previousEnd holds the segment found on the frame before.
            int checkedOnSlope = 0, previousEnd = 0;
            // Each frame of Right finds the first waypoint at or beyond the player's X, and checks
            // Y against the line from the waypoint before it, within 1. For example, slope (203 -
            // 366) / (2013 - 1588) = -0.3835 rounds to -0.38, so at X 1800 the expected Y is 366 -
            // 0.38 * 212 = 285.44.
            for (int i = 0; i < 240 && Player.thePosition.X < 2000; i++)
            {
                game.Hold(1, Keys.Right);
                Vector2 at = Player.thePosition;
                int end = wayPoints.FindIndex(1, p => p.X >= at.X);
                Vector2 from = wayPoints[end - 1], to = wayPoints[end];
                Assert.Equal(Player1.state.Running, Player.theState);
                // On the frame that crosses a waypoint the new slope only applies from the next.
                if (end == previousEnd)
                {
                    float slope = (float)System.Math.Round((to.Y - from.Y) / (to.X - from.X), 2);
                    Assert.Equal(from.Y + slope * (at.X - from.X), at.Y, 1f);
                    if (at.X > 1600)
                        checkedOnSlope++;
                }
                previousEnd = end;
            }
            Assert.True(checkedOnSlope > 10);

            // Just past the slope's left waypoint the ground is that waypoint's height.
            game.ExitToTitle();
            // Landing at X 1588.3, just past the slope's left waypoint at 1588, gives Y exactly
            // 366.
            WriteCheckPoint("firstLevel", 1, 1588.3f, 100);
            game.StartLevel(0, 1);
            game.HoldUntil(() => Player.theState != Player1.state.Falling, 120);
            Assert.Equal(366, Player.thePosition.Y);
        });

        [Fact]
        public void CloudsDriftLeftAndComeBackFromTheRight() => game.Run(() =>
        {
            // 600000 updates of 1/60 s make 10000 s of drifting for each cloud. After that, every
            // cloud's X still lies between -800 and 1780.
            game.StartLevel(0);
            List<Cloud> clouds = (List<Cloud>)Get(CurrentLevel, "Clouds");
            // Some 3 hours of drifting: each cloud goes round many times and bobs up and down.
            foreach (Cloud cloud in clouds)
                for (int i = 0; i < 600000; i++)
                    cloud.Update(1 / 60f);
            Assert.All(clouds, cloud => Assert.InRange(((Vector2)Get(cloud, "Position")).X, -800, 1780));
        });

        [Fact]
        public void CooldownReadoutsRiseFrom55To255AsEachWeaponReloads() => game.Run(() =>
        {
            // After 30 frames every weapon reads 255, the value for a weapon that is ready to
            // fire.
            game.StartLevel(0);
            game.Frames(30);
            List<Weapon> weapons = (List<Weapon>)Get(Player, "MyWeapon");
            Assert.All(weapons, weapon => Assert.Equal(255, weapon.CDTime()));

            byte[] fired = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Keys.D1 + i steps through D1 to D4, because the digit keys have consecutive
                // values. Right after firing, each readout lies between 55 and 120.
                game.Hold(1, Keys.D1 + i);
                game.Hold(1, Keys.Space);
                fired[i] = weapons[i].CDTime();
                Assert.InRange(fired[i], 55, 120);
            }
            // Thirty frames later the first three weapons read 255 again. The fourth has risen by
            // at least 1 but is still no higher than 80.
            game.Frames(30);
            Assert.Equal(new byte[] { 255, 255, 255 }, weapons.Take(3).Select(weapon => weapon.CDTime()));
            Assert.InRange(weapons[3].CDTime(), fired[3] + 1, 80);
        });
    }
}
