/*
 * Builds a panel with an optional title that can also hold tabs and dock buttons. All constructors
 * chain to the first one, which sets the parent and creates an ATitle only when a title string and
 * a style other than none are both given. onResize keeps the title centred on the top edge. The
 * first addTab creates the tabs. After that, input, update, drawing, child lookup and tab-change
 * notifications also go to the tabs. Adding a dock button or sys button starts a new
 * AAlignSysButton resize pass.
 */
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /** Окно с заголовком. */
    public class ADockwidget : APanel
    {
        public ADockwidget( AWidget parent, APanel.EStylePanel style, string title, ATitle.EStyleTytle styleTitle ) :
        base( 0, 0, style )
        {
            setParent( parent );

            // установка параметров заголовка
            if( title != null && styleTitle != ATitle.EStyleTytle.none )
            {
                mTitle = new ATitle( this, styleTitle );
                mTitle.text = title;
                // Centre the title now, because onResize only recentres it on later size changes.
                resizeTitle();
            }
        }

        public ADockwidget( AWidget parent, APanel.EStylePanel style ) :
            this( parent, style, null, ATitle.EStyleTytle.none )
        {
        }

        /// <summary>
        /// The title is null, so no title is created even though tytle_A is passed.
        /// </summary>
        public ADockwidget( APanel.EStylePanel style ) :
            this( null, style, null, ATitle.EStyleTytle.tytle_A )
        {
        }

        public ADockwidget( APanel.EStylePanel style, string title ) :
            this( null, style, title, ATitle.EStyleTytle.tytle_A )
        {
        }

        public ADockwidget( APanel.EStylePanel style, string title, ATitle.EStyleTytle styleTitle ) :
            this( null, style, title, styleTitle )
        {
        }

        // имя окна
        public string title
        {
            get
            {
                if( mTitle == null )
                    return string.Empty;

                return mTitle.text;
            }
            set
            {
                // Setting a title on a window built without one is silently ignored.
                if( mTitle != null )
                    mTitle.text = value;
            }
        }

        // получить виджет с заголовком
        public ATitle titleWidget()
        {
            return mTitle;
        }

        /** Добавление вкладок.
            @param icon Иконка закладки.
            @param frame Окно вкладки.
        */
        public void addTab( uint icon, AFrame frame )
        {
            // Create the tabs only once, so slot_tabChange is subscribed to signal_change only
            // once.
            if( mTabs == null )
            {
                mTabs = new ATabs( this );
                mTabs.signal_change += new ATabs.eventChange( slot_tabChange );
            }

            mTabs.addTab( icon, frame );
        }

        public override bool onHandleInput( AInputDevice input )
        {
            // Tabs get input first; if they consume it, the panel's own handling is skipped.
            if( mTabs != null && mTabs.handleInput( input ) )
                return true;

            return base.onHandleInput( input );
        }

        public override void onUpdate( System.TimeSpan gameTime )
        {
            if( mTabs != null )
                mTabs.update( gameTime );

            base.onUpdate( gameTime );
        }

        protected override void onDrawBefore( ASpriteBatch spriteBatch )
        {
            // frontLocation decides the order: false draws the title under the children, and true
            // draws it over them. The tabs are drawn after both.
            if( mTitle != null && mTitle.frontLocation == false )
            {
                spriteBatch.begin();
                mTitle.render( spriteBatch );
                spriteBatch.end();
            }

            // подрисовывает дочерние окна
            base.onDrawBefore( spriteBatch );

            if( mTitle != null && mTitle.frontLocation == true )
            {
                spriteBatch.begin();
                mTitle.render( spriteBatch );
                spriteBatch.end();
            }

            if( mTabs != null )
                mTabs.draw( spriteBatch );
        }

        public void setTabIcon( uint icon, int column )
        {
            if( mTabs != null )
                mTabs.setTabIcon( icon, column );
        }

        public void setIndexTab( int index )
        {
            if( mTabs != null )
                mTabs.setIndex( index );
        }

        /// <summary>
        /// Without tabs, this returns Rectangle.Empty, indexTab returns -1, and currentTab and tab
        /// return null.
        /// </summary>
        public Rectangle getScreenBoundTab( int index )
        {
            if( mTabs != null )
                return mTabs.getScreenBoundTab( index );

            return Rectangle.Empty;
        }

        public int indexTab
        {
            get
            {
                if( mTabs == null )
                    return -1;

                return mTabs.indexTab;
            }
        }

        public AFrame currentTab()
        {
            if( mTabs == null )
                return null;

            return mTabs.currentTab();
        }

        public AFrame tab( int index )
        {
            if( mTabs == null )
                return null;

            return mTabs.tab( index );
        }

        /** Событие генерируется при переделючении вкладок.
         @param index Номер новой вкладки.
         @param lastIndex Прошлый вкладки.
       */
        public event ATabs.eventChange signal_tabChange;
        /// <summary>
        /// Forwards the tabs' change event to this window's subscribers. Nothing is raised if none
        /// are attached.
        /// </summary>
        protected void slot_tabChange( int index, int lastIndex )
        {
            if( signal_tabChange != null )
                signal_tabChange( index, lastIndex );
        }

        protected override AWidget onFindChilds( string name )
        {
            // Children found by the base panel win; tab contents are searched only if that fails.
            AWidget find = base.onFindChilds( name );

            if( find == null && mTabs != null )
                find = mTabs.findWidgetName( name );

            return find;
        }

        // изменились размеры контролла
        protected override void onResize( bool changeLeft, bool changeTop, bool changeWidth, bool changeHeight )
        {
            if( mTabs != null )
                mTabs.resize();

            // The title is recentred only when width or height changes, not when the panel only
            // moves.
            if( ( changeHeight | changeWidth ) && mTitle != null )
                resizeTitle();
        }

        // позиционируем заголовок
        private void resizeTitle()
        {
            if( mTitle == null )
                return;

            // For example, a contentWidth of 200 puts the title's centre at (100, 0).
            mTitle.setPositionCenter( new Point( contentWidth / 2, 0 ) );
        }

        // при добавлении системных кнопок
        protected override void onAddWidget( AWidget widget )
        {
            if( widget is ADockwidgetButton || widget is ADockwidgetSysButton )
            {
                // A new aligner is built and resized each time such a button is added.
                new AAlignSysButton( this ).resize();
            }
        }

        public AControlButton addSysButtonCancel()
        {
            // Each add method creates its button once and returns the same instance on later
            // calls. The names let onFindChilds find the button.
            if( mButSysCancel == null )
            {
                mButSysCancel = new ADockwidgetSysButton( this, (uint)infoEngine.BrickSprite.cancel_icon, (uint)infoEngine.BrickSprite.black );
                mButSysCancel.setNameWidget( "sysButtonCancel" );
                addWidget( mButSysCancel );
            }

            return mButSysCancel;
        }

        public AControlButton addButtonCancel()
        {
            if( mButCancel == null )
            {
                mButCancel = new ADockwidgetButton( this, (uint)infoEngine.BrickSprite.cancel_icon, (uint)infoEngine.BrickSprite.black );
                mButCancel.setNameWidget( "buttonCancel" );
                addWidget( mButCancel );
            }

            return mButCancel;
        }

        public AControlButton addButtonApply()
        {
            if( mButApply == null )
            {
                mButApply = new ADockwidgetButton( this, (uint)infoEngine.BrickSprite.apply_icon );
                mButApply.setNameWidget( "buttonApply" );
                addWidget( mButApply );
            }

            return mButApply;
        }

        /// <summary>
        /// mTitle stays null for untitled windows, and mTabs stays null until the first addTab.
        /// Every member checks for null before using them.
        /// </summary>
        ATitle mTitle;
        AControlButton mButApply;
        AControlButton mButCancel;
        AControlButton mButSysCancel;
        ATabs mTabs;
    };
} // namespace GUI
