/*
 * Keeps one level's result: score, stars, time, a win or loss flag and counts of four aids, and
 * saves or restores them through the stream under numbered keys. initScore starts a level at 5
 * stars, and each aid used then lowers the star count to that aid's cap. fails wipes the result,
 * and appendBest merges another result into a record of bests.
 */
#define USE_DEBUG

#region Using Directives

using System;

using Obbelia.SystemProgram;
#endregion

namespace TelteRen.GameTree.Score
{
    public class AScore : IMemberData
    {
        /// <summary>
        /// Keys "1" to "9" must match those in onRestoreData; time is stored as whole milliseconds,
        /// so any fraction is dropped.
        /// </summary>
        protected override bool onSaveData(IStream stream)
        {
            stream.writeInteger("1", mStars);
            stream.writeInteger("2", mScore);
            stream.writeInteger("3", (int)mTime.TotalMilliseconds);
            stream.writeInteger("4", mNumberLevel);
            stream.writeInteger("5", (int)mFinal);

            stream.writeInteger("6", mStepUndo);
            stream.writeInteger("7", mStone);
            stream.writeInteger("8", mSeeds);
            stream.writeInteger("9", mFindMove);
            return base.onSaveData(stream);
        }
        protected override bool onRestoreData(IStream stream)
        {
            // Each read passes the field's current value as its second argument.
            mStars = stream.readInteger("1", mStars);
            mScore = stream.readInteger("2", mScore);
            mTime = TimeSpan.FromMilliseconds(stream.readInteger("3", (int)mTime.TotalMilliseconds));
            mNumberLevel = stream.readInteger("4", mNumberLevel);
            mFinal = (enFinal)stream.readInteger("5", (int)mFinal);

            mStepUndo = stream.readInteger("6", mStepUndo);
            mStone = stream.readInteger("7", mStone);
            mSeeds = stream.readInteger("8", mSeeds);
            mFindMove = stream.readInteger("9", mFindMove);
            return base.onRestoreData(stream);
        }

        public AScore()
        {
        }
        /// <summary>
        /// Copies every field, so the copy can be changed without touching the source.
        /// </summary>
        public AScore(AScore copy)
        {
            mStars = copy.mStars;
            mScore = copy.mScore;
            mTime = copy.mTime;
            mNumberLevel = copy.mNumberLevel;
            mFinal = copy.mFinal;

            mStepUndo = copy.mStepUndo;
            mStone = copy.mStone;
            mSeeds = copy.mSeeds;
            mFindMove = copy.mFindMove;
        }

        /// <summary>
        /// Returns a new instance on each get, so a caller may change it freely.
        /// </summary>
        public static AScore zero
        {
            get { return new AScore(); }
        }

        public int totalScore
        {
            get { return mScore; }
        }
        public TimeSpan totalTime
        {
            get { return mTime; }
        }
        public int totalStars
        {
            get { return mStars; }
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

        enum enFinal
        {
            none, fails, wins
        }
        public int numberLevel
        {
            get { return mNumberLevel; }
            set { mNumberLevel = value; }
        }

        public bool isWins()
        {
            return mFinal == enFinal.wins;
        }
        public bool isFails()
        {
            return mFinal == enFinal.fails;
        }

        /// <summary>
        /// Only the result fields are wiped; the aid counters and level number are kept.
        /// </summary>
        public void fails()
        {
            mFinal = enFinal.fails;
            mScore = 0;
            mStars = 0;
            mTime = TimeSpan.Zero;
        }
        public void wins()
        {
            mFinal = enFinal.wins;
        }
        /// <summary>
        /// Resets every field except the level number.
        /// </summary>
        public void clear()
        {
            mScore = 0;
            mStars = 0;
            mTime = TimeSpan.Zero;
            mFinal = enFinal.none;

            mStepUndo = 0;
            mStone = 0;
            mSeeds = 0;
            mFindMove = 0;
        }

        public void appendScore(int score)
        {
            mScore += score;
        }
        public void appendTime(TimeSpan time)
        {
            mTime += time;
        }
        /// <summary>
        /// Raises stars one at a time up to cMaxStars (4); the overload taking a count adds it and
        /// then clamps down to the same limit.
        /// </summary>
        public void appendStars()
        {
            if (mStars < cMaxStars)
                mStars++;
        }
        public void appendStars(int value)
        {
            mStars += value;
            if (mStars > cMaxStars)
                mStars = cMaxStars;
        }
        public void clearStars()
        {
            mStars = 0;
        }

        /// <summary>
        /// Merges field by field, so the stars, score and time kept may come from different
        /// results, and a recorded win stays.
        /// </summary>
        public void appendBest(AScore score)
        {
            if (score.mStars > mStars)
                mStars = score.mStars;
            if (score.mScore > mScore)
                mScore = score.mScore;
            // A time of zero (a loss, or a best never set) is no time: the first real time is
            // kept, then only a shorter one.
            if (score.mTime > TimeSpan.Zero && (mTime == TimeSpan.Zero || score.mTime < mTime))
                mTime = score.mTime;
            if (score.mFinal == enFinal.wins)
                mFinal = enFinal.wins;
        }

        /// <summary>
        /// Five stars is reached only here, since the append methods stop at cMaxStars (4).
        /// </summary>
        public void initScore()
        {
            clear();
            mStars = 5;
        }

        /// <summary>
        /// Only lowers the count: a cap above the current count changes nothing. Using seeds (cap
        /// 2) and then an undo (cap 4) leaves 2 stars.
        /// </summary>
        private void setStar(int star)
        {
            if (mStars > star)
                mStars = star;
        }
        public void useStepUndo()
        {
            mStepUndo++;
            setStar(4);
        }
        public void useStone()
        {
            mStone++;
            setStar(3);
        }
        public void useSeeds()
        {
            mSeeds++;
            setStar(2);
        }
        public void useFindMove()
        {
            mFindMove++;
            setStar(1);
        }

        #region Private
        const int cMaxStars = 4;

        int mNumberLevel;

        int mStars;
        int mScore;
        TimeSpan mTime = TimeSpan.Zero;
        enFinal mFinal;

        int mStepUndo;
        int mStone;
        int mSeeds;
        int mFindMove;
        #endregion
    }
}
