/*
 * Runs one level session over a world map, a score, a goal and a manual control, and also owns the
 * pause and level-completed popups. playLevel clears the previous session, hands the shared map,
 * score, goal and data state to the scenario through a controller, and then starts manual control.
 * update drives per-frame updates every frame and a slower logic pass about every 100 ms, and that
 * slower pass detects completion or closing of the scene exactly once per level. The popups'
 * events and the scenario's store requests are re-raised as this session's own events, for an
 * outer owner to act on.
 */
using System;
using TelteRen.Applications.Store;
using TelteRen.GameTree.Goal;
using TelteRen.GameTree.ManualControl;
using TelteRen.GameTree.Maps;
using TelteRen.GameTree.Score;
using TelteRen.Level;
using TelteRen.Particles;
using TelteRen.Resources;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.GameTree
{
  public class ASessionGame
  {
    /// <summary>
    /// Signature of signal_levelCompleted, which gets the copied score and the current scenario.
    /// </summary>
    public delegate void eventLevel(AScore score, IScenario scenario);
    
    // Период логического обновления полной сцены.
    public static readonly int timeGameLoop = 100; //100 мсек.

    /// <summary>
    /// True only during the update call in which the slow pass ran.
    /// </summary>
    private bool mUpdateSlow;

    private readonly AScreenManager mManager;
    private readonly AWorldMap mWorldMap;
    private readonly AManualControl mControl;
    private readonly AScore mScore;
    private readonly AGoal mGoal;
    private readonly ADataState mDataState;

    private AScenario mScenario;
    /// <summary>
    /// Latch that lets either sceneCompleted or sceneClose run at most once per level; clearSession
    /// resets it.
    /// </summary>
    private bool mSceneCompleted;

    private readonly AScreenPause mScreenPause;
    private readonly AScreenLevelCompleted mScreenCompleted;

    private TimeSpan mTotalTime = TimeSpan.Zero;

    /// <summary>
    /// The level-completed popup and the pause popup both route menu and restart to the same slots,
    /// so listeners cannot tell which popup fired.
    /// </summary>
    public ASessionGame(AScreenManager manager, AParticleFactory particleFactory, ADataState dataState)
    {
      mDataState = dataState;
      mManager = manager;

      mWorldMap = new AWorldMap(particleFactory);
      mScore = new AScore();
      mGoal = new AGoal();
      mControl = new AManualControl(mWorldMap);

      mScreenCompleted = new AScreenLevelCompleted();
      mScreenCompleted.signal_nextLevel += slot_nextLevel;
      mScreenCompleted.signal_selectLevel += slot_selectLevel;
      mScreenCompleted.signal_restart += slot_restart;

      mScreenPause = new AScreenPause();
      mScreenPause.signal_selectLevel += slot_selectLevel;
      mScreenPause.signal_options += slot_options;
      mScreenPause.signal_restart += slot_restart;
    }

    public void playLevel(AScenario scenario)
    {
      // Unmakes any previous scenario and resets the shared objects before the new level builds
      // into them.
      clearSession();

      // The scenario receives the same map, score and goal instances this session updates and
      // reads, so the changes it makes are seen here.
      AScenario.IController controller = new AScenario.IController();
      controller.serviceProvider = mManager.Game.Content.ServiceProvider;
      controller.screenManager = mManager;
      controller.map = mWorldMap;
      controller.score = mScore;
      controller.goal = mGoal;
      controller.dataState = mDataState;

      controller.signal_store += slot_store;
      
      mScenario = scenario;
      // The level is built before manual control starts on the filled map.
      mScenario.makeLevel(controller);

      mControl.playLevel();
    }

    public void pause()
    {
      mManager.addScreen(mScreenPause);
    }

    public event eventVoid signal_restart;
    public void slot_restart()
    {
      if (signal_restart != null) signal_restart();  
    }

    public event eventVoid signal_selectLevel;
    public void slot_selectLevel()
    {
      if (signal_selectLevel != null) signal_selectLevel();  
    }

    public event eventVoid signal_options;
    public void slot_options()
    {
      if (signal_options != null) signal_options();  
    }

    public event eventLevel signal_levelCompleted;
    protected void sceneCompleted()
    {
      // The copy gives the popup, the scenario and listeners a snapshot that a later clearSession
      // or mScore.clear does not change.
      AScore score = new AScore(mScore); //копируем счет

      // Order: the popup is shown first, then the scenario is told, then listeners are signalled.
      mScreenCompleted.show(mManager, score);

      if (mScenario != null)
      {
        mScenario.levelCompleted(score);
      }

      if (signal_levelCompleted != null) signal_levelCompleted(score, mScenario);
    }

    protected void sceneClose() //отмена до завершения
    {
      // Closing before completion is reported the same way as a next-level request.
      slot_nextLevel();
    }

    public event eventVoid signal_nextLevel;
    public void slot_nextLevel()
    {
      if (signal_nextLevel != null) signal_nextLevel();
    }

    public AScore score
    {
      get { return mScore; }
    }

    public AGoal goal
    {
      get { return mGoal; }
    }

    public ADataState dataState
    {
      get { return mDataState; }
    }

    public IScenario scenario
    {
      get { return mScenario; }
    }

    public void clearSession()
    {
      // unmakeLevel runs before the reference is dropped, so the old scenario can undo its setup.
      if (mScenario != null)
      {
        mScenario.unmakeLevel();
        mScenario = null;
      }
      mSceneCompleted = false;

      mWorldMap.clear();
      mScore.clear();
      mGoal.clear();
      mControl.clear();
    }

    public bool isUpdateSlow
    {
      get { return mUpdateSlow; }
    }

    public void handleInput(AInputDevice input)
    {
      // Cancel opens the pause popup and the input is not passed to manual control.
      if (input.isMenuCancel())
      {
        pause();
        return;
      }

      mControl.handleInput(input);
    }

    /// <summary>
    /// gameTime accumulates until it exceeds 100 ms; the slow pass then gets the whole accumulated
    /// span. For example, with 16 ms frames the 7th frame reaches 112 ms and triggers it.
    /// </summary>
    public void update(TimeSpan gameTime)
    {
      mTotalTime += gameTime;
      if (mTotalTime.TotalMilliseconds > timeGameLoop)
      {
        mUpdateSlow = true;

        mWorldMap.updateSlow(mTotalTime);
        mGoal.updateSlow(mTotalTime, mWorldMap);

        if (mScenario != null)
        {
          mScenario.updateSlow(mTotalTime);
          // Completion is checked before close, so if both hold on the same tick only
          // sceneCompleted runs.
          if (!mSceneCompleted && mScenario.isSceneCompleted())
          {
            mSceneCompleted = true;
            sceneCompleted();
          }

          if (!mSceneCompleted && mScenario.isSceneClose())
          {
            mSceneCompleted = true;
            sceneClose();
          }
        }

        // The remainder is discarded: after the 112 ms example the next count starts at 0, not 12.
        mTotalTime = TimeSpan.Zero;
      }
      else
      {
        mUpdateSlow = false;
      }

      // These per-frame updates run on every call, whether or not the slow pass ran.
      mWorldMap.update(gameTime);
      mGoal.update(gameTime);
      mControl.update(gameTime);
    }

    public void draw(ASpriteBatch spriteBatch)
    {
      mWorldMap.draw(spriteBatch);

      // The manual control is drawn after the map, so it appears over it.
      mControl.draw(spriteBatch);
    }

    public void drawAfter(ASpriteBatch spriteBatch)
    {
      mWorldMap.drawAfter(spriteBatch);
    }

    public string nameLevel()
    {
      // Needs a level in play; mScenario is null before playLevel and after clearSession.
      return mScenario.level().nameLevel();
    }

    public void resize()
    {
      // The camera is resized first, because the objects' onMoveToHome recomputes positions
      // through it.
      mWorldMap.camera.resize();
      mWorldMap.action.resize();
      foreach (var obj in mWorldMap.getObjectsAll())
      {
        obj.onMoveToHome();
      }
    }

    public event eventStore signal_store;

    public void slot_store(ABuyer buyer)
    {
      if (signal_store != null) signal_store(buyer);
    }

    public void buyCoins()
    {
      // Coin purchases take the same store signal path as the scenario's store requests.
      slot_store(new ABuyer_coins());
    }

  }
}
