/*
 * Carries one menu request. Each constructor sets one of the Changing, Quitting, LoadLastCP or
 * CPMenu flags, which tells the receiver which fields to read. The argument types choose the
 * overload: (int, bool) for a menu or game state change, (int, string) for the checkpoint menu,
 * (bool, bool) for quit or load latest, and (int, string, int) for a specific checkpoint.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace Teleportationman.GameMenu
{
    class MenuEventArgs : EventArgs
    {
        public int Value;
        public bool ChangeGS;

        public int CP;
        public bool LoadLatestCheckPoint;
        public int iLevel;
        public string sLevel;

        public bool Quit;
        public bool ChangingMenu = false;
        public bool ChangingGS = false;
        public bool ChangingCP = false;
        public bool Quitting = false;
        public bool LoadLastCP = false;
        public bool CPMenu = false;

        public MenuEventArgs(int Value, bool ChangeGS)
        {
            // Sets exactly one of ChangingGS and ChangingMenu, chosen by ChangeGS.
            if (ChangeGS)
                ChangingGS = true;
            else
                ChangingMenu = true;
            this.Value = Value;
            this.ChangeGS = ChangeGS;
        }
        public MenuEventArgs(int iLevel, string sLevel)
        {
            CPMenu = true;
            this.iLevel = iLevel;
            this.sLevel = sLevel;
        }
        public MenuEventArgs(bool Quit, bool LoadLatestCheckPoint)
        {
            // With both arguments true, a message box is shown and the constructor returns before
            // setting any field, so every flag stays false.
            if (Quit)
                if (LoadLatestCheckPoint)
                {
                    System.Windows.Forms.MessageBox.Show("MenuEventArgs(bool Quit, bool LoadLatestCheckPoint)\n"
                        + "Both are true, this is probably not intended.");
                    return;
                }

            if (Quit)
                Quitting = true;
            if (LoadLatestCheckPoint)
                LoadLastCP = true;
            this.Quit = Quit;
            this.LoadLatestCheckPoint = LoadLatestCheckPoint;
        }
        public MenuEventArgs(int iLevel, string sLevel, int CP)
        {
            ChangingCP = true;
            this.iLevel = iLevel;
            this.sLevel = sLevel;
            this.CP = CP;
        }
    }
}
