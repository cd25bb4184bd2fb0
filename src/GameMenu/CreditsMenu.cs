/*
 * Builds a fixed list of credit lines ending in a Back entry and draws them as a centered column,
 * with the focused line in bold. Selecting the fifth or last entry raises the menu-change
 * callback; any other selection does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Teleportationman.GameStateManagement;

namespace Teleportationman.GameMenu
{
	sealed class CreditsMenu : Menu
	{
		public CreditsMenu(ContentManager theContent, GameStateHandler.MenuEventHandler mChange) : base("Calibri", theContent, mChange)
		{
			Entries.Add("Alex Sample (Code Monkey, Sound Effects, Small Graphics)");
			Entries.Add("Robin Placeholder (Graphics, Story)");
			Entries.Add("Jordan Testperson (Graphics)");
			Entries.Add("Casey Example (Mathematics Help)");
			Entries.Add("Riverbeat Audio (Click for Info)");
			Entries.Add("Back");
			prevMenu = 0;
		}
		protected override void SelectMenu()
		{
			switch(FocusEntry)
			{
				// The fifth entry, the audio credit, requests menu 6.
				case 4:
					this.menuChange(this, new MenuEventArgs(6, false));
					break;
				// The last entry, Back, requests menu 0.
				case 5:
					this.menuChange(this, new MenuEventArgs(0, false));
					break;
			}
		}
		public override void Draw(SpriteBatch sb)
		{
			// With six entries and a measured line height of 40, this gives 3 * (20 + 50) = 210,
			// so rows start at y 150 and step 100 down to 650.
			float totalHeight = Entries.Count / 2f;
			totalHeight *= (font.MeasureString("Abc").Y / 2f + 50f);
			for(int i = 0; i < Entries.Count; i++)
			{
				float entryScale = 0.6f;
				SpriteFont scaleFont = font;
				if(i == FocusEntry)
					scaleFont = fontbold;
				// Using half the measured size as origin centers each string on its point before
				// the 0.6 scale.
				sb.DrawString(scaleFont, Entries[i], new Vector2(640f, 360f - totalHeight + 100 * i), Color.BlanchedAlmond,
							  0, scaleFont.MeasureString(Entries[i]) / 2, entryScale, SpriteEffects.None, 0);
			}
		}
	}
}
