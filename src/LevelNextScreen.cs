/*
 * Builds a level-complete popup from a GameInfo snapshot and draws it as a column of shadowed,
 * centred text lines. The constructor reads the next level number, success percentage and bonus
 * amount once and formats them into strings, so Draw only measures and renders. The single
 * Continue entry is wired to the inherited cancel handler, so selecting it or cancelling both
 * close the screen through ExitScreen. Draw replaces the base Draw entirely, so the Continue entry
 * responds to input but is not drawn, and the prompt line is the only visible cue.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{

    internal class LevelNextScreen : MenuScreen
    {
        int current_level;
        int current_score;

        string continue_text;
        string level_text;
        string recharge_text;
        string bonus_text;
        string stats_text;
        float bonus_ratio;


        List<MenuEntry> menuEntries = new List<MenuEntry>();
        string menuTitle = "Level Complete";


        public LevelNextScreen(GameInfo current_game)
            : base("Level Complete")
        {
            // The stored level is one more than the game's current level, so the text names the
            // level about to start.
            current_level = current_game.get_current_level() + 1;
            current_score = current_game.get_current_score();

            level_text = "Next Level: " + current_level.ToString();
            recharge_text = "Health Recharge Complete";
            continue_text = "press (A) to continue";
            bonus_ratio = current_game.get_bonus_percentage();
            // The percentage uses float's default ToString formatting, with no rounding applied
            // here.
            stats_text = bonus_ratio.ToString() + "% Success Rate";

            bonus_text = current_game.get_bonus_amount()+" Bonus Points!";
            IsPopup = true;

            // Create our menu entries.
            MenuEntry continue_entry = new MenuEntry("Continue");
            // OnCancel calls ExitScreen, so Continue simply removes this screen rather than
            // loading anything.
            continue_entry.Selected += OnCancel;
            MenuEntries.Add(continue_entry);

        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Origin of the text column: horizontally centred and one third of the way down the
            // viewport.
            Vector2 position = new Vector2(viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 3);
            Vector2 tempposition = position;
            Vector2 shadowposition = position;
            // Squaring eases the motion; a TransitionPosition of 0.5 gives 0.25, which later lifts
            // the whole block by 25 pixels.
            var transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                tempposition.X -= transitionOffset * 256;
            else
                tempposition.X += transitionOffset * 512;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);


            // A zero origin places text by its top-left corner, so each line is centred by
            // subtracting half its width at titleScale.
            Vector2 titleOrigin = new Vector2(0,0);

            // Both colours take TransitionAlpha, so text and shadow fade together during
            // transitions.
            Color titleColor = new Color(192, 192, 192, TransitionAlpha);
            Color shadowcolor = new Color(0, 0, 0, TransitionAlpha);

            float titleScale = 1.25f;


            // X is then set from the centre alone, so during transitions the text block moves only
            // vertically.
            tempposition.Y -= transitionOffset * 100;
            // Example: a line measuring 200 pixels is 250 wide at scale 1.25, so its left edge
            // sits 125 pixels left of centre.
            tempposition.X = position.X - (font.MeasureString(menuTitle).X * titleScale / 2);

            // The title starts one line below the column origin; every later line adds LineSpacing
            // plus 5 pixels.
            tempposition.Y += font.LineSpacing;


            // The shadow is drawn first, 2 pixels up and to the left, so the grey text drawn after
            // it covers most of it and leaves a dark edge.
            shadowposition.X = tempposition.X - 2.0f;
            shadowposition.Y = tempposition.Y - 2.0f;
            spriteBatch.DrawString(font, menuTitle, shadowposition, shadowcolor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, menuTitle, tempposition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);


            // Each later block repeats the same steps: centre by scaled width, step down, then
            // draw shadow followed by text.
            tempposition.X = position.X - (font.MeasureString(level_text).X * titleScale / 2);
            tempposition.Y += (font.LineSpacing+5);


            shadowposition.X = tempposition.X - 2.0f;
            shadowposition.Y = tempposition.Y - 2.0f;
            spriteBatch.DrawString(font, level_text, shadowposition, shadowcolor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, level_text, tempposition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            tempposition.X = position.X - (font.MeasureString(stats_text).X * titleScale / 2);
            tempposition.Y += (font.LineSpacing+5);


            shadowposition.X = tempposition.X - 2.0f;
            shadowposition.Y = tempposition.Y - 2.0f;
            spriteBatch.DrawString(font, stats_text, shadowposition, shadowcolor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, stats_text, tempposition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            tempposition.X = position.X - (font.MeasureString(bonus_text).X * titleScale / 2);
            tempposition.Y += (font.LineSpacing+5);


            shadowposition.X = tempposition.X - 2.0f;
            shadowposition.Y = tempposition.Y - 2.0f;
            spriteBatch.DrawString(font, bonus_text, shadowposition, shadowcolor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, bonus_text, tempposition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            tempposition.X = position.X - (font.MeasureString(recharge_text).X * titleScale / 2);
            tempposition.Y += (font.LineSpacing+5);


            shadowposition.X = tempposition.X - 2.0f;
            shadowposition.Y = tempposition.Y - 2.0f;
            spriteBatch.DrawString(font, recharge_text, shadowposition, shadowcolor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, recharge_text, tempposition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            tempposition.X = position.X - (font.MeasureString(continue_text).X * titleScale / 2);
            tempposition.Y += (font.LineSpacing+5);


            shadowposition.X = tempposition.X - 2.0f;
            shadowposition.Y = tempposition.Y - 2.0f;
            spriteBatch.DrawString(font, continue_text, shadowposition, shadowcolor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, continue_text, tempposition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            // All six lines share one Begin/End pair.
            spriteBatch.End();
        }



    }
}
