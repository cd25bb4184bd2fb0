/*
 * Tests running, jumping, weapon firing and switching, and shots that damage a mob until it dies.
 * The player's weapon list and current weapon index are read by reflection through the two helpers
 * below.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Teleportationman.Entities;
using Teleportationman.Mobs;
using Teleportationman.Weapons;
using Xunit;
using static Teleportationman.Tests.GameDriver;

namespace Teleportationman.Tests
{
    [Collection("Game")]
    public sealed class PlayTests
    {
        readonly GameDriver game;
        public PlayTests(GameDriver game) { this.game = game; }

        /// <summary>
        /// The player's weapons by index: keys D1 to D4 select indices 0 to 3, and Tab moves to the
        /// next index.
        /// </summary>
        static List<Weapon> Weapons => (List<Weapon>)Get(Player, "MyWeapon");
        static int CurrentWeapon => (int)Get(Player, "CurrentWeapon");

        [Fact]
        public void ArrowsRunAndUpJumpsOnlyFromTheGround() => game.Run(() =>
        {
            game.StartLevel(0);
            float start = Player.thePosition.X;
            game.Hold(30, Keys.Right);
            // Thirty frames of Right put the player in the Running state with positive speed.
            Assert.Equal(Player1.state.Running, Player.theState);
            Assert.True(Player.theSpeed.X > 0 && Player.thePosition.X > start);
            float right = Player.thePosition.X;
            game.Hold(60, Keys.Left);
            Assert.True(Player.theSpeed.X < 0 && Player.thePosition.X < right);
            // Five frames after Left is released, the horizontal speed is back to 0.
            game.Frames(5);
            Assert.Equal(0, Player.theSpeed.X);

            float ground = Player.thePosition.Y;
            // Up for one frame on the ground gives negative, that is upward, Y speed.
            game.Hold(1, Keys.Up);
            Assert.True(Player.theSpeed.Y < 0);
            game.Frames(4);
            float rising = Player.theSpeed.Y;
            Assert.True(rising < 0);
            // Pressing Up again in mid-air adds no lift: Y speed keeps growing toward positive
            // from its value four frames earlier.
            game.Hold(1, Keys.Up);
            Assert.True(Player.theSpeed.Y > rising);
            game.HoldUntil(() => Player.theState != Player1.state.Falling, 120);
            // The player lands back at the same ground height and can jump again.
            Assert.Equal(ground, Player.thePosition.Y);
            game.Hold(1, Keys.Up);
            Assert.True(Player.theSpeed.Y < 0);
        });

        [Fact]
        public void SpaceFiresTheCurrentWeaponAndTabOrNumbersSwitchIt() => game.Run(() =>
        {
            game.StartLevel(0);
            game.Frames(30);
            // Holding Space fires one shot on the first frame and none in the next 10 frames. A
            // second shot comes within frames 12 to 14, while the first shot still exists.
            game.Hold(1, Keys.Space);
            Assert.Single(Weapons[0].Shots);
            game.Hold(10, Keys.Space);
            Assert.Single(Weapons[0].Shots);
            game.Hold(3, Keys.Space);
            Assert.Equal(2, Weapons[0].Shots.Count);

            game.Hold(1, Keys.Tab);
            Assert.Equal(1, CurrentWeapon);
            // Weapon 1 puts 4 shots out with a single press of Space.
            game.Hold(1, Keys.Space);
            Assert.Equal(4, Weapons[1].Shots.Count);

            game.Hold(1, Keys.D3);
            Assert.Equal(2, CurrentWeapon);
            game.Hold(1, Keys.Space);
            Fireball grenade = Assert.Single(Weapons[2].Shots);
            // The weapon 2 shot's Y velocity rises over 5 frames, so it is being pulled back down.
            float upward = grenade.theVelocity.Y;
            game.Frames(5);
            Assert.True(grenade.theVelocity.Y > upward);

            game.Hold(1, Keys.D4);
            Assert.Equal(3, CurrentWeapon);
            game.Hold(1, Keys.Space);
            // Weapon 3 puts out 40 shots at once.
            Assert.Equal(40, Weapons[3].Shots.Count);
            game.Frames(12);
            // Tab from index 3 wraps around to index 0.
            game.Hold(1, Keys.Tab);
            Assert.Equal(0, CurrentWeapon);
            // D2 then D1 ends on index 0, so the number keys select a weapon by index.
            game.Hold(1, Keys.D2);
            game.Hold(1, Keys.D1);
            Assert.Equal(0, CurrentWeapon);
        });

        [Fact]
        public void ShotsThatHitAMobTakeItsHpAndExplodeUntilItDies() => game.Run(() =>
        {
            // The eyeMob is 300 ahead of the player. D2 selects weapon 1, and the 20 frames let
            // the weapon be ready before it fires.
            WriteCheckPoint("firstLevel", 1, 600, 367, 99, new[] { ("eyeMob", 900f, 363f) });
            game.StartLevel(0, 1);
            Mob eye = Assert.Single(MobList);
            float hp = (float)Get(eye, "HP");
            game.Hold(1, Keys.D2);
            game.Frames(20);
            game.Hold(1, Keys.Space);
            // Each shot's Position lies within 1.5 of its hitbox's center.
            foreach (Fireball shot in Weapons[1].Shots)
                Assert.InRange(Vector2.Distance((Vector2)Get(shot, "Position"), shot.Hitbox.Center.ToVector2()), 0, 1.5f);
            game.HoldUntil(() => (float)Get(eye, "HP") < hp, 60, Keys.Space);
            // After a shot has taken HP from the mob, at least one shot's hitbox is
            // Rectangle.Empty.
            Assert.Contains(Weapons[1].Shots, shot => shot.Hitbox == Rectangle.Empty);

            // Firing continues until the mob leaves MobList, up to 600 frames.
            game.HoldUntil(() => MobList.Count == 0, 600, Keys.Space);
            Assert.False(eye.IsAlive);
        });
    }
}
