/*
 * Weapon that fires fireballs straight ahead on the same 200 ms cooldown as GrenadeGun. Its own
 * Update adds no velocity change, and it uses a smaller 0.5 effect scale and a different icon
 * rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Teleportationman.Entities;

namespace Teleportationman.Weapons
{
    class MachineGun : Weapon
    {
        private const int Cooldown = 200;
        private int Buffer = Cooldown;
        public override byte CDTime()
        {
            // Clamping writes back into Buffer, so an overshoot from Update is trimmed to 200 and
            // the result stays within 55..255.
            Buffer = (int)MathHelper.Clamp(Buffer, 0, Cooldown);
            return (byte)(55d + ((double)Buffer / Cooldown) * 200d);
        }

        public MachineGun()
        {
            Dmg = 1;
            Icons.Add(new Rectangle(0, 0, 70, 70));
        }
        public override void Update(GameTime time)
        {
            // Elapsed milliseconds are added only while Buffer is below Cooldown, so Buffer can
            // pass 200 by up to one frame's time.
            if (Buffer < Cooldown) Buffer += time.ElapsedGameTime.Milliseconds;
          
            base.Update(time);
        }
        
        public override void Shoot(Vector2 Origin , float Direction, ContentManager content)
        {
            if (Buffer >= Cooldown)
            {
                float rotat = 0;
                if (Direction == -1) rotat = 3.14f;

                this.fired = true;
                Fire = new EffectAni(content, Origin, @"Player/Graphics/FireBall/FireAni", 5, 15,false, Color.White, 0.5f, rotat);
                Buffer = 0;
                // A Y velocity of 0 keeps the shot level. Because Buffer was just reset, the next
                // shot waits for 200 ms of Update time.
                FireBalls.Add(new Fireball(Origin , new Vector2(800 * Direction , 000),content, 0 ));

            }

        }
    }
}
