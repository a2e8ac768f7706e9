using System;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /// <summary>
    /// Base of the screens' controls: a box placed in its parent's content box (left and top are
    /// relative to it), margins that give the widget's own content box, alpha and scale, and the
    /// draw, input and update hooks.
    /// </summary>
    public class AWidget
    {
        public AWidget() :
            this( null, 0, 0, 0, 0 )
        {
        }

        public AWidget( AWidget parent, int left, int top, int width, int height )
        {
            mParent = parent;
            mLeft = left;
            mTop = top;
            mWidth = width;
            mHeight = height;
        }

        #region parent and name

        public void setParent( AWidget parent )
        {
            mParent = parent;
        }

        public void setNameWidget( string name )
        {
            mName = name;
        }

        /// <summary>
        /// This widget when the name is its own, else the first child found with it, or null.
        /// </summary>
        public AWidget findWidgetName( string name )
        {
            if( name != null && mName == name )
                return this;

            return onFindChilds( name );
        }

        protected virtual AWidget onFindChilds( string name )
        {
            return null;
        }

        #endregion

        #region position and size

        public int left
        {
            get { return mLeft; }
            set { setPosition( value, mTop, width, height ); }
        }

        public int top
        {
            get { return mTop; }
            set { setPosition( mLeft, value, width, height ); }
        }

        /// <summary>
        /// Width on screen: the widget's own width times its scale.
        /// </summary>
        public int width
        {
            get { return (int)Math.Round( mWidth * mScale ); }
            set { setPosition( mLeft, mTop, value, height ); }
        }

        public int height
        {
            get { return (int)Math.Round( mHeight * mScale ); }
            set { setPosition( mLeft, mTop, width, value ); }
        }

        public int right
        {
            get { return mLeft + width; }
        }

        public int bottom
        {
            get { return mTop + height; }
        }

        public Point leftTop
        {
            get { return new Point( mLeft, mTop ); }
        }

        public Point size
        {
            get { return new Point( width, height ); }
            set { setPosition( mLeft, mTop, value.X, value.Y ); }
        }

        public void setPosition( Point leftTop )
        {
            setPosition( leftTop.X, leftTop.Y, width, height );
        }

        public void setPosition( int left, int top )
        {
            setPosition( left, top, width, height );
        }

        /// <summary>
        /// Moves and sizes the widget; onResize runs only when something changed.
        /// </summary>
        public void setPosition( int left, int top, int width, int height )
        {
            bool changeLeft = left != mLeft;
            bool changeTop = top != mTop;
            bool changeWidth = width != this.width;
            bool changeHeight = height != this.height;

            mLeft = left;
            mTop = top;
            if( changeWidth )
                mWidth = width / mScale;
            if( changeHeight )
                mHeight = height / mScale;

            if( changeLeft || changeTop || changeWidth || changeHeight )
                onResize( changeLeft, changeTop, changeWidth, changeHeight );
        }

        /// <summary>
        /// Places the widget so that its centre is at the given point of the parent's content.
        /// </summary>
        public void setPositionCenter( Point center )
        {
            setPosition( center.X - width / 2, center.Y - height / 2 );
        }

        /// <summary>
        /// Lays the widget out again as if every side had changed.
        /// </summary>
        public void resize()
        {
            onResize( true, true, true, true );
        }

        // изменились размеры контролла
        protected virtual void onResize( bool changeLeft, bool changeTop, bool changeWidth, bool changeHeight )
        {
        }

        /// <summary>
        /// Scales the widget's size (and what the controls draw); 0.5 halves width and height.
        /// </summary>
        public float scale
        {
            get { return mScale; }
            set
            {
                if( value == mScale || value <= 0 )
                    return;

                mScale = value;
                onResize( false, false, true, true );
            }
        }

        #endregion

        #region margins and content box

        public int marginLeft
        {
            get { return mMarginLeft; }
            set { setMargin( value, mMarginRight, mMarginTop, mMarginBottom ); }
        }

        public int marginRight
        {
            get { return mMarginRight; }
            set { setMargin( mMarginLeft, value, mMarginTop, mMarginBottom ); }
        }

        public int marginTop
        {
            get { return mMarginTop; }
            set { setMargin( mMarginLeft, mMarginRight, value, mMarginBottom ); }
        }

        public int marginBottom
        {
            get { return mMarginBottom; }
            set { setMargin( mMarginLeft, mMarginRight, mMarginTop, value ); }
        }

        /// <summary>
        /// Margins in the order left, right, top, bottom; a 256 wide widget with 60 and 60 has a
        /// content 136 wide.
        /// </summary>
        public void setMargin( int left, int right, int top, int bottom )
        {
            bool change = left != mMarginLeft || right != mMarginRight || top != mMarginTop || bottom != mMarginBottom;
            mMarginLeft = left;
            mMarginRight = right;
            mMarginTop = top;
            mMarginBottom = bottom;

            if( change )
                onResize( false, false, true, true );
        }

        /// <summary>
        /// Content box offset from the widget's own left and top.
        /// </summary>
        public int contentLeft
        {
            get { return mMarginLeft; }
        }

        public int contentTop
        {
            get { return mMarginTop; }
        }

        public int contentWidth
        {
            get { return width - mMarginLeft - mMarginRight; }
        }

        public int contentHeight
        {
            get { return height - mMarginTop - mMarginBottom; }
        }

        public Point contentSize
        {
            get { return new Point( contentWidth, contentHeight ); }
        }

        #endregion

        #region screen coordinates

        public int screenLeft
        {
            get
            {
                if( mParent == null )
                    return mLeft;

                return mParent.screenLeft + mParent.contentLeft + mLeft;
            }
        }

        public int screenTop
        {
            get
            {
                if( mParent == null )
                    return mTop;

                return mParent.screenTop + mParent.contentTop + mTop;
            }
        }

        public int screenWidth
        {
            get { return width; }
        }

        public int screenHeight
        {
            get { return height; }
        }

        public int screenRight
        {
            get { return screenLeft + width; }
        }

        public int screenBottom
        {
            get { return screenTop + height; }
        }

        public Vector2 screenLeftTop
        {
            get { return new Vector2( screenLeft, screenTop ); }
        }

        public Vector2 screenCenter
        {
            get { return new Vector2( screenLeft + width / 2f, screenTop + height / 2f ); }
        }

        public Rectangle screenBound
        {
            get { return new Rectangle( screenLeft, screenTop, width, height ); }
        }

        /// <summary>
        /// The part of the widget that its parents leave visible on screen.
        /// </summary>
        public Rectangle screenVisibleBound
        {
            get
            {
                Rectangle bound = screenBound;
                for( AWidget p = mParent; p != null; p = p.mParent )
                    bound = Rectangle.Intersect( bound, p.screenBound );

                return bound;
            }
        }

        #endregion

        #region look

        /// <summary>
        /// Own alpha times the parent's; setting it sets the own part only.
        /// </summary>
        public float alpha
        {
            get
            {
                if( mParent == null )
                    return mAlpha;

                return mAlpha * mParent.alpha;
            }
            set { mAlpha = MathHelper.Clamp( value, 0f, 1f ); }
        }

        public bool visible
        {
            get { return mVisible; }
            set { mVisible = value; }
        }

        /// <summary>
        /// A widget with customDraw is skipped when its parent draws; its owner calls draw itself.
        /// </summary>
        public bool customDraw
        {
            get { return mCustomDraw; }
            set { mCustomDraw = value; }
        }

        #endregion

        #region draw

        /// <summary>
        /// Draws the widget on its own: the passes under it (onDrawBefore), then one sprite batch
        /// with the widget and its children sorted by depth.
        /// </summary>
        public virtual void draw( ASpriteBatch spriteBatch )
        {
            if( !mVisible )
                return;

            onDrawBefore( spriteBatch );

            spriteBatch.begin();
            render( spriteBatch );
            spriteBatch.end();
        }

        /// <summary>
        /// Draws the widget into a sprite batch already begun.
        /// </summary>
        public virtual void render( ASpriteBatch spriteBatch )
        {
            if( !mVisible )
                return;

            onRender( spriteBatch );
        }

        /// <summary>
        /// Drawn before the widget's batch, so under it; opens its own begin/end pairs.
        /// </summary>
        protected virtual void onDrawBefore( ASpriteBatch spriteBatch )
        {
        }

        /// <summary>
        /// Lets a parent run this widget's onDrawBefore.
        /// </summary>
        internal void drawBefore( ASpriteBatch spriteBatch )
        {
            if( mVisible )
                onDrawBefore( spriteBatch );
        }

        protected virtual void onRender( ASpriteBatch spriteBatch )
        {
        }

        #endregion

        #region input and update

        /// <summary>
        /// Returns true when the widget took the input, so nothing under it gets it.
        /// </summary>
        public virtual bool onHandleInput( AInputDevice input )
        {
            return false;
        }

        /// <summary>
        /// Forgets a touch in progress, so a press under way gives no click.
        /// </summary>
        public virtual void resetInput()
        {
        }

        public virtual void onUpdate( TimeSpan gameTime )
        {
        }

        #endregion

        private AWidget mParent;
        private string mName;
        private int mLeft;
        private int mTop;
        private float mWidth;
        private float mHeight;
        private float mScale = 1f;
        private int mMarginLeft;
        private int mMarginRight;
        private int mMarginTop;
        private int mMarginBottom;
        private float mAlpha = 1f;
        private bool mVisible = true;
        private bool mCustomDraw;
    }
} // namespace GUI
