/*
 * An in-game pause menu with two entries, built on Menu, whose inherited Entries, FocusEntry and
 * menuChange this class uses. Choosing either entry, or pressing escape, raises menuChange with a
 * different MenuEventArgs. The handler decides what each combination of arguments does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Teleportationman.GameStateManagement;

namespace Teleportationman.GameMenu
{
    sealed class EscapeMenu : Menu
    {


        public EscapeMenu(ContentManager theContent, GameStateHandler.MenuEventHandler mChange)
            : base("Calibri", theContent, mChange)
        {
            Entries.Add("Last CheckPoint");
            Entries.Add("Exit to Menu");
        }
        /// <summary>
        /// Case numbers follow the order of the Entries.Add calls in the constructor, so adding or
        /// reordering entries requires updating this switch. Any other FocusEntry value does
        /// nothing.
        /// </summary>
        protected override void SelectMenu()
        {
            switch (FocusEntry)
            {
                case 0:
                    menuChange(this, new MenuEventArgs(false, true));
                    break;
                case 1:
                    menuChange(this, new MenuEventArgs(0, true));
                    break;
            }
        }
        protected override void Escape()
        {
            menuChange(this, new MenuEventArgs(true, false));
        }
    }
}
