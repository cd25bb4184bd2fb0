/*
 * Holds a global loading flag and one title animation, which GameStateManager's loader thread
 * updates and draws while the flag is set.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Teleportationman.Entities;
namespace Teleportationman.GameStateManagement
{
    static class LoadingScreen
    {
        static bool Enabled = false;
        static EffectAni effect;

        public static bool Loading { get { return Enabled; } }
        public static void Start() { Enabled = true; }
        public static void Done() { Enabled = false; }

        /// <summary>
        /// Must run before Update or Draw, since effect is only assigned here.
        /// </summary>
        public static void Load(ContentManager content)
        {

            effect = new EffectAniHeight(content, new Vector2(640, 100), "Menu/TitleAni/teleportAni", 12, 40, true, Color.White, 1f, true);
        }
        public static void Update(GameTime time)
        {
            effect.Update(time);
        }
        public static void Draw(SpriteBatch sprite)
        {
            effect.Draw(sprite);
        }

        
    }
}
