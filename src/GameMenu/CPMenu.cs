/*
 * Lists the checkpoint files saved for one level as menu rows and, on Enter, raises a menu event
 * to start that level from the beginning, from a chosen checkpoint, or to return to menu 1. Update
 * makes sure the level's folder under CheckPoints exists and counts its files. It then rebuilds
 * Entries when that count has changed, and afterwards lets the base class handle keys. StringLevel
 * and IntLevel must be set before the menu runs, because the folder path and the events raised on
 * selection depend on them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using Teleportationman.GameStateManagement;

namespace Teleportationman.GameMenu
{
    sealed class CPMenu : Menu
    {
        /// <summary>
        /// File count from the last Update; SelectMenu uses it to know which rows are checkpoints.
        /// </summary>
        int CPs;

        string stringLevel;
        public string StringLevel
        {
            set { stringLevel = value; }
        }
        int intLevel;
        public int IntLevel
        {
            set { intLevel = value; }
        }

        public CPMenu(ContentManager theContent, GameStateHandler.MenuEventHandler mChange)
            : base("Calibri", theContent, mChange)
        {
            // Escape from this menu returns to menu index 1.
            prevMenu = 1;
        }

        public override void Update(GameTime theGameTime)
        {

            if (!Directory.Exists("CheckPoints/" + stringLevel))
                Directory.CreateDirectory("CheckPoints/" + stringLevel);

            CPs = Directory.GetFiles("CheckPoints/" + stringLevel + "/").Length;

            // Entries is Beginning, one row per checkpoint, then Back, so Count-2 equals CPs when
            // current. Two files give four entries. It is rebuilt only when the file count
            // changes.
            if (Entries.Count - 2 != CPs)
            {
                Entries.Clear();

                Entries.Add("Beginning");
                for (int i = 1; i <= CPs; i++)
                {
                    Entries.Add("CheckPoint - " + i);
                }
                Entries.Add("Back");
            }

            base.Update(theGameTime);
        }

        protected override void SelectMenu()
        {
            #region SelectMenu()
            // Row 0 is always Beginning, and it sends the numeric level with the flag true.
            if (FocusEntry == 0)
            {
                menuChange(this, new MenuEventArgs(intLevel, true));
            }
            // Row i is checkpoint number i. With three files, FocusEntry 2 sends checkpoint 2
            // together with both the numeric and string level.
            for (int i = 1; i <= CPs; i++)
            {
                if (FocusEntry == i)
                {
                    menuChange(this, new MenuEventArgs(intLevel, stringLevel, i));
                }
            }
            // The last row is Back. With zero files, Entries is just Beginning and Back, so Back
            // is row 1.
            if (FocusEntry == Entries.Count - 1)
            {
                menuChange(this, new MenuEventArgs(1, false));
            }
            #endregion
        }
    }
}
