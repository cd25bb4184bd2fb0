/*
 * Menu of five text entries in which only the last one, Back, reacts to selection. It raises
 * menuChange with 2, the same value stored in prevMenu.
 */
using Microsoft.Xna.Framework.Content;
using Teleportationman.GameStateManagement;
using static Teleportationman.GameStateManagement.GameStateHandler;

namespace Teleportationman.GameMenu
{
    sealed class CreditsMusicMenu : Menu
    {
        public CreditsMusicMenu(ContentManager theContent, MenuEventHandler mChange)
            : base("Calibri", theContent, mChange)
        {
            Entries.Add("Orvel Sound");
            Entries.Add("http://orvelsound.example/");
            Entries.Add("01 - Seed of Faith");
            Entries.Add("02 - Just a World of Lies");
            Entries.Add("Back");
            prevMenu = 2;
        }

        protected override void SelectMenu()
        {
            // Entries.Count - 1 is 4 here, the Back entry. Selecting any other entry does nothing.
            if (FocusEntry == Entries.Count - 1)
            {
                menuChange(this, new MenuEventArgs(2, false));
            }
        }
    }
}
