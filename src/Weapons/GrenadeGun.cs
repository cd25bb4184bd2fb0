/*
 * Weapon that fires fireballs on a 200 ms cooldown and bends their flight with gravity. Update
 * refills Buffer from frame time and pulls the fired balls down. Shoot fires only when Buffer is
 * full and then resets it, and CDTime turns Buffer into a byte from 55 to 255.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Teleportationman.Entities;

namespace Teleportationman.Weapons
{
    class GrenadeGun : Weapon
    {
        private const int Cooldown = 200;
        /// <summary>
        /// Starting Buffer at Cooldown lets the first Shoot fire at once.
        /// </summary>
        private int Buffer = Cooldown;
        public override byte CDTime()
        {
            Buffer = (int)MathHelper.Clamp(Buffer, 0, Cooldown);
            // Maps Buffer 0..200 to 55..255; for example, Buffer 100 gives 55 + 0.5 × 200 = 155.
            // The clamp above also trims any overshoot Update left, such as 190 + 33 = 223 back to
            // 200.
            return (byte)(55d + ((double)Buffer / Cooldown) * 200d);
        }

        public GrenadeGun()
        {
            Dmg = 1;
            Icons.Add(new Rectangle(210, 0, 70, 70));
        }
        public override void Update(GameTime time)
        {
            if (Buffer < Cooldown) Buffer += time.ElapsedGameTime.Milliseconds;
            // Gravity is applied to every fireball this gun fired.
            foreach (Fireball a in FireBalls)
            {
                // Subtracting a negative Y adds 2000 per second to Y velocity, about 33 per frame
                // at 1/60 s. This happens before base.Update runs.
                a.theVelocity -= new Vector2(0, -2000f * (float)time.ElapsedGameTime.TotalSeconds);
            }
            base.Update(time);
        }
        
        public override void Shoot(Vector2 Origin , float Direction, ContentManager content)
        {
            if (Buffer >= Cooldown)
            {
                float rotat = 0;
                // Only a Direction of exactly -1 turns the effect by 3.14 radians; any other value
                // keeps it at 0.
                if (Direction == -1) rotat = 3.14f;

                this.fired = true;
                Fire = new EffectAni(content, Origin, @"Player/Graphics/FireBall/FireAni", 5, 15,false, Color.White, 1.2f, rotat);
                Buffer = 0;
                // Launched at -600 in Y; with the 2000 per second added in Update, that Y speed
                // reaches 0 after 0.3 s.
                FireBalls.Add(new Fireball(Origin , new Vector2(800 * Direction , -600),content, 0 ));

            }

        }
    }
}
