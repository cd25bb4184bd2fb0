/*
 * Level select menu in which each of five entries maps, by its index in Entries, to one menuChange
 * call. The order of the Add calls must match the case numbers in SelectMenu, or an entry would
 * trigger another entry's action.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Teleportationman.GameStateManagement;
using static Teleportationman.GameStateManagement.GameStateHandler;

namespace Teleportationman.GameMenu
{
    sealed class PlayMenu : Menu
    {
        public PlayMenu(ContentManager theContent, MenuEventHandler mChange)
            : base("Calibri", theContent, mChange)
        {
            Entries.Add("Continue");
            Entries.Add("Level One");
            Entries.Add("Level Two");
            Entries.Add("Level Three");
            Entries.Add("Back");
            prevMenu = 0;
        }

        protected override void SelectMenu()
        {
            // There is no default case, so a FocusEntry outside 0–4 raises nothing.
            switch (FocusEntry)
            {
                case 0:
                    menuChange(this, new MenuEventArgs(false, true));
                    break;
                case 1:
                    // Cases 1 to 3 pass a number one below the case and a level name.
                    // "SpaceLevel1" is the same string that level passes to its base constructor.
                    menuChange(this, new MenuEventArgs(0, @"firstLevel"));
                    break;
                case 2:
                    menuChange(this, new MenuEventArgs(1, @"SpaceLevel1"));
                    break;
                case 3:
                    menuChange(this, new MenuEventArgs(2, @"SpaceLevel2"));
                    break;
                case 4:
                    // Back passes 0, which matches the prevMenu value set in the constructor.
                    menuChange(this, new MenuEventArgs(0, false));
                    break;

            }
        }
    }
}
