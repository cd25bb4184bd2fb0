/*
 * Base for keyboard-driven text menus. Subclasses fill Entries and override SelectMenu and Escape,
 * while Update moves the focus with Up and Down and calls those hooks on Enter and Escape. Draw
 * stacks the rows around the vertical middle of a 1280x720 area and shows the focused row in bold.
 * Key handling is throttled by one static millisecond counter shared by every menu. A press that
 * switches menus resets it, so the next menu waits 150 ms too. Every constructed menu registers
 * itself in a static list so DisposeAllMenus can unload their content.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Teleportationman.GameMenu
{
    abstract class Menu
    {
        /// <summary>
        /// Minimum milliseconds of game time between accepted key actions.
        /// </summary>
        const int InputLimit = 150;
        /// <summary>
        /// Static, so the delay carries over when one menu hands control to another.
        /// </summary>
        static int InputBuffer;

        protected List<Menu> SelectionMenu = new List<Menu>();
        protected List<string> Entries = new List<string>();
        protected int PreviousMenu;

        protected SpriteFont font;
        protected SpriteFont fontbold;
        int _FocusEntry = 0;
        protected ContentManager theContent;
        protected Teleportationman.GameStateManagement.GameStateHandler.MenuEventHandler menuChange;
        static List<Menu> Menus = new List<Menu>(); // Kommer användas enbart för UnloadContent

        public Color BGColor
        {
            get { return _BGColor; }
            protected set { _BGColor = value; }
        }

        Color _BGColor = Color.Black;
        
        /// <summary>
        /// Write-only. Sets the menu index that the default Escape sends.
        /// </summary>
        public int prevMenu
        {
            set { PreviousMenu = value; }
        }

        public int FocusEntry
        {
            // Any caller may set the focus, but only subclasses read it, to decide what Enter
            // does.
            protected get { return _FocusEntry; }
            set { _FocusEntry = value; }
        }

        public Menu(string FontAsset, ContentManager theContent, Teleportationman.GameStateManagement.GameStateHandler.MenuEventHandler mChange)
        {
            menuChange = mChange;
            this.theContent = theContent;
            Menus.Add(this);
            
            font = this.theContent.Load<SpriteFont>(@"Menu\" + FontAsset);
            // The bold face is the same asset name with "Bold" appended, in the Menu content
            // folder.
            fontbold = this.theContent.Load<SpriteFont>(@"Menu/" + FontAsset + "Bold");
        }
        
        public virtual void Update(GameTime theGameTime)
        {
            // Counting stops once the limit is reached, so an idle menu does not keep growing the
            // counter.
            if (InputBuffer < InputLimit)
                InputBuffer += theGameTime.ElapsedGameTime.Milliseconds;

            if (InputBuffer >= InputLimit)
            {
                KeyboardState Kbs = Keyboard.GetState();
                if (Kbs.IsKeyDown(Keys.Up))
                {
                    // Focus is clamped between 0 and Entries.Count-1 and does not wrap.
                    if (FocusEntry > 0)
                    {
                        FocusEntry -= 1;
                        // The counter resets only when focus actually moved, so holding Up on the
                        // top row adds no delay.
                        InputBuffer = 0;
                    }
                }

                Kbs = Keyboard.GetState();
                if (Kbs.IsKeyDown(Keys.Down))
                {
                    if (FocusEntry < Entries.Count - 1)
                    {
                        FocusEntry += 1;
                        InputBuffer = 0;
                    }
                }

                Kbs = Keyboard.GetState();
                if (Kbs.IsKeyDown(Keys.Enter))
                {
                    // Enter and Escape are checked in the same frame, so holding both runs
                    // SelectMenu and then Escape.
                    SelectMenu();
                    InputBuffer = 0;
                }

                if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                {
                    Escape();
                    InputBuffer = 0;
                }
            }
        }

        protected virtual void Escape()
        {
            menuChange(this, new MenuEventArgs(PreviousMenu, false));
        }

        protected virtual void SelectMenu() { }

        public virtual void Draw(SpriteBatch sb)
        {
            // The rows are stacked around y 360. With three rows and a font 20 high, size = 1.5 *
            // (10 + 50) = 90, so the rows are drawn at y 270, 370 and 470.
            float center = Entries.Count / 2f;
            float size = center *((font.MeasureString("Abc").Y / 2 + 50));
            for (int i = 0; i < Entries.Count; i++)
            {
                float focus = 1f;
                SpriteFont usedFont = font;

                if (i == FocusEntry)
                {
                    usedFont = fontbold;
                }

                // The origin is half the measured text, so each row is centered on x 640 and on
                // its y value.
                sb.DrawString(usedFont, Entries[i], new Vector2(640, 360 - size + 100 * i), Color.BlanchedAlmond, 0, usedFont.MeasureString(Entries[i]) / 2, focus, SpriteEffects.None, 0f);
            }
        }

        public static void DisposeAllMenus()
        {
            foreach (Menu Menu in Menus)
            {
                // Each registered menu unloads its own ContentManager. Menus that share one
                // manager unload it once per menu.
                Menu.theContent.Unload();
            }
        }
    }
}
