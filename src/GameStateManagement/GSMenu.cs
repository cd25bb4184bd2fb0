/*
 * Menu game state that builds seven menus on one ContentManager and one handler, then forwards
 * Update and Draw to whichever menu is current. Menus refer to each other by their index in the
 * list. ChangeMenu reads the flags of a MenuEventArgs in a fixed order, and each set flag may
 * switch the current menu or raise a GSChange request. The menu list, the current menu and the
 * popup flag are static. The popup flag is set through GSReceiver and changes what leaving or
 * quitting does.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Teleportationman.GameMenu;

namespace Teleportationman.GameStateManagement
{
    sealed class GSMenu : GameState
    {
        static List<Menu> Menus = new List<Menu>();
        static Menu CurrentMenu;
        static GameStateHandler.MenuEventHandler mEventHandler;

        static bool _Popup = false;
        public static bool Popup
        {
            get { return _Popup; }
        }

        public GSMenu(IServiceProvider Service, GameStateHandler.StateEventHandler GSChange)
            : base(Service, GSChange)
        {
            // All seven menus load their fonts and other assets through this manager.
            Content = new ContentManager(Service, "Content");

            mEventHandler = new GameStateHandler.MenuEventHandler(ChangeMenu);
            // The list order fixes the indexes used in events: 0 Title, 1 Play, 2 Credits, 3 CP, 4
            // Escape, 5 Death, 6 CreditsMusic.
            Menus.Add(new TitleMenu(Content, mEventHandler));
            Menus.Add(new PlayMenu(Content, mEventHandler));
            Menus.Add(new CreditsMenu(Content, mEventHandler));
            Menus.Add(new CPMenu(Content, mEventHandler));
            Menus.Add(new EscapeMenu(Content, mEventHandler));
            Menus.Add(new DeathMenu(Content, mEventHandler));
            Menus.Add(new CreditsMusicMenu(Content, mEventHandler));
            
            CurrentMenu = Menus[0];
            BGColor = CurrentMenu.BGColor;
        }

        void ChangeMenu(object o, MenuEventArgs mArgs)
        {
            // The menu being left gets its focus reset, so it opens on its first row next time.
            CurrentMenu.FocusEntry = 0;
            
            if (mArgs.ChangingMenu)
            {
                CurrentMenu = Menus[mArgs.Value];
                BGColor = CurrentMenu.BGColor;
            }

            // Every flag is checked on its own, so when several are set, the last matching block
            // decides CurrentMenu.
            if (mArgs.ChangingGS)
            {
                // Inside a popup, this sends state 0 and clears the popup. Otherwise it sends
                // state 1. Either way the event's Value is passed on and the title menu becomes
                // current.
                if (_Popup)
                {
                    CurrentMenu = Menus[0];
                    GSChange(this, new GameStateEventArgs(0, mArgs.Value));
                    _Popup = false;
                }
                else
                {
                    CurrentMenu = Menus[0];
                    GSChange(this, new GameStateEventArgs(1, mArgs.Value));
                }
            }

            if (mArgs.CPMenu)
            {
                // Index 3 is the CP menu, which must receive both level forms before its next
                // Update builds the folder path.
                CurrentMenu = Menus[3];
                (CurrentMenu as CPMenu).IntLevel = mArgs.iLevel;
                (CurrentMenu as CPMenu).StringLevel = mArgs.sLevel;
            }

            if (mArgs.ChangingCP)
            {
                CurrentMenu = Menus[0];
                // Starts state 1 for the chosen level at the chosen checkpoint.
                GSChange(this, new GameStateEventArgs(1, mArgs.iLevel, mArgs.CP));
            }

            if (mArgs.LoadLastCP)
            {
                _Popup = false;
                CurrentMenu = Menus[0];
                // Clears any popup and requests the latest checkpoint through the
                // LoadLatestCheckPoint constructor.
                GSChange(this, new GameStateEventArgs(true, false));
            }

            if (mArgs.Quitting)
            {
                // Quitting from a popup only clears the popup flag. Only outside a popup is a Quit
                // request sent.
                if (_Popup)
                    _Popup = false;
                else
                {
                    GSChange(this, new GameStateEventArgs(false, true));
                }
            }
            
        }

        public override void GSReceiver(int value)
        {
            // Selects the menu by list index and leaves the popup flag unchanged.
            CurrentMenu = Menus[value];
        }

        public override void GSReceiver(int value, bool Popup)
        {
            CurrentMenu = Menus[value];
            _Popup = Popup;
        }

        public override void Dispose()
        {
        }

        public override void Update(GameTime theGameTime)
        {
            CurrentMenu.Update(theGameTime);
        }

        public override void Draw(SpriteBatch spritebatch)
        {
            CurrentMenu.Draw(spritebatch);
        }
    }
}
