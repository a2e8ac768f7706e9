/*
 * Creates the game's session, screens, level manager, player state and store, and moves the player
 * between screens through event slots. The constructor builds every object once and subscribes the
 * slots, so it must run before run, restore or save. restore and save share one "state" stream
 * that holds a "levels" child and a "data" child. The level slots record in mCurrentSelect which
 * list, main or web, the level came from, so restart, next and select-level return to that same
 * list. Finishing a level may show the roulette bonus, counts one play for the day, saves, and
 * sends an analytics event.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Obbelia.SystemProgram.Devices.WEB;
using TelteRen.GameTree;
using TelteRen.Particles;
using TelteRen.Level;
using TelteRen.Applications.WebLevel;
using TelteRen.Applications.RouletteBonus;
using TelteRen.Applications.Menu;
using TelteRen.Applications.SelectLevel;
using TelteRen.Applications.Store;


namespace TelteRen.Applications
{
    public class AApplication
    {
        /// <summary>
        /// Which level list the current play came from. restart, next and select-level branch on
        /// it.
        /// </summary>
        private enum ESelectLevel
        {
            mainLevel,
            webLevel
        }

        private readonly AScreenManager                           mManager;
        private readonly AParticleFactory                         mParticleFactory;

        private readonly ASessionGame                             mSessionGame;
        private readonly AManagerLevels                           mLevels;
        private readonly ADataState                               mDataState;
        private readonly AStore                                   mStore;

        private readonly AScreenMenu                              mScreenMenu;
        private readonly AScreenMain                              mScreenMain;
        private readonly AScreenSelectLevel                       mScreenSelectMainLevel;
        private readonly AScreenWebLevel                          mScreenSelectWebLevel;
        private readonly AScreenOptions                           mScreenOptions;
        private readonly AScreenStore                             mScreenStore;
      
        private readonly AScreenRouletteBonus                     mScreenRuletteBonus;

        /// <summary>
        /// Null while no level is accepted, including after a null or premium-gated choice.
        /// </summary>
        private ILevel                                            mCurrentLevel;
        /// <summary>
        /// Starts at the enum default, mainLevel, until a level slot assigns it.
        /// </summary>
        private ESelectLevel                                      mCurrentSelect;

        public AApplication( AScreenManager manager )
        {
          mManager           = manager;
          // создаем сетевые функции
          mManager.devices.network.authorization = new AAuthorization( "http://game-server.example/api/", mManager.devices.getDeviceGuid() );

          // создаем фабрику частиц
          mParticleFactory = new AParticleFactory();

          // создаем сессию
          mDataState = new ADataState();
          // The same mDataState instance is handed to the session, menu, store and roulette
          // screen, so they all read and change one set of counts.
          mSessionGame = new ASessionGame( mManager, mParticleFactory, mDataState );

          mSessionGame.signal_selectLevel       += new eventVoid(          slot_selectLevel );
          mSessionGame.signal_options           += new eventVoid(          slot_options     );
          mSessionGame.signal_nextLevel         += new eventVoid(          slot_nextLevel   );
          mSessionGame.signal_levelCompleted    += new ASessionGame.eventLevel( slot_levelCompleted );
          mSessionGame.signal_restart           += new eventVoid(          slot_restart     );
          mSessionGame.signal_store             += new eventStore(         slot_store         );

          mScreenMain   = new AScreenMain( mSessionGame );

          mScreenMenu  = new AScreenMenu( mParticleFactory );
          mScreenMenu.signal_playMain  += new eventVoid(   slot_playMain );
          mScreenMenu.signal_playWeb   += new eventVoid(   slot_selectWebLevel );
          mScreenMenu.signal_options   += new eventVoid(   slot_options );
          mScreenMenu.signal_store     += new eventStore(  slot_store );
          mScreenMenu.signal_exit      += new eventVoid(   slot_exit );

          // Uses the same advertisement device and shared state as the store screen below.
          mScreenMenu.createAdsFreeCoins( mManager.devices.advertisements, mDataState ); // для бесплатных монет в магазине

          mScreenOptions = new AScreenOptions( mManager.devices );
          mScreenOptions.signal_resetGame += new eventVoid( slot_resetGame );
          // Leaving the options screen triggers a full save, so changed options are written at
          // once.
          mScreenOptions.signal_exitScreen += new AScreen.eventExitScreen( save );

          mLevels = new AManagerLevels( mManager.devices );
          mScreenSelectMainLevel = new AScreenSelectLevel( mLevels.mainLevels );
          mScreenSelectMainLevel.signal_menu += new eventVoid( slot_menu );
          mScreenSelectMainLevel.signal_levelSelection += new AScreenSelectLevel.eventLevelSelection( slot_playMainLevel );

          mScreenSelectWebLevel = new AScreenWebLevel( mLevels );
          mScreenSelectWebLevel.signal_menu += new eventVoid( slot_menu );
          mScreenSelectWebLevel.signal_playLevel += new AScreenWebLevel.eventLevel( slot_playWebLevel );

          mStore = new AStore( mDataState );
          mStore.signal_buyCompleted += new eventStore( slot_buyCompleted );

          mScreenStore = new AScreenStore( mStore );
          mScreenStore.createAdsFreeCoins( mManager.devices.advertisements, mDataState );

          mScreenRuletteBonus = new AScreenRouletteBonus( mDataState );
        }

        public void run()
        {
          slot_menu();
        }

        public void restore()
        {
          // No "state" stream is treated as a first launch. The levels and data keep the defaults
          // set at construction, and only the store is initialised.
          var stream = mManager.devices.storage.readStream( "state" );
          if( stream == null )
          {
            mStore.init( mManager.devices.marketplace ); // покупки по умолчанию
            return;
          }

          // восстановим данные уровней
          mLevels.restoreData( AStreamHelper.findChild( stream, "levels" ) );
          // восстановим данные состояния
          mDataState.restoreData( AStreamHelper.findChild( stream, "data" ) );
          // покупки
          mStore.init( mManager.devices.marketplace );
        }

        /// <summary>
        /// Writes a "root" stream with "levels" and "data" children that restore reads back, then
        /// saves device settings, and flushes storage last so both writes come before it.
        /// </summary>
        public void save()
        {
          // запишем потоком
          var stream = new AStreamMemory();
          stream.setTypeName( "root" );

          mLevels.saveData( AStreamHelper.createChild( stream, "levels" ) );
          mDataState.saveData( AStreamHelper.createChild( stream, "data" ) );
          mManager.devices.storage.writeStream( "state", stream );
          mManager.devices.saveSettings();
          mManager.devices.storage.flush();
        }

        #region Слоты для уровней

        /// <summary>
        /// mCurrentSelect is set before any early return, so a rejected or null level still makes
        /// later select-level calls go to the main list.
        /// </summary>
        private void slot_playMainLevel( ILevel level )
        {
          mCurrentSelect = ESelectLevel.mainLevel;
          if( level == null ) // невыбран уровень
          {
            mCurrentLevel = null;
            slot_menu();
            return;
          }

          // On a trial licence, main levels numbered 20 and up are refused. For example, level 19
          // is played, while level 20 asks for premium and returns to the menu.
          if( level.numberLevel() >= 20 && mManager.devices.license.isTrial() ) // всё только в версии премиум
          {
            mCurrentLevel = null;
            mManager.devices.license.buyPremium();
            slot_menu();
            return;
          }

          mCurrentLevel = level;
          mScreenMain.show( mManager, level );
        }

        /// <summary>
        /// Same flow as the main slot, but a null or gated level returns to the web selection
        /// screen instead of the menu.
        /// </summary>
        private void slot_playWebLevel( ILevel level )
        {
          mCurrentSelect = ESelectLevel.webLevel;
          if( level == null ) // невыбран уровень
          {
            mCurrentLevel = null;
            slot_selectWebLevel();
            return;
          }

          // On a trial licence, web level 0 is always gated. Any other web level is gated once
          // totalPlayDay is above 0, so after one finished level today every web level asks for
          // premium.
          if( level.numberLevel() == 0 || mDataState.totalPlayDay > 0 ) // можно проинтерпретировать как премиум аккаунт
          {
            if( mManager.devices.license.isTrial() ) // всё только в версии премиум
            {
              mCurrentLevel = null;
              mManager.devices.license.buyPremium();
              slot_selectWebLevel();
              return;
            }
          }

          mCurrentLevel = level;
          mScreenMain.show( mManager, level );
        }

        /// <summary>
        /// Replays through the same slot, so the null and premium checks run again. Nothing happens
        /// when no level is current.
        /// </summary>
        private void slot_restart()
        {
          if( mCurrentLevel != null )
          {
            switch( mCurrentSelect )
            {
              case ESelectLevel.mainLevel:
                slot_playMainLevel( mCurrentLevel );
                break;

              case ESelectLevel.webLevel:
                slot_playWebLevel( mCurrentLevel );
                break;
            }
          }

        }

        /// <summary>
        /// Takes the list's actualLevel. If that is null, the slot's null branch sends the player
        /// to the menu or the web selection screen.
        /// </summary>
        private void slot_nextLevel()
        {
          switch( mCurrentSelect )
          {
            case ESelectLevel.mainLevel:
              slot_playMainLevel( mLevels.mainLevels.actualLevel() );
              break;

            case ESelectLevel.webLevel:
              slot_playWebLevel( mLevels.webGlobal.actualLevel() );
              break;
          }
        }

        /// <summary>
        /// Starts level 0 directly only while it is open and not yet completed. Otherwise it opens
        /// the main level selection screen.
        /// </summary>
        private void slot_playMain()
        {
          var level = mLevels.mainLevels.level( 0 );
          if( level.isOpenLevel() && !level.isCompleted() ) // самый первый уровень можно проходить без поиска и всё такое
          {
            slot_playMainLevel( level );
          }
          else // прыгнем на экран выбора уровней
          {
            slot_selectMainLevel();
          }
        }

        private void slot_selectLevel()
        {
          switch( mCurrentSelect )
          {
            case ESelectLevel.mainLevel:
              slot_selectMainLevel();
              break;

            case ESelectLevel.webLevel:
              slot_selectWebLevel();
              break;
          }
        }

        #endregion

        #region Слоты для экранов

        private void slot_selectMainLevel()
        {
          mScreenSelectMainLevel.show( mManager );
        }

        private void slot_selectWebLevel()
        {
          mScreenSelectWebLevel.show( mManager );
        }

        #endregion
       
        /// <summary>
        /// The roulette appears only on a win. If the level has no rate yet, a vote is sent first
        /// and the roulette waits for the vote's completion. The counting, save and analytics below
        /// run right after queryVote is called, not inside its callback.
        /// </summary>
        private void slot_levelCompleted( GameTree.Score.AScore score, IScenario scenario )
        {
          var scenarioLevel = scenario.level();

          #region Покажем экран рулетки

          if( scenarioLevel.rate() == 0 ) // не проголосовал за этот уровень - отправим голос
          {
            var vote = new AVoteRate( scenarioLevel );
            vote.signal_completed += delegate()
            {
              if( score.isWins() )
              {
                mScreenRuletteBonus.show( mManager, scenarioLevel );
              }
            };
            vote.queryVote();
          }
          else
          if( score.isWins() )
          {
            mScreenRuletteBonus.show( mManager, scenarioLevel );
          }

          #endregion

          // This daily play counter feeds the web-level gate in slot_playWebLevel. ADataState
          // clears it when restored data is from another day.
          mDataState.totalPlayDay += 1;
          save();

          // текст метки
          string completed = "---";
          if( score.isWins() )
          {
            completed = "wins";
          }
          else
          if( score.isFails() )
          {
            completed = "fails";
          }

          var trackingValues = new Dictionary<string, string>() 
              {
                      { "completed", completed },
                      { "stepUndo",  score.totalStepUndo.ToString() },
                      { "stone",     score.totalStone.ToString() },
                      { "seeds",     score.totalSeeds.ToString() },
                      { "time",      score.totalTime.ToString() }
              };
          // The event name carries the level number, for example "level_5", and all values are
          // sent as strings.
          gAnalytics.trackEvent( string.Format( "level_{0}", score.numberLevel ), trackingValues );
        }

        #region Слоты для меню

        private void slot_menu()
        {
          mScreenMenu.show( mManager );
        }

        private void slot_options()
        {
          mScreenOptions.show( mManager );
        }

        /// <summary>
        /// Resets the levels and then the data, and saves at once. ADataState.resetGame only raises
        /// counts that are below their defaults.
        /// </summary>
        private void slot_resetGame()
        {
          mLevels.resetGame();
          mDataState.resetGame();

          save();
        }

        private void slot_store( ABuyer buyer )
        {
          mScreenStore.show( mManager, buyer );
        }

        /// <summary>
        /// Saves after every completed purchase so bought items persist.
        /// </summary>
        private void slot_buyCompleted( ABuyer buyer )
        {
          save();
        }

        #endregion

        private void slot_exit()
        {
          mManager.devices.exitGame(); // запрашиваем окончательное закрытие игры
        }
    }
}
