/*
 * The base for weapons. It owns a list of fireballs and an optional Fire animation, and it
 * updates, removes and draws them. Icons is static and shared by every weapon type, and each
 * subclass constructor appends its icon rectangle, so every construction adds another entry. Shoot
 * does nothing and CDTime returns 1 unless a subclass overrides them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Teleportationman.Entities;

namespace Teleportationman.Weapons
{
    abstract class Weapon
    {
        protected float Dmg = 1;
        /// <summary>
        /// Subclasses in this program return 55 to 255 instead.
        /// </summary>
        public virtual byte CDTime()
        {
            return 1;
        }
        public static List<Rectangle> Icon
        {
            get { return Icons; }
        }
        protected static List<Rectangle> Icons = new List<Rectangle>();
        public float Damage { get { return Dmg; } }
        protected List<Fireball> FireBalls = new List<Fireball>();
        public List<Fireball> Shots { get { return FireBalls; } set { FireBalls = value; } }
        private List<Rectangle> Balls = new List<Rectangle>();
        public List<Rectangle> Hitboxes{ get { return Balls; } }
        protected Weapon()
        {
            
        }
        protected bool fired;
        /// <summary>
        /// Fireballs are updated before the removal pass, so a ball that finishes during this
        /// update is removed in the same call. Fire is updated only when fired is true, which
        /// subclasses set in Shoot together with assigning Fire.
        /// </summary>
        public virtual void Update(GameTime time)
        {
            foreach (Fireball shoot in FireBalls)
            {
                shoot.Update(time);
            }
            for (int i = 0; i < FireBalls.Count; i++)
            {
                if (FireBalls[i].Done)
                { FireBalls.RemoveAt(i--); }
            }
            if (fired)
            {
                Fire.Update(time);
            }
        }
        protected EffectAni Fire;

        public virtual void Shoot(Vector2 Origin, float Direction, ContentManager content)
        {
        }
        /// <summary>
        /// The Fire animation is drawn after the fireballs, within the same SpriteBatch pass.
        /// </summary>
        public virtual void Draw(SpriteBatch sprite)
        {
            foreach (Fireball shoot in FireBalls)
            {
                shoot.Draw(sprite);
            }
            if (fired)
            {
                Fire.Draw(sprite);
            }
        }
    }
}
