using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /// <summary>
    /// Tabs of a window: a row of tab headers centred along the bottom of the window's content and
    /// the frames they switch, each filling the content above the row. Only the current frame is
    /// drawn, updated and given the input.
    /// </summary>
    public class ATabs
    {
        private const int cTabWidth = 72;
        private const int cTabHeight = 64;
        private const int cTabSpace = 4;
        private const int cSizeIcon = 48;

        /** Событие при переключении вкладок.
            @param index Номер новой вкладки.
            @param lastIndex Номер прошлой вкладки, -1 до первой.
        */
        public delegate void eventChange( int index, int lastIndex );
        public event eventChange signal_change;

        public ATabs( AFrame parent )
        {
            mParent = parent;
        }

        /// <summary>
        /// The first tab added becomes the current one.
        /// </summary>
        public void addTab( uint icon, AFrame frame )
        {
            frame.setParent( mParent );
            mIcons.Add( icon );
            mFrames.Add( frame );
            resize();

            if( mIndex < 0 )
                setIndex( 0 );
        }

        public void setTabIcon( uint icon, int column )
        {
            if( column >= 0 && column < mIcons.Count )
                mIcons[column] = icon;
        }

        /// <summary>
        /// Switches to the tab and raises signal_change; the current tab or an index out of range
        /// changes nothing.
        /// </summary>
        public void setIndex( int index )
        {
            if( index < 0 || index >= mFrames.Count || index == mIndex )
                return;

            int lastIndex = mIndex;
            if( lastIndex >= 0 )
                mFrames[lastIndex].resetInput();

            mIndex = index;
            if( signal_change != null )
                signal_change( index, lastIndex );
        }

        public int indexTab
        {
            get { return mIndex; }
        }

        public AFrame currentTab()
        {
            return tab( mIndex );
        }

        public AFrame tab( int index )
        {
            if( index < 0 || index >= mFrames.Count )
                return null;

            return mFrames[index];
        }

        /// <summary>
        /// Screen rectangle of the tab's header.
        /// </summary>
        public Rectangle getScreenBoundTab( int index )
        {
            if( index < 0 || index >= mFrames.Count )
                return Rectangle.Empty;

            int total = mFrames.Count * cTabWidth + ( mFrames.Count - 1 ) * cTabSpace;
            int x = mParent.screenLeft + mParent.contentLeft + ( mParent.contentWidth - total ) / 2 + index * ( cTabWidth + cTabSpace );
            int y = mParent.screenTop + mParent.contentTop + mParent.contentHeight - cTabHeight;
            return new Rectangle( x, y, cTabWidth, cTabHeight );
        }

        /// <summary>
        /// Fits every frame to the window's content above the header row.
        /// </summary>
        public void resize()
        {
            foreach( AFrame frame in mFrames )
                frame.setPosition( 0, 0, mParent.contentWidth, mParent.contentHeight - cTabHeight - cTabSpace );
        }

        public AWidget findWidgetName( string name )
        {
            foreach( AFrame frame in mFrames )
            {
                AWidget find = frame.findWidgetName( name );
                if( find != null )
                    return find;
            }

            return null;
        }

        /// <summary>
        /// A header pressed and released switches to its tab; other touches go to the current
        /// frame.
        /// </summary>
        public bool handleInput( AInputDevice input )
        {
            int index = input.touchIndex();
            if( index >= 0 )
            {
                Point pt = input.touch( index );
                if( !mTouchHeld )
                {
                    mTouchHeld = true;
                    mPressedTab = findTab( pt );
                }

                if( mPressedTab >= 0 )
                    return true;
            }
            else
            {
                mTouchHeld = false;
                int pressed = mPressedTab;
                mPressedTab = -1;
                if( pressed >= 0 )
                {
                    if( pressed == findTab( input.touch( 0 ) ) && pressed != mIndex )
                    {
                        if( AApp.instance.screenManager != null )
                            gSound.play( AFrameworkSettings.sound_buttonText );

                        setIndex( pressed );
                    }

                    return true;
                }
            }

            AFrame frame = currentTab();
            if( frame != null )
                return frame.onHandleInput( input );

            return false;
        }

        public void update( TimeSpan gameTime )
        {
            AFrame frame = currentTab();
            if( frame != null )
                frame.onUpdate( gameTime );
        }

        public void draw( ASpriteBatch spriteBatch )
        {
            float a = mParent.alpha;

            spriteBatch.begin();
            for( int i = 0; i < mFrames.Count; i++ )
            {
                Rectangle bound = getScreenBoundTab( i );
                // The current tab is bright, the others dimmed.
                Color color = ( i == mIndex ? Color.White : new Color( 150, 150, 150 ) ) * a;
                spriteBatch.drawSprite( sprite.gui_tab, bound, color, 0f, Vector2.Zero, 0.6f );

                if( mIcons[i] != 0 )
                {
                    Rectangle rIcon = new Rectangle( bound.Center.X - cSizeIcon / 2, bound.Center.Y - cSizeIcon / 2, cSizeIcon, cSizeIcon );
                    spriteBatch.drawSprite( mIcons[i], rIcon, color, 0f, Vector2.Zero, 0.5f );
                }
            }
            spriteBatch.end();

            AFrame frame = currentTab();
            if( frame != null )
                frame.draw( spriteBatch );
        }

        private int findTab( Point pt )
        {
            for( int i = 0; i < mFrames.Count; i++ )
            {
                if( getScreenBoundTab( i ).Contains( pt ) )
                    return i;
            }

            return -1;
        }

        private readonly AFrame mParent;
        private readonly List<uint> mIcons = new List<uint>();
        private readonly List<AFrame> mFrames = new List<AFrame>();
        private int mIndex = -1;
        private bool mTouchHeld;
        private int mPressedTab = -1;
    }
} // namespace GUI
