/*
 * Title screen with Play, Credits and Exit rows drawn under a teleport animation near the top
 * center. Each Update moves the camera back to the origin, advances the animation and handles keys
 * through the base class. It also starts the title song at half volume on repeat whenever the
 * media player is paused or stopped. Escape does nothing here. Row 0 sends menu 1, row 1 sends
 * menu 2, and row 2 sends an event built with true and false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Teleportationman.Entities;
using Microsoft.Xna.Framework.Media;

namespace Teleportationman.GameMenu
{
    sealed class TitleMenu : Menu
    {
        Song titleSong;
        EffectAniHeight teleAni;
        bool Playing, StartPlaying;

        public TitleMenu(ContentManager theContent, Teleportationman.GameStateManagement.GameStateHandler.MenuEventHandler mChange)
            : base("Calibri", theContent, mChange)
        {
            teleAni = new EffectAniHeight(theContent, new Vector2(640, 100), @"Menu/TitleAni/teleportAni", 12, 40, true, Color.White, 1f,true);
            titleSong = theContent.Load<Song>("Sound/Music/JustWorldLies");

            Entries.Add("Play");
            Entries.Add("Credits");
            Entries.Add("Exit");
        }
        
        public override void Update(GameTime theGameTime)
        {
            // Resets any camera offset left by another state before the title screen is shown.
            if (Camera.Position != Vector2.Zero)
            {
                Camera.Position = Vector2.Zero;
            }

            teleAni.Update(theGameTime);
            base.Update(theGameTime);

            #region titleSong Play
            // This is checked every frame, so the song restarts whenever something else pauses or
            // stops playback.
            if (MediaPlayer.State == MediaState.Paused || MediaPlayer.State == MediaState.Stopped)
            {
                MediaPlayer.Play(titleSong);
                MediaPlayer.Volume = 0.5f;
                MediaPlayer.IsRepeating = true;
            }
            #endregion
        }
        
        public override void Draw(SpriteBatch sb)
        {
            teleAni.Draw(sb);
            base.Draw(sb);
        }
        
        /// <summary>
        /// Empty override, so Escape on the title screen has no effect.
        /// </summary>
        protected override void Escape() { }

        protected override void SelectMenu()
        {
            #region SelectMenu()
            switch (FocusEntry)
            {
                case 0:
                    menuChange(this, new MenuEventArgs(1,false));
                    break;
                case 1:
                    menuChange(this, new MenuEventArgs(2, false));
                    break;
                case 2:
                    menuChange(this, new MenuEventArgs(true, false));
                    break;
            }
            #endregion
        }
    }
}
