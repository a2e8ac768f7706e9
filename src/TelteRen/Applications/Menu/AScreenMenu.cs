/*
 * Builds and runs the main menu screen: a central play panel, corner icon buttons, optional mobile
 * store badges, a free-coins ads button, an animated background, a particle layer and a logo. The
 * constructor creates every widget once, while resize() recomputes all positions from the current
 * viewport and is re-run by refresh() on graphics reset and on transition show. Button clicks are
 * relayed outward through the public signal_* events, so the owner decides what play, options,
 * store and exit actually do. onUpdate advances the GUI, the particles and the ads slide animation
 * only while the screen is active, and onDraw paints the background, then the logo, the GUI and
 * finally the particles on top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using TelteRen.Transition;
using TelteRen.Particles;
using TelteRen.Applications.Store;
using TelteRen.Balance;

namespace TelteRen.Applications.Menu
{
    public class AScreenMenu : AScreen
    {
        // Transition
        private readonly ATransition mTransition;
        
        // Particle
        private readonly AParticleEngine mParticle;
        
        // Background
        private readonly ABackgroundMenu mBackground;
        
        // Logo
        private readonly AAnimationLoopSin mAnimLogo = new AAnimationLoopSin(2000);
                
        // GUI root as central widget
        private readonly AFrame mGUI;
        // GUI panel control
        private readonly AFrame mPanel;
        private readonly AControlButton mButPlayMain;
        private readonly AControlButton mButPlayWeb;
        private readonly AControlButton mButOptions;
        private readonly AControlButton mButStore;
        private readonly AControlButton mButExit;
        private readonly AControlButton mButAppstore;
        private readonly AControlButton mButGooglePlay;
        /// <summary>
        /// Stays null until createAdsFreeCoins() is called; every ads-related path checks for null
        /// first.
        /// </summary>
        private AAdsFreeCoins mButAds = null;
        /// <summary>
        /// Slide factor for the ads button, read as a float in resizeAds() to decide how much of
        /// the button's width is on screen.
        /// </summary>
        private readonly AAnimationShowTween mAdsAnimation = new AAnimationShowTween(600f, tweener.exponential.easeOut);
        
        public AScreenMenu(AParticleFactory particleFactory)
        {
            mParticle = new AParticleEngine(particleFactory);
            // The background shares the particle engine's base effect, so the particle engine must
            // be created first.
            mBackground = new ABackgroundMenu(mParticle.effectBase);
            // GUI root
            mGUI = new AFrame();
            // Registers the root frame with the base screen before any children are added to it.
            setCentralWidget(mGUI);
            // GUI panel
            mPanel = new ADockwidget(mGUI, APanel.EStylePanel.panel_B);
            mGUI.addWidget(mPanel);
                    
            mButPlayMain = new AButtonText(mPanel, Resources.strings.GUI_menu_play, 0, 0);
            mButPlayMain.signal_click += slot_buttonPlayMain;
            mPanel.addWidget(mButPlayMain);

            mButPlayWeb = new AButtonText(mPanel, Resources.strings.GUI_menu_playWeb, 0, 0);
            mButPlayWeb.signal_click += slot_buttonPlayWeb;
            mPanel.addWidget(mButPlayWeb);

            // Lays the two play buttons out vertically inside the panel; their tops are
            // overwritten straight after, so only the alignment's other effects remain.
            AAlignVertical alignButPlay = new AAlignVertical(mPanel);
            alignButPlay.resize();
            
            // Button with size.Y > height
            mButPlayMain.top = 30;
            mButPlayWeb.top = 170;

            // GUI controls
            mButStore = new AButtonIcon(mGUI, sprite.gui_icon_store);
            mButStore.signal_click += slot_store;
            // Visibility is decided once here from the premium flag; resize() and refresh() do not
            // change it later.
            mButStore.visible = !ABalance.premium;
            mGUI.addWidget(mButStore);

            mButExit = new AButtonIcon(mGUI, sprite.gui_icon_exit);
            mButExit.signal_click += slot_exit;
            mGUI.addWidget(mButExit);
            
            mButOptions = new AButtonIcon(mGUI, sprite.gui_icon_options);
            mButOptions.signal_click += slot_buttonOptions;
            mGUI.addWidget(mButOptions);
            
            // Each store badge keeps its target link in userData, so one handler,
            // slot_mobileStore, serves both.
            mButAppstore = new AButtonImage(mGUI, sprite.mobile_appstore, new Point(256, 272));
            mButAppstore.userData = "https://itunes.apple.com/us/app/example-game/id0000000000";
            mButAppstore.signal_click_button += slot_mobileStore;
            mGUI.addWidget(mButAppstore);
            
            mButGooglePlay = new AButtonImage(mGUI, sprite.mobile_googleplay, new Point(256, 272));
            mButGooglePlay.userData = "https://play.google.com/store/apps/details?id=com.example.game";
            mButGooglePlay.signal_click_button += slot_mobileStore;
            mGUI.addWidget(mButGooglePlay);
            
            mAnimLogo.start();

            mTransition = new ATransitionMatrix(this);
            // The ads animation begins hidden; onUpdate shows it only once the coins button
            // reports itself active.
            mAdsAnimation.setHide();
        }

        /// <summary>
        /// Creates the free-coins button at most once; later calls return early and keep the first
        /// ads and data state. Its position is set by the next resizeAds(), which runs on every
        /// active update.
        /// </summary>
        public void createAdsFreeCoins(IADS ads, ADataState dataState)
        {
            if (mButAds != null)
                return;
            
            mButAds = new AAdsFreeCoins(mGUI, ads, dataState);
            mGUI.addWidget(mButAds);
        }
        
        public event eventVoid signal_playMain;
        public event eventVoid signal_playWeb;
        public event eventVoid signal_options;
        /// <summary>
        /// Each store click raises this with a newly created ABuyer.
        /// </summary>
        public event eventStore signal_store;
        public event eventVoid signal_exit;

        /// <summary>
        /// Recomputes the layout from the viewport. Order matters: the root frame is sized first
        /// because the corner buttons and store badges use its content size, and exit is placed
        /// before options because options is positioned relative to exit.
        /// </summary>
        public void resize()
        {
            int w = ASpriteBatch.viewPort.X;
            int h = ASpriteBatch.viewPort.Y;

            mGUI.setPosition(0, 0, w, h);
            
            mPanel.left = (w - mPanel.width) / 2;
            // Centres the panel on 60% of the screen height, then clamps it between 250 from the
            // top and 170 above the bottom. Example: h = 1080 and a 400-tall panel give 648 - 200
            // = 448, which lies inside 250..510 and is kept.
            float yy = h * 0.6f - mPanel.height / 2f;
            mPanel.top = (int) MathHelper.Clamp(yy, 250, h - mPanel.height - 170);
            
            mButStore.setPosition(5, mGUI.contentHeight - mButStore.height - 35);
            
            int d = 5;
            mButExit.setPosition(mGUI.contentWidth - mButExit.width - d, mGUI.contentHeight - mButExit.height - 35);
            
            // When exit is visible, options sits one options-width plus the 5 px gap to the left
            // of exit; when exit is hidden the offset is 0, so options takes exit's place in the
            // corner.
            d = mButExit.visible ? mButOptions.width + d : 0;
            
            mButOptions.setPosition(mButExit.left - d, mGUI.contentHeight - mButOptions.height - 35);
            
            resizeAds();
            
            mBackground.resize();

            bool bStore = false;
            if (ABalance.mobileStore)
            {
                int dx = 20;
                // Badges are shown only when the panel's left margin fits the wider badge plus the
                // 20 px gap; otherwise both are hidden below.
                if (mPanel.left - Math.Max(mButAppstore.width, mButGooglePlay.width) - dx > 0)
                {
                    bStore = true;
                    mButAppstore.left = dx;
                    mButGooglePlay.left = dx;
                    int ty = mButAppstore.height + mButGooglePlay.height + dx;
                    // Centres the two stacked badges vertically. Example: contentHeight 1000 and
                    // badge heights of 100 each give ty = 220, so the first top is 390 and the
                    // second is 390 + 120 = 510.
                    int y = (mGUI.contentHeight - ty) / 2;
                    mButAppstore.top = y;
                    y += mButAppstore.height + dx;
                    mButGooglePlay.top = y;
                }
            }
            
            mButAppstore.visible = bStore;
            mButGooglePlay.visible = bStore;
        }

        /// <summary>
        /// Slides the ads button in from the right edge: only width × scale of it is on screen.
        /// Example: width 200 at scale 0.5 puts its left at contentWidth - 100; at scale 0 it sits
        /// just past the right edge.
        /// </summary>
        private void resizeAds()
        {
            if (mButAds == null) 
                return;
            
            float scale = mAdsAnimation;
            int w = (int)(mButAds.width * scale);
            mButAds.setPosition(mGUI.contentWidth - w, mGUI.contentHeight - mButAds.height - 50);
        }
        
        public void refresh()
        {
            refreshControl();
            this.resize();
        }

        /// <summary>
        /// Entry point used by the owner to display the menu. Particles are cleared so effects from
        /// an earlier visit do not carry over, and exit visibility follows the device's exit
        /// support.
        /// </summary>
        public void show(AScreenManager parent)
        {
            mParticle.clearParticle();
            
            mButExit.visible = parent.devices.isExitGame();
            
            if (isFirstShow())
                parent.addScreen(this);
            else
                parent.addScreenFrame(mTransition);

            parent.devices.music.playRepeat("digital_x_under_control");
        }
        
        private void refreshControl()
        {
            // screenManager can be null before the screen has been added, in which case the exit
            // button keeps its current visibility.
            if (screenManager != null)
            {
                mButExit.visible = screenManager.devices.isExitGame();
            }
        }
        
        private void slot_buttonPlayMain()
        {
            if (signal_playMain != null)
                signal_playMain();
        }

        private void slot_buttonPlayWeb()
        {
            if (signal_playWeb != null)
                signal_playWeb();
        }

        private void slot_buttonLike()
        {
            screenManager.devices.like();
        }

        private void slot_buttonOptions()
        {
            if (signal_options != null)
                signal_options();
        }
        
        private void slot_store()
        {
            if (signal_store != null)
                signal_store(new ABuyer());
        }
        
        private void slot_exit()
        {
            if (signal_exit != null)
                signal_exit();
        }
        
        protected override void onFocusActivation(AScreen focus)
        {
            screenManager.devices.music.playRepeat("happy_cow_village");
        }

        public override void onResetGraphics()
        {
            refresh();
        }
        
        protected override void onTransitionShow()
        {
            refresh();
        }
        
        protected override void onShow()
        {
            // Asks the manager to keep only this screen, now that the menu has finished showing.
            screenManager.oneScreen(this);
        }

        public override void onHandleInput(AInputDevice input)
        {
            base.onHandleInput(input);
            // The background receives input only when no GUI widget consumed it.
            if (!mGUI.onHandleInput(input))
            {
                mBackground.handleInput(input);
            }
        }
        
        protected override void onUpdate(TimeSpan gameTime)
        {
            // Nothing advances while another screen has focus, including the ads animation.
            if (isActive())
            {
                mGUI.onUpdate(gameTime);
                mParticle.update(gameTime);
                
                if (mButAds != null)
                {
                    mAdsAnimation.update(gameTime);
                    // Repositions every frame so the slide follows the animation value as it
                    // changes.
                    resizeAds();

                    // show() and hide() are called only on a change of state, so a running
                    // animation is not restarted each frame.
                    if (mButAds.isActive())
                    {
                        if (!mAdsAnimation.isShow())
                            mAdsAnimation.show();
                    }
                    else
                    {
                        if (!mAdsAnimation.isHide())
                            mAdsAnimation.hide();
                    }
                }
            }
        }

        public override void onDraw(ASpriteBatch spriteBatch)
        {
            Vector2 v = ASpriteBatch.viewPort.toVector2();
            Vector2 osLogo = new Vector2(512, 160);
            // Horizontally centred; vertically the logo is placed at 160 × 2 × scale, so the
            // offset grows with the sprite batch scale.
            Vector2 pos = v / 2f; pos.Y = osLogo.Y * 2f * ASpriteBatch.scale;
      
            // Background
            mBackground.draw(spriteBatch, pos);
          
            spriteBatch.begin();
            
            //Logo
            spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_menu_caption), pos, 
                null, Color.White, 0, 
                osLogo/2f, ASpriteBatch.scale * 1.5f, SpriteEffects.None, 0.2f);

            spriteBatch.end();

            mGUI.draw(spriteBatch);
            
            // Particles are drawn after the GUI, so they appear over the buttons.
            mParticle.draw(spriteBatch);
        }
        
        private void slot_mobileStore(AControlButton button)
        {
            string url = button.userData as string;
            // Buttons whose userData is not a non-empty string open nothing.
            if (url != null && url != String.Empty)
            {
                screenManager.devices.runBrowser(url);
            }
        }
    }
}
