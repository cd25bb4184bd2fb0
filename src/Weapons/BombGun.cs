/*
 * A weapon with a 10-second cooldown. On Shoot it places a non-looping bomb animation at the
 * origin and 40 silent fireballs spread evenly around a full circle at 800 pixels per second.
 * Update and Draw override the base without calling it, handling the fireballs themselves and
 * animating Bombie instead of Fire.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Teleportationman.Entities;

namespace Teleportationman.Weapons
{
    class BombGun:Weapon
    {
        EffectAni Bombie;
        /// <summary>
        /// Starts full, so the first shot can fire immediately.
        /// </summary>
        int Buffer = Cooldown;
        const int Cooldown = 10000;

        /// <summary>
        /// Maps the buffer from 0 to 10000 onto 55 to 255; a buffer of 5000 gives 55 + 0.5 × 200 =
        /// 155. The clamp also writes the value back into Buffer.
        /// </summary>
        public override byte CDTime()
        {
            Buffer = (int)MathHelper.Clamp(Buffer, 0, Cooldown);
            return (byte)(55 + (Buffer / (double)Cooldown) * 200);
        }
        public BombGun()
        {
            Dmg = .25f;
            Weapon.Icons.Add(new Rectangle(140, 0, 70, 70));
        }
        public override void Update(GameTime time)
        {
            if (Buffer < Cooldown)
            {
                Buffer += time.ElapsedGameTime.Milliseconds;
            }
            foreach (Fireball shoot in FireBalls)
            {
                shoot.Update(time);
            }
            // Removing at i and then decrementing i makes the loop check the element that shifted
            // into slot i.
            for (int i = 0; i < FireBalls.Count; i++)
            {
                if (FireBalls[i].Done)
                { FireBalls.RemoveAt(i--); }
            }
            if (fired)
            {
                Bombie.Update(time);
            }
        }
        public override void Shoot(Vector2 Origin, float Direction, ContentManager content)
        {
            if (Buffer >= Cooldown)
            {
                Buffer = 0;
                fired = true;
                Bombie = new EffectAni(content, Origin, "Player/Graphics/FireBall/BombExploAni", 6, 20, false, Color.White, 1);
                float Length = 800;
                // Angles step by 2π/40, which is 9 degrees. i = 1 gives velocity (800, 0), and i =
                // 11 gives roughly (0, 800), pointing down on screen.
                for (int i = 1; i < 41; i++)
                {
                    FireBalls.Add(new Fireball(Origin, new Vector2((float)(Length * Math.Cos((i - 1) * 2 * Math.PI / 40)),
                        (float)(Length * Math.Sin((i - 1) * 2 * Math.PI / 40))), content, 0, false));
                }
            }

        }
        public override void Draw(SpriteBatch sprite)
        {
            if (fired)
            {
                Bombie.Draw(sprite);
            }
            foreach (Fireball shoot in FireBalls)
            {
                shoot.Draw(sprite);
            }
        }
    }
}
