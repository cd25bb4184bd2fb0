/*
 * Shows the death menu. Each update plays the death sound once, keeps up to 300 randomly placed
 * "You have died!" messages moving, and removes those that report Done. Choosing an entry clears
 * the messages and sends a menu event: the first entry asks to load the latest checkpoint, and the
 * second requests game state 0. The order of the entries in the constructor must match the eMenu
 * values, because FocusEntry is compared against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Teleportationman.Levels;
using Teleportationman.GameStateManagement;

namespace Teleportationman.GameMenu
{
    sealed class DeathMenu : Menu
    {
        List<LevelMessage> Messages = new List<LevelMessage>();
        SoundEffect Die;
        enum eMenu
        {
            CheckPoint,
            Quit
        }
        #region Constructors
        public DeathMenu(ContentManager theContent, GameStateHandler.MenuEventHandler mChange)
            : base("Calibri", theContent, mChange)
        {
            Entries.Add("Last CheckPoint");
            Entries.Add("Exit to Menu");
            Die = theContent.Load<SoundEffect>("Player/Sound/Die1");
        }
        #endregion

        /// <summary>
        /// Set once the sound has played and cleared in SelectMenu, so the sound plays once each
        /// time the menu is shown after an entry was chosen.
        /// </summary>
        bool Played;
        #region Update/Input Handling

        public override void Update(GameTime theGameTime)
        {
            if (!Played)
            {
                Die.Play();
                Played = true;
            }

            // Refills to 300 on every frame, replacing the messages removed as Done. Random.Next
            // excludes its upper bound, so colour channels run 0–254, alpha runs 50–239 and the
            // last argument is 0 or 1. The divided values span 0.5–1.4, -1.0–0.9 and -6.2–6.1.
            while (Messages.Count < 300)
            {
                Messages.Add(new LevelMessage("You have died!", "Menu/CalibriBold",
                    new Vector2(GSLevel.rand.Next(-1000, -200), GSLevel.rand.Next(-1000, 1000)),
                    new Vector2(GSLevel.rand.Next(-200, 2000), GSLevel.rand.Next(0, 720)),
                    new Vector2(GSLevel.rand.Next(1500, 2000), GSLevel.rand.Next(-1000, 1000)),
                    GSLevel.rand.Next(5, 25), theContent, new Color(
                    (byte)GSLevel.rand.Next(0, 255), (byte)GSLevel.rand.Next(0, 255),
                    (byte)GSLevel.rand.Next(0, 255), (byte)GSLevel.rand.Next(50, 240)),
                    GSLevel.rand.Next(5, 15) / 10f, GSLevel.rand.Next(-10, 10) / 10f,
                    GSLevel.rand.Next(-62, 62) / 10f, GSLevel.rand.Next(0, 2)));
            }
            foreach (LevelMessage l in Messages)
                l.Update(theGameTime);

            // The i-- after RemoveAt rechecks the element that moved into slot i, so two adjacent
            // Done messages are both removed.
            for (int i = 0; i < Messages.Count; i++)
                if (Messages[i].Done)
                    Messages.RemoveAt(i--);

            base.Update(theGameTime);
        }

        #endregion

        #region HandleInput

        protected override void SelectMenu()
        {
            Messages.Clear();
            Played = false;
            switch (FocusEntry)
            {
                case (int)eMenu.CheckPoint:
                    // Takes the (bool Quit, bool LoadLatestCheckPoint) overload: no quit, load the
                    // latest checkpoint.
                    menuChange(this, new MenuEventArgs(false, true));
                    break;
                case (int)eMenu.Quit:
                    // Takes the (int, bool) overload: value 0 as a game state change.
                    menuChange(this, new MenuEventArgs(0, true));
                    break;
            }
        }
        protected override void Escape()
        {
            Messages.Clear();
            menuChange(this, new MenuEventArgs(0, true));
        }
        #endregion

        #region Draw

        public override void Draw(SpriteBatch sb)
        {
            foreach (LevelMessage l in Messages)
                l.Draw(sb);
            base.Draw(sb);
        }

        #endregion

    }
}
