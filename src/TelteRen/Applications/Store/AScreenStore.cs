/*
 * Builds the store screen: a docked panel with two loot tabs and a coins tab, a strip of inventory
 * counters, and an optional ads button that slides in from the right. Each show call refills the
 * tabs from AStore's product lists and picks a tab from the buyer's type. Purchase clicks go
 * through AStore.buyProduct, and results come back through the store's two signals, which open
 * message boxes. onUpdate advances the store's timers, refreshes the counters while the screen is
 * active, and drives the ads slide animation outside transitions.
 */
using System;
using System.Collections.Generic;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Obbelia.GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.GraphicsElement;
using TelteRen.UI;
using TelteRen.Applications.Menu;

namespace TelteRen.Applications.Store
{
    public class AScreenStore : AScreen
    {
        private readonly AStore mStore;
        private readonly AFrame mGUI;
        private readonly ADockwidget mPanel;
        private readonly AFrame mFrameCoins;
        private readonly AFrame mFrameLootA;
        private readonly AFrame mFrameLootB;
        private readonly AFrame mLoots;
        private readonly AWidgetPanelCoins mCoins;
        private readonly AWidgetLoot mLootStepUndo;
        private readonly AWidgetLoot mLootFindMove;
        private readonly AWidgetLoot mLootStone;
        private readonly AWidgetLoot mLootSeeds;
        /// <summary>
        /// The background's colour is scaled by the transition value in onDraw, which fades it in
        /// and out.
        /// </summary>
        private readonly ABackgroundSprite mBackground = new ABackgroundSprite(sprite.backgrund_blue_coins, 100.0f, Color.White);
        /// <summary>
        /// Acts as a 0-to-1 value (see resizeAds) that controls how much of the ads button slides
        /// on screen.
        /// </summary>
        private readonly AAnimationShowTween mAdsAnimation = new AAnimationShowTween(600f, tweener.exponential.easeOut);
        private AAdsFreeCoins mButAds;
        private ABuyer mBuyer;

        public AScreenStore(AStore store)
        {
            mStore = store;
            // The signals fire for every purchase routed through this store instance, not only for
            // purchases started from this screen.
            mStore.signal_buyCanceled += new eventStore(slot_buyCanceled);
            mStore.signal_buyCompleted += new eventStore(slot_buyCompleted);

            timeShowing = TimeSpan.FromMilliseconds(400);
            timeHiding = TimeSpan.FromMilliseconds(300);

            // самый нижний Frame
            mGUI = new AFrame();
            //добавить на сцену
            setCentralWidget(mGUI);

            mPanel = new ADockwidget(mGUI, APanel.EStylePanel.panel_A, Resources.strings.GUI_store_title, ATitle.EStyleTytle.tytle_A);
            //добавить на сцену
            mGUI.addWidget(mPanel);

            mFrameLootA = new AFrame();
            mFrameLootB = new AFrame();
            mFrameCoins = new AFrame();
            // The tab order fixes the indices 0 = loot A, 1 = loot B, 2 = coins; show and the
            // slot_active methods rely on these numbers.
            mPanel.addTab(sprite.gui_icon_loot, mFrameLootA);
            mPanel.addTab(sprite.gui_icon_loot, mFrameLootB);
            mPanel.addTab(sprite.gui_icon_coin, mFrameCoins);

            mFrameLootA.marginTop = 40;
            mFrameLootA.marginBottom = 120;
            mFrameLootB.marginTop = 40;
            mFrameLootB.marginBottom = 120;
            mFrameCoins.marginBottom = 130;
            mPanel.addSysButtonCancel().signal_click += new AControlButton.eventClick(slot_buttonClose);

            // Strip of inventory counters; its parent is set to the panel before the panel adds
            // it, and resize positions it inside the panel.
            mLoots = new APanel(0, 0, APanel.EStylePanel.panel_E);
            mLoots.setParent(mPanel);
            //добавить на сцену
            mPanel.addWidget(mLoots);

            mCoins = new AWidgetPanelCoins(mLoots);
            mCoins.signal_click += new AControlButton.eventClick(slot_activeCoins);
            mLoots.addWidget(mCoins);

            // Step-undo and find-move counters jump to tab 0, and stone and seeds to tab 1,
            // matching how show splits the product list.
            mLootStepUndo = new AWidgetLoot(mLoots, sprite.gui_icon_stepundo);
            mLootStepUndo.signal_click += new AControlButton.eventClick(slot_activeProductA);
            mLoots.addWidget(mLootStepUndo);
            mLootFindMove = new AWidgetLoot(mLoots, sprite.gui_icon_findmove);
            mLootFindMove.signal_click += new AControlButton.eventClick(slot_activeProductA);
            mLoots.addWidget(mLootFindMove);

            mLootStone = new AWidgetLoot(mLoots, sprite.gui_icon_stone);
            mLootStone.signal_click += new AControlButton.eventClick(slot_activeProductB);
            mLoots.addWidget(mLootStone);
            mLootSeeds = new AWidgetLoot(mLoots, sprite.gui_icon_seeds);
            mLootSeeds.signal_click += new AControlButton.eventClick(slot_activeProductB);
            mLoots.addWidget(mLootSeeds);

            // Starts hidden so the ads button stays fully off screen until it reports itself
            // active.
            mAdsAnimation.setHide();
        }

        /// <summary>
        /// Creates the ads button only once; later calls are ignored even if they pass different
        /// arguments.
        /// </summary>
        public void createAdsFreeCoins(Obbelia.SystemProgram.Devices.IADS ads, ADataState dataState)
        {
            if (mButAds == null)
            {
                mButAds = new AAdsFreeCoins(mGUI, ads, dataState);
                mGUI.addWidget(mButAds);
            }
        }
        
        /// <summary>
        /// Lays out for the current viewport. The panel is centred and lifted 25 px. The strip's
        /// top subtracts the panel's own offset so its bottom lands 5 px above the screen bottom.
        /// For example, with height 800, strip 100, panel top 200 and content top 30, the top is
        /// 800 - 100 - 230 - 5 = 465.
        /// </summary>
        public void resize()
        {
            int iWidth = Obbelia.SystemProgram.ASpriteBatch.viewPort.X;
            int iHeight = Obbelia.SystemProgram.ASpriteBatch.viewPort.Y;

            mGUI.setPosition(0, 0, iWidth, iHeight);
            mPanel.left = (mGUI.contentWidth - mPanel.width) / 2;//центрируем по горизонтали
            mPanel.top = (mGUI.contentHeight - mPanel.height) / 2 - 25;//центрируем по вертикали
            mLoots.setPosition((mPanel.contentWidth - mLoots.width) / 2, iHeight - mLoots.height - (mPanel.contentTop + mPanel.top) - 5);
            // The coins widget is centred horizontally in the strip and raised 5 px above the
            // strip's content top.
            mCoins.setPosition((mLoots.contentWidth - mCoins.width) / 2, -5);

            resizeAds();
        }

        private void resizeAds()
        {
            if (mButAds != null)
            {
                // Example: with a width of 200 and an animation value of 0.5, w is 100, so half
                // the button shows at the right edge; at 0 it sits just past the edge. Its bottom
                // hangs 40 px below the content area.
                float fTransAds = mAdsAnimation;
                int w = (int)(mButAds.width * fTransAds);
                mButAds.setPosition(mGUI.contentWidth - w, mGUI.contentHeight - mButAds.height + 40);
            }
        }

        public override void onResetGraphics()
        {
            resize();
        }

        public void show(AScreenManager parent, ABuyer buyer)
        {
            mBuyer = buyer;

            // Clearing the frames first keeps repeated show calls from stacking duplicate purchase
            // widgets.
            mFrameLootA.removeWidget();
            mFrameLootB.removeWidget();
            mFrameCoins.removeWidget();

            appendLoot(mStore.productCoins(), mFrameCoins);
            List<AProduct> products = mStore.products();
            // The first two products go to loot tab A and the rest to tab B. AStore.init must have
            // run, because GetRange throws when the list has fewer than two entries.
            appendLoot(products.GetRange(0, 2), mFrameLootA);
            appendLoot(products.GetRange(2, products.Count - 2), mFrameLootB);

            // The tab selected last time is kept unless the buyer's type maps to a specific tab.
            int id = mPanel.indexTab;
            if (buyer is ABuyer_stepUndo) id = 0;
            if (buyer is ABuyer_findMove) id = 0;
            if (buyer is ABuyer_stone) id = 1;
            if (buyer is ABuyer_seeds) id = 1;
            if (buyer is ABuyer_coins) id = 2;
            mPanel.setIndexTab(id);

            // The counters are refreshed before the screen is added, so the first frame already
            // shows current values.
            updateLoots();
            
            //сделать активным
            parent.addScreen(this);

            gSound.play("triple_vibe");
        }

        /// <summary>
        /// Adds one purchase widget per product, wires each to slot_buy, then vertically centres
        /// the frame's contents.
        /// </summary>
        protected void appendLoot(List<AProduct> loots, AFrame frame)
        {
            foreach (AProduct loot in loots)
            {
                AWidgetPurchase purchase = new AWidgetPurchase(frame, loot);
                purchase.signal_buy += new AWidgetPurchase.eventBuy(slot_buy);
                frame.addWidget(purchase);
            }
            AAlignVerticalCenter align = new AAlignVerticalCenter(frame, false);
            align.resize();
        }

        /// <summary>
        /// For coin packs the purchase is still pending when buyProduct returns; its result arrives
        /// later through the store signals, even if the buyer's onIsClose has already closed the
        /// screen.
        /// </summary>
        private void slot_buy(AProduct product)
        {
            mStore.buyProduct(product, mBuyer);

            if (mBuyer != null && mBuyer.onIsClose(product))
            {
                slot_buttonClose();
            }
        }

        private void slot_buttonClose()
        {
            exitScreen();
        }

        private void slot_activeCoins()
        {
            mPanel.setIndexTab(2);
        }

        private void slot_activeProductA()
        {
            mPanel.setIndexTab(0);
        }

        private void slot_activeProductB()
        {
            mPanel.setIndexTab(1);
        }

        public override void onHandleInput(AInputDevice input)
        {
            base.onHandleInput(input);

            // Cancel closes the screen only when no GUI widget consumed the input first.
            if (!mGUI.onHandleInput(input))
            {
                if (input.isMenuCancel())
                {
                    slot_buttonClose();
                }
            }
        }

        protected override void onUpdate(TimeSpan gameTime)
        {
            // Store products get their slow updates, including marketplace polling, through this
            // call.
            if (mStore != null) mStore.update(gameTime);

            mGUI.onUpdate(gameTime);

            // The counters refresh only while the screen is active.
            if (isActive())
            {
                updateLoots();
            }

            if (mButAds != null)
            {
                // The ads animation pauses during screen transitions, because onDraw fades the
                // button with the transition value then.
                if (!isTransition())
                {
                    mAdsAnimation.update(gameTime);
                    resizeAds();
                    if (mButAds.isActive())
                    {
                        if (!mAdsAnimation.isShow())
                        {
                            mAdsAnimation.show();
                        }
                    }
                    else
                    {
                        if (!mAdsAnimation.isHide())
                        {
                            mAdsAnimation.hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows only the counters with a nonzero value, laid out left to right from x = 10 in 105
        /// px steps. For example, step-undo 0, find-move 3, stone 1 and seeds 0 put find-move at 10
        /// and stone at 115 and hide the other two.
        /// </summary>
        private void updateLoots()
        {
            mCoins.updateData(mStore.dataState);
            mLootStepUndo.value = mStore.dataState.totalStepUndo;
            mLootFindMove.value = mStore.dataState.totalFindMove;
            mLootStone.value = mStore.dataState.totalStone;
            mLootSeeds.value = mStore.dataState.totalSeeds;

            int iLeft = 10;
            iLeft = nextLoot(iLeft, mLootStepUndo);
            iLeft = nextLoot(iLeft, mLootFindMove);
            iLeft = nextLoot(iLeft, mLootStone);
            iLeft = nextLoot(iLeft, mLootSeeds);
        }

        private int nextLoot(int iLeft, AWidgetLoot loot)
        {
            if (loot.value != 0)
            {
                loot.visible = true;
                loot.setPosition(iLeft, 80);
                iLeft += 105;//100 + 5
            }
            else
            {
                loot.visible = false;
            }
            return iLeft;
        }

        protected override void onTransitionShow()
        {
            resize();

            // The panel starts one width off the left edge; onDraw slides it back to the centre.
            mPanel.left = -mPanel.width;
        }

        protected override void onShow()
        {
            resize();
        }

        public override void onDraw(ASpriteBatch spriteBatch)
        {
            float fTrans = transition;

            if (isTransition())
            {
                // An eased reverse of the transition moves the panel from -width at transition 0
                // to the centred x at 1. For example, a viewport of 1000 and a width of 600 give
                // left = 200, so the panel goes from -600 to 200.
                float reversed = 1 - fTrans;
                reversed = tweener.quartic.easeIn(reversed, 0, 1, 1);

                float left = (ASpriteBatch.viewPort.X - mPanel.width) / 2;
                mPanel.left = -(int)(reversed * (left + mPanel.width)) + (int)left;
                
                if (mButAds != null) mButAds.alpha = fTrans;
            }
            
            mBackground.color = Color.White * fTrans;

            //
            // Draw Background
            //
            spriteBatch.begin();
            mBackground.render(spriteBatch, 0.0f);
            spriteBatch.end();

            mGUI.draw(spriteBatch);
        }

        private void slot_buyCompleted(ABuyer buyer)
        {
            if (buyer != null)
            {
                if (buyer.isMessage())
                {
                    // A message box appears only when the buyer carries a message; a null buyer is
                    // ignored.
                    AMessageBox msg = new AMessageBox(buyer.message, AMessageBox.EType.YES);
                    msg.show(screenManager);
                }
            }
        }

        private void slot_buyCanceled(ABuyer buyer)
        {
            if (buyer != null)
            {
                if (buyer.isError())
                {
                    // A message box appears only when the buyer carries error text, so cancels
                    // without an error (such as a short coin balance) stay silent.
                    AMessageBox msg = new AMessageBox(buyer.error, AMessageBox.EType.YES);
                    msg.show(screenManager);
                }
            }
        }
    }
}
