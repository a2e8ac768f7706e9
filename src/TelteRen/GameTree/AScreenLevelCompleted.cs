/*
 * Builds the popup shown when a level ends. It has a menu button, a time display, a message label,
 * and one slot that holds either a play button or a reload button. show fills the popup from a
 * score: a failed score gets red text and the reload button, and any other score gets gold text,
 * the total time and the play button. show then positions the dock and adds the screen to the
 * manager. Each button raises its own event and then exits the screen, and a cancel input the dock
 * does not consume acts like the menu button.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GraphicsElement;
using Obbelia.GUI;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.GameTree
{
  public class AScreenLevelCompleted: AScreen
  {
    /// <summary>
    /// Subscribers are optional, since each slot checks its event for null before raising it.
    /// </summary>
    public event eventVoid signal_selectLevel;
    public event eventVoid signal_restart;
    public event eventVoid signal_nextLevel;

    private readonly ADockwidget mGUI;
    private readonly ADisplayTime mDisplayTime;
    private readonly ALabel mMessage;
    private readonly AControlButton mButNextLevel;
    private readonly AControlButton mButRestart;
    private TelteRen.GameTree.Score.AScore mScore;

    /// <summary>
    /// Angle in radians, decreased in onDraw and wrapped back to a full turn when it drops below
    /// zero.
    /// </summary>
    private double mRotation;

    public AScreenLevelCompleted()
    {
      // A popup screen whose fade-in and fade-out each last one second.
      setPopup(true);
      timeHiding = TimeSpan.FromMilliseconds(1000);
      timeShowing = TimeSpan.FromMilliseconds(1000);

      mGUI = new ADockwidget(APanel.EStylePanel.panel_B, string.Empty, ATitle.EStyleTytle.tytle_B);
      mDisplayTime = new ADisplayTime(mGUI, 0, 0);
      // Centres the time display horizontally within the dock's content area, 102 px from the top.
      mDisplayTime.setPosition((mGUI.contentWidth-mDisplayTime.width)/2, 102);
      mGUI.addWidget(mDisplayTime);

      AButtonIcon button = new AButtonIcon(mGUI, sprite.gui_icon_menu);
      // The menu button sits 20 px from the left, with its bottom edge on the content bottom.
      button.setPosition(20, mGUI.contentHeight - button.height);
      button.signal_click += slot_selectLevel;
      mGUI.addWidget(button);

      mButNextLevel = new AButtonIcon(mGUI, sprite.gui_icon_play);
      mButNextLevel.setPosition(mGUI.contentWidth - mButNextLevel.width - 24, mGUI.contentHeight - mButNextLevel.height);
      mButNextLevel.signal_click += slot_nextLevel;
      mGUI.addWidget(mButNextLevel);

      mButRestart = new AButtonIcon(mGUI, sprite.gui_icon_reload);
      // The reload button takes the same spot as the play button; show makes exactly one of the
      // two visible.
      mButRestart.setPosition(mButNextLevel.left, mButNextLevel.top);
      mButRestart.signal_click += slot_restart;
      mGUI.addWidget(mButRestart);

      mMessage = new ALabel(mGUI, string.Empty, AFonts.normal, Color.White, ALabel.enAlign.left, ALabel.enAlign.top);
      mMessage.scaleTextAuto = true;
      mGUI.addWidget(mMessage);
    }

    /// <summary>
    /// Each slot raises its event first and only then calls exitScreen.
    /// </summary>
    public void slot_selectLevel()
    {
      if (signal_selectLevel != null) signal_selectLevel();
      exitScreen();
    }

    public void slot_restart()
    {
      if (signal_restart != null) signal_restart();
      exitScreen();
    }

    public void slot_nextLevel()
    {
      if (signal_nextLevel != null) signal_nextLevel();
      exitScreen();
    }

    /// <summary>
    /// score must be non-null; its fields fill the label and time display, and the reference is
    /// kept in mScore.
    /// </summary>
    public void show(AScreenManager parent, TelteRen.GameTree.Score.AScore score)
    {
      mScore = score;

      const int borderLabel = 40;
      // The label starts 40 px in and is given the content width minus those 40 px.
      int lengthBorderLabel = mGUI.contentWidth - borderLabel;
      if (score.isFails())
      {
        mGUI.title = TelteRen.Resources.strings.GUI_level_completed_fail_title;
        mMessage.text = string.Format(TelteRen.Resources.strings.GUI_level_completed_fail, score.numberLevel);
        mMessage.setColor(new Color(235, 72, 71));
        mMessage.setShadow(new Color(136, 42, 41), 3);
        // The fail message sits lower (y 50) because the time display is hidden in this branch.
        mMessage.setPosition(borderLabel, 50, lengthBorderLabel, 90);
        mButRestart.visible = true;
        mDisplayTime.visible = false;
        mButNextLevel.visible = false;
      }
      else
      {
        mGUI.title = TelteRen.Resources.strings.GUI_level_completed_title;
        mMessage.text = string.Format(TelteRen.Resources.strings.GUI_level_completed_wins, score.numberLevel);
        mMessage.setColor(new Color(236, 200, 81));
        mMessage.setShadow(new Color(228, 93, 39), 3);
        // The win message sits at y 20, which leaves room for the time display at y 102.
        mMessage.setPosition(borderLabel, 20, lengthBorderLabel, 90);
        mDisplayTime.setTime(score.totalTime);
        mDisplayTime.visible = true;
        mButNextLevel.visible = true;
        mButRestart.visible = false;
      }

      // resize runs before addScreen, so the dock has its position before the screen is first
      // drawn.
      resize();
      parent.addScreen(this);
    }

    public void resize()
    {
      int viewportWidth = ASpriteBatch.viewPort.X;
      int viewportHeight = ASpriteBatch.viewPort.Y;

      mGUI.left = (viewportWidth - mGUI.width) / 2;
      // The 0.6 factor places the dock below centre: with a viewport 720 high and a dock 300 high,
      // top is 420 × 0.6 = 252 instead of 210.
      mGUI.top = (int)((viewportHeight - mGUI.height) * 0.6f);
    }

    public override void onResetGraphics()
    {
      resize();
    }

    protected override void onTransitionShow()
    {
      // The dock starts invisible; during the transition onDraw raises its alpha along with the
      // transition value.
      mGUI.alpha = 0;
    }

    protected override void onShow()
    {
      mGUI.alpha = 1;
    }

    public override void onHandleInput(AInputDevice input)
    {
      base.onHandleInput(input);

      // The dock gets the input first; cancel only counts when no widget used the input.
      if (!mGUI.onHandleInput(input) && input.isMenuCancel()) slot_selectLevel();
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
      }

      const double speedRadianPerMillisecond = Math.PI / 4000;
      // At π/4000 rad per millisecond, a full 2π turn takes 8000 ms of accumulated gameTime.
      mRotation -= speedRadianPerMillisecond * spriteBatch.gameTime.TotalMilliseconds;
      if (mRotation < 0) mRotation = Math.PI * 2;

      spriteBatch.beginAdditive();


      spriteBatch.end();

      mGUI.draw(spriteBatch);
    }
  }
}
