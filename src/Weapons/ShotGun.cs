/*
 * A weapon with a 500 ms cooldown that fires four fireballs per shot, fanned vertically, plus a
 * muzzle animation turned to face the firing direction. Each of those fireballs plays the shoot
 * sound, so one shot plays it four times. The base Update and Draw handle the fireballs and the
 * Fire animation after the cooldown has been counted.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Teleportationman.Entities;

namespace Teleportationman.Weapons
{
    class ShotGun : Weapon
    {
        /// <summary>
        /// Starts at 200 of 500, so the first shot becomes available after 300 ms of updates;
        /// CDTime meanwhile reports 55 + 0.4 × 200 = 135.
        /// </summary>
        int Buffer = 200;
        const int Cooldown = 500;
        public override byte CDTime()
        {
            Buffer = (int)MathHelper.Clamp(Buffer, 0, Cooldown);
            return (byte)(55 + (Buffer/(double)Cooldown) * 200);
        }
        public ShotGun()
        {
            Dmg = .9f;
            Weapon.Icons.Add(new Rectangle(70, 0, 70, 70));
        }
        public override void Update(GameTime time)
        {
            if (Buffer < Cooldown)
            {
                Buffer += time.ElapsedGameTime.Milliseconds;
            }
            base.Update(time);
        }
        public override void Shoot(Vector2 Origin, float Direction, ContentManager content)
        {
            if (Buffer >= Cooldown)
            {
                Buffer = 0;
                float Rotation = 0;
                // Only a Direction of exactly -1 turns the muzzle animation by about π; any other
                // value leaves it at 0.
                if (Direction == -1)
                {
                    Rotation = 3.14f;
                }
                fired = true;
                Fire = new EffectAni(content, Origin, "Player/Graphics/FireBall/FireAni", 5, 15, false, Color.White, 1, Rotation);
                // Every ball moves 800 along Direction horizontally, with vertical speeds of -200,
                // -90, 90 and 200, spreading them into a fan.
                FireBalls.Add(new Fireball(Origin, new Vector2(800 * Direction, -90), content, 0));
                FireBalls.Add(new Fireball(Origin, new Vector2(800 * Direction, -200), content, 0));
                FireBalls.Add(new Fireball(Origin, new Vector2(800 * Direction, 90), content, 0));
                FireBalls.Add(new Fireball(Origin, new Vector2(800 * Direction, 200), content, 0));
            }
            
        }
    }
}
