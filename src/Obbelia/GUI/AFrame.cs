using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /// <summary>
    /// Widget holding child widgets, placed in its content box. Children are drawn, updated and
    /// given the input in the order added; the last added lies on top and sees the input first.
    /// </summary>
    public class AFrame : AWidget
    {
        public AFrame() :
            base( null, 0, 0, 0, 0 )
        {
        }

        public AFrame( int left, int top, int width, int height ) :
            base( null, left, top, width, height )
        {
        }

        public AFrame( AWidget parent, int left, int top, int width, int height ) :
            base( parent, left, top, width, height )
        {
        }

        public List<AWidget> childs
        {
            get { return mChilds; }
        }

        /// <summary>
        /// With it set, children that do not lie wholly in the visible part of the frame (as a
        /// scroll area leaves it) are neither drawn nor given the input.
        /// </summary>
        public bool clippedInvisible
        {
            get { return mClippedInvisible; }
            set { mClippedInvisible = value; }
        }

        public void addWidget( AWidget widget )
        {
            if( widget == null || mChilds.Contains( widget ) )
                return;

            widget.setParent( this );
            mChilds.Add( widget );
            onAddWidget( widget );
        }

        public void removeWidget( AWidget widget )
        {
            if( mChilds.Remove( widget ) )
                widget.resetInput();
        }

        /// <summary>
        /// Removes every child.
        /// </summary>
        public void removeWidget()
        {
            foreach( AWidget w in mChilds )
                w.resetInput();

            mChilds.Clear();
        }

        // при добавлении дочернего окна
        protected virtual void onAddWidget( AWidget widget )
        {
        }

        /// <summary>
        /// Bound of the visible children in content coordinates; empty without them.
        /// </summary>
        public Rectangle boundBox()
        {
            Rectangle bound = Rectangle.Empty;
            bool first = true;
            foreach( AWidget w in mChilds )
            {
                if( !w.visible )
                    continue;

                Rectangle r = new Rectangle( w.left, w.top, w.width, w.height );
                bound = first ? r : Rectangle.Union( bound, r );
                first = false;
            }

            return bound;
        }

        protected override AWidget onFindChilds( string name )
        {
            foreach( AWidget w in mChilds )
            {
                AWidget find = w.findWidgetName( name );
                if( find != null )
                    return find;
            }

            return null;
        }

        /// <summary>
        /// True when the child is cut off by clippedInvisible.
        /// </summary>
        protected bool isClipped( AWidget child )
        {
            if( !mClippedInvisible )
                return false;

            return !screenVisibleBound.Contains( child.screenBound );
        }

        // подрисовывает дочерние окна
        protected override void onDrawBefore( ASpriteBatch spriteBatch )
        {
            foreach( AWidget w in mChilds.ToArray() )
            {
                if( w.visible && !w.customDraw && !isClipped( w ) )
                    w.drawBefore( spriteBatch );
            }
        }

        public override void render( ASpriteBatch spriteBatch )
        {
            if( !visible )
                return;

            onRender( spriteBatch );

            foreach( AWidget w in mChilds.ToArray() )
            {
                if( !w.customDraw && !isClipped( w ) )
                    w.render( spriteBatch );
            }
        }

        public override bool onHandleInput( AInputDevice input )
        {
            if( !visible )
                return false;

            AWidget[] list = mChilds.ToArray();
            for( int i = list.Length - 1; i >= 0; i-- )
            {
                AWidget w = list[i];
                if( !w.visible || isClipped( w ) )
                {
                    w.resetInput();
                    continue;
                }

                if( w.onHandleInput( input ) )
                    return true;
            }

            return false;
        }

        public override void resetInput()
        {
            foreach( AWidget w in mChilds )
                w.resetInput();
        }

        public override void onUpdate( TimeSpan gameTime )
        {
            foreach( AWidget w in mChilds.ToArray() )
                w.onUpdate( gameTime );
        }

        private readonly List<AWidget> mChilds = new List<AWidget>();
        private bool mClippedInvisible;
    }
} // namespace GUI
