/*
 * Holds the player's coins, four consumable counts, and the daily bonus and play counters. It tops
 * them up to balance defaults, saves and restores them under keys "1" to "9", and adds or removes
 * amounts on request.
 */
using System;
using Obbelia;
using Obbelia.SystemProgram;
using TelteRen.Balance;

namespace TelteRen.Applications.Store
{
  public class ADataState : IMemberData
  {
    private int mCoins;
    private int mStepUndo;
    private int mStone;
    private int mSeeds;
    private int mFindMove;

    private int mBonusCountDay;
    /// <summary>
    /// In this class the field is set only here, so the saved bonus day is the day this object was
    /// created. The same holds for mPlayDay.
    /// </summary>
    private DateTimeOffset mBonusDay = DateTimeOffset.Now;

    private int mPlayCountDay;
    private DateTimeOffset mPlayDay = DateTimeOffset.Now;

    public ADataState()
    {
      resetGame();
    }

    /// <summary>
    /// Each of the four consumables below its default is raised to it. all stays true only if all
    /// four were below, and only then are coins topped up. For example, a stone count already at
    /// its default leaves coins unchanged. On a fresh object every count is 0. A premium balance
    /// then forces stone, seeds and find-move to their defaults, even lowering larger counts, while
    /// step-undo is left as is.
    /// </summary>
    public void resetGame()
    {
      bool all = true;
      if( mStepUndo < ABalance.defaultStepUndo )
      {
        mStepUndo = ABalance.defaultStepUndo;
      }
      else
      {
        all = false;
      }

      if( mStone < ABalance.defaultStone )
      {
        mStone = ABalance.defaultStone;
      }
      else
      {
        all = false;
      }

      if( mSeeds < ABalance.defaultSeeds )
      {
        mSeeds = ABalance.defaultSeeds;
      }
      else
      {
        all = false;
      }

      if( mFindMove < ABalance.defaultFindMove )
      {
        mFindMove = ABalance.defaultFindMove;
      }
      else
      {
        all = false;
      }

      if( mCoins < ABalance.defaultCoins && all )
      {
        mCoins = ABalance.defaultCoins;
      }

      if( ABalance.premium )
      {
        mStone    = ABalance.defaultStone;
        mSeeds    = ABalance.defaultSeeds;
        mFindMove = ABalance.defaultFindMove;
      }
    }

    #region Собираем обратно

    protected override bool onSaveData( IStream stream )
    {
      // The key order must match onRestoreData. Each key is read back into the same field.
      stream.writeInteger( "1", mCoins );
      stream.writeInteger( "2", mStepUndo );
      stream.writeInteger( "3", mStone );
      stream.writeInteger( "4", mSeeds );
      stream.writeInteger( "5", mFindMove );

      stream.writeInteger( "6", mBonusCountDay );
      // The day is stored as its number since 1 January of year 1, so only the same date counts
      // as today.
      stream.writeInteger( "7", DateOnly.FromDateTime( mBonusDay.Date ).DayNumber );
      stream.writeInteger( "8", mPlayCountDay );
      stream.writeInteger( "9", DateOnly.FromDateTime( mPlayDay.Date ).DayNumber );
      return base.onSaveData( stream );
    }

    protected override bool onRestoreData( IStream stream )
    {
      // The current value is passed as the fallback, so a missing key keeps what the constructor
      // set.
      mCoins    = stream.readInteger( "1", mCoins );
      mStepUndo = stream.readInteger( "2", mStepUndo );
      mStone    = stream.readInteger( "3", mStone );
      mSeeds    = stream.readInteger( "4", mSeeds );
      mFindMove = stream.readInteger( "5", mFindMove );

      mBonusCountDay = stream.readInteger( "6", mBonusCountDay );
      // A missing key reads as 0 and keeps the saved count. Otherwise a different day resets the
      // counter.
      int day = stream.readInteger( "7", 0 );
      if( day != 0 && day != DateOnly.FromDateTime( DateTime.Now ).DayNumber )
        mBonusCountDay = 0;

      // The play counter is restored under the same day rule as the bonus counter.
      mPlayCountDay = stream.readInteger( "8", mPlayCountDay );
      day = stream.readInteger( "9", 0 );
      if( day != 0 && day != DateOnly.FromDateTime( DateTime.Now ).DayNumber )
        mPlayCountDay = 0;
      return base.onRestoreData( stream );
    }

    #endregion

    #region Интерфейс

    /// <summary>
    /// Public setter. The application increments this after each finished level.
    /// </summary>
    public int totalPlayDay
    {
      get { return mPlayCountDay; }
      set { mPlayCountDay = value; }
    }

    public int totalBonusDay
    {
      get { return mBonusCountDay; }
      set { mBonusCountDay = value; }
    }

    public int totalCoins
    {
      get { return mCoins; }
    }

    public int totalStepUndo
    {
      get { return mStepUndo; }
    }

    public int totalStone
    {
      get { return mStone; }
    }

    public int totalSeeds
    {
      get { return mSeeds; }
    }

    public int totalFindMove
    {
      get { return mFindMove; }
    }

    #region Добавить

    public void appendCoins( int value )
    {
      mCoins += value;
    }

    public void appendStepUndo( int value )
    {
      mStepUndo += value;
    }

    public void appendStone( int value )
    {
      mStone += value;
    }

    public void appendSeeds( int value )
    {
      mSeeds += value;
    }

    public void appendFindMove( int value )
    {
      mFindMove += value;
    }
    #endregion

    #region Удалить

    /// <summary>
    /// Removal clamps at 0. For example, 3 coins minus 5 gives 0. Append does not clamp.
    /// </summary>
    public void removeCoins( int value )
    {
      mCoins -= value;
      if( mCoins < 0 )
        mCoins = 0;
    }

    public void removeStepUndo( int value )
    {
      mStepUndo -= value;
      if( mStepUndo < 0 )
        mStepUndo = 0;
    }

    public void removeStone( int value )
    {
      mStone -= value;
      if( mStone < 0 )
        mStone = 0;
    }

    public void removeSeeds( int value )
    {
      mSeeds -= value;
      if( mSeeds < 0 )
        mSeeds = 0;
    }

    public void removeFindMove( int value )
    {
      mFindMove -= value;
      if( mFindMove < 0 )
        mFindMove = 0;

    }
    #endregion
    #endregion
  }
}
