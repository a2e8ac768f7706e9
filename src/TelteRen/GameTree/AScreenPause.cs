/*
 * Builds a pause popup over the level. It has three centred icon buttons (menu, restart, resume)
 * and an options button pinned near the screen's bottom-left. Menu and restart first ask for
 * confirmation in a message box, and only a "yes" raises their event and closes the pause screen.
 * Resume, either from its button or from a cancel input the dock does not consume, raises its
 * event and exits. Options raises its event but leaves the pause open. While drawing, a background
 * and a caption sprite fade and slide with the transition value.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.GraphicsElement;
using Obbelia.GUI;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.GameTree
{
  public class AScreenPause: AScreen
  {
    public event eventVoid signal_resumeGame;
    public event eventVoid signal_selectLevel;
    public event eventVoid signal_options;
    public event eventVoid signal_restart;

    private readonly ADockwidget mGUI;
    private readonly AControlButton mBtnOptions;

    /// <summary>
    /// Background sprite whose colour alpha onDraw scales with the transition.
    /// </summary>
    private readonly ABackgroundSprite mBackground = new ABackgroundSprite(sprite.background_hexo, 100, Color.White);

    public AScreenPause()
    {
      setPopup(true);
      timeHiding = TimeSpan.FromMilliseconds(500);
      timeShowing = TimeSpan.FromMilliseconds(500);

      mGUI = new ADockwidget(APanel.EStylePanel.panel_D, TelteRen.Resources.strings.GUI_pause_title, ATitle.EStyleTytle.tytle_A);
      AButtonIcon button = null;
      // All three buttons sit at y 35, with their centres 135 px apart around the content centre:
      // for a content width of 500 the centres are at 115, 250 and 385.
      int heightIconButton = 35;
      int center = mGUI.contentWidth / 2;
      int dist = 135;
      
      button = new AButtonIcon(mGUI, sprite.gui_icon_menu, 0, heightIconButton);
      button.signal_click += slot_querySelectLevel;
      button.left = center - dist - button.width / 2;
      mGUI.addWidget(button);

      button = new AButtonIcon(mGUI, sprite.gui_icon_reload, 0, heightIconButton);
      button.left = center - button.width / 2;
      button.signal_click += slot_queryRestart;
      mGUI.addWidget(button);

      button = new AButtonIcon(mGUI, sprite.gui_icon_play, 0, heightIconButton);
      button.left = center + dist - button.width / 2;
      button.signal_click += slot_buttonResumeGame;
      mGUI.addWidget(button);

      // The options button is created at 0,0; resize gives it its real position.
      mBtnOptions = new AButtonIcon(mGUI, sprite.gui_icon_options, 0, 0);
      mBtnOptions.signal_click += slot_buttonOptions;
      mGUI.addWidget(mBtnOptions);

      // resize reads ASpriteBatch.viewPort, so the viewport must be set before this screen is
      // constructed.
      resize();
    }

    public void resize()
    {
      int viewportWidth = ASpriteBatch.viewPort.X;
      int viewportHeight = ASpriteBatch.viewPort.Y;

      mGUI.left = (viewportWidth - mGUI.width) / 2;
      mGUI.top = (viewportHeight - mGUI.height) / 2;

      // Positions inside the dock are offsets from it, the same as for the other buttons, so
      // -mGUI.left cancels the dock's left offset and puts the options button at the viewport's
      // left edge, below the dock.
      mBtnOptions.setPosition(-mGUI.left, viewportHeight - mGUI.bottom + mBtnOptions.height / 2); 
    }

    public override void onResetGraphics()
    {
      resize();
    }

    protected override void onTransitionShow()
    {
      // Position is recomputed on every show, so a viewport change while the screen was hidden
      // takes effect.
      resize();
      mGUI.alpha = 0;
    }

    protected override void onShow()
    {
      mGUI.alpha = 1;
    }

    private void slot_buttonResumeGame()
    {
      if (signal_resumeGame != null) signal_resumeGame();
      exitScreen();
    }

    private void slot_querySelectLevel()
    {
      // Only the yes signal is wired, so answering no leaves the pause screen open.
      AMessageBox messageBox = new AMessageBox(TelteRen.Resources.strings.GUI_msgBackSelectLevel, AMessageBox.EType.YES|AMessageBox.EType.NO);
      messageBox.signal_yes += slot_buttonSelectLevel;
      messageBox.show(screenManager);
    }

    private void slot_buttonSelectLevel()
    {
      if (signal_selectLevel != null) signal_selectLevel();
      exitScreen();
    }

    private void slot_queryRestart()
    {
      AMessageBox messageBox = new AMessageBox(TelteRen.Resources.strings.GUI_msgRestart, AMessageBox.EType.YES | AMessageBox.EType.NO);
      messageBox.signal_yes += slot_buttonRestart;
      messageBox.show(screenManager);
    }

    private void slot_buttonRestart()
    {
      if (signal_restart != null) signal_restart();
      exitScreen();
    }

    private void slot_buttonOptions()
    {
      // Unlike the other slots, this one does not exit, so the pause screen stays beneath whatever
      // the options listener opens.
      if (signal_options != null) signal_options();
    }

    public override void onHandleInput(AInputDevice input)
    {
      base.onHandleInput(input);

      // Cancel resumes the game, but only when the dock did not consume the input.
      if (!mGUI.onHandleInput(input) && input.isMenuCancel()) slot_buttonResumeGame();
    }

    protected override void onUpdate(TimeSpan gameTime)
    {
      mGUI.onUpdate(gameTime);
    }

    public override void onDraw(ASpriteBatch spriteBatch)
    {
      if(isTransition())
      {
        mGUI.alpha = transition;
        mBackground.color = Color.White*transition;
      }

      spriteBatch.begin();

      mBackground.render(spriteBatch, 0.5f);

      float scale = (ASpriteBatch.scale) *1.5f;
      // During the transition the caption slides down: at transition 0 it sits 80 × scale above
      // the top, and at 1 it sits at 20% of the viewport height minus that offset.
      Vector2 pos = new Vector2(ASpriteBatch.viewPort.X / 2, ASpriteBatch.viewPort.Y * 0.2f * transition - 80*scale);

      // The origin is (256, 80), half of (512, 160), so pos marks the caption's centre.
      spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_menu_caption), pos, null, Color.White, 0f,
            new Vector2(512, 160) / 2.0f, scale, SpriteEffects.None, 0.0f);

      spriteBatch.end();

      mGUI.draw(spriteBatch);
    }
  }
}
