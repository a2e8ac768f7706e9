using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using tweener;

namespace Obbelia.GUI
{
    /// <summary>
    /// Slides and fades a set of widgets by one tween: at value v each widget stands offset times
    /// (1 - v) from where it was given and has alpha v. A tween from 1 to 0 moves them away and
    /// fades them out, one from 0 to 1 brings them in. signal_transition hands the widgets over
    /// when the tween ends.
    /// </summary>
    public class AFrameMoveAnimator
    {
        public delegate void eventTransition( List<AWidget> widgets );
        public event eventTransition signal_transition;

        public AFrameMoveAnimator( ATweener tweener )
        {
            mTweener = tweener;
        }

        /// <summary>
        /// Starts moving the widgets; one still moving is finished first.
        /// </summary>
        public void transition( List<AWidget> widgets, Vector2 offset )
        {
            if( mWidgets != null )
                completed();

            mWidgets = new List<AWidget>( widgets );
            mStart = new List<Point>();
            foreach( AWidget w in mWidgets )
                mStart.Add( w.leftTop );

            mOffset = offset;
            mTweener.start();
            apply();
        }

        public void update( TimeSpan gameTime )
        {
            if( mWidgets == null )
                return;

            mTweener.update( gameTime );
            apply();

            if( !mTweener.isRunning() )
                completed();
        }

        private void apply()
        {
            float v = mTweener;
            Vector2 shift = mOffset * ( 1f - v );
            for( int i = 0; i < mWidgets.Count; i++ )
            {
                mWidgets[i].setPosition( mStart[i].X + (int)shift.X, mStart[i].Y + (int)shift.Y );
                mWidgets[i].alpha = v;
            }
        }

        private void completed()
        {
            List<AWidget> widgets = mWidgets;
            mWidgets = null;

            if( signal_transition != null )
                signal_transition( widgets );
        }

        private readonly ATweener mTweener;
        private List<AWidget> mWidgets;
        private List<Point> mStart;
        private Vector2 mOffset;
    }
} // namespace GUI
