/*
 * Modal screen that may grant a random bonus after a level. show decides the outcome before
 * anything is seen: it sets the no-bonus entry's chance from the level and a counter in the data
 * state, rolls the roulette, and adds the screen only for a real bonus. The Start button then runs
 * the widget's visual spin. Its completion grants the preset bonus and enables Close, which exits
 * the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

using tweener;
using Obbelia;
using Obbelia.Helper;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.Level;
using TelteRen.UI;
using TelteRen.Applications.Store;
using TelteRen.Resources;

namespace TelteRen.Applications.RouletteBonus
{
    public class AScreenRouletteBonus : AScreen
    {
        private readonly ADockwidget mGUI;
        private readonly AWidgetBonus mPanelBonus;
        private readonly AControlButton mButtonStart;
        private readonly AControlButton mButtonClose;
        private readonly ARoulette mRoulette;
        
        /// <summary>
        /// Sprite-less entry that stands for no bonus; when it wins, the screen is never shown.
        /// </summary>
        private readonly ABonus mBonusPass;

        private readonly ABackgroundSprite mBackground = new ABackgroundSprite(sprite.background_blue, 100, Color.White);

        private readonly ADataState mDataState;
        #region public
        public AScreenRouletteBonus(ADataState dataState)
        {
            mDataState = dataState;

            timeShowing = TimeSpan.FromMilliseconds(1000);
            timeHiding = TimeSpan.FromMilliseconds(500);

            mRoulette = new ARoulette();
            
            mGUI = new ADockwidget(
                APanel.EStylePanel.panel_A, strings.GUI_rouletteBonus_title,
                ATitle.EStyleTytle.tytle_A);

            mPanelBonus = new AWidgetBonus(mGUI, mRoulette);
            // Centers the bonus panel horizontally, 50 pixels below the content top.
            mPanelBonus.setPosition( (mGUI.contentWidth - mPanelBonus.width) / 2, 50 );
            mPanelBonus.signal_completed += slot_winningCompleted;
            mGUI.addWidget(mPanelBonus);
            
            int top = mGUI.contentHeight - 180;
            int offset2 = 32;
            mButtonStart = new AButtonIcon(mGUI, sprite.gui_icon_go);
            // Start and Close sit 32 pixels on either side of the content center: with
            // contentWidth 600 and buttons 100 wide they land at x 168 and 332.
            mButtonStart.setPosition(mGUI.contentWidth/2 - offset2 - mButtonStart.width, top);
            mButtonStart.signal_click += slot_buttonStart;
            mGUI.addWidget(mButtonStart);
            
            mButtonClose = new AButtonIcon(mGUI, sprite.gui_icon_cancel);
            mButtonClose.setPosition(mGUI.contentWidth/2 + offset2, top);
            mButtonClose.signal_click += slot_buttonClose;
            mGUI.addWidget(mButtonClose);


            // Each callback adds to the matching item in the data state when the widget completes
            // and calls use.
            mRoulette.append(new ABonus(sprite.gui_icon_stone, ABalanceALL.roulette_stone, dataState.appendStone));
            mRoulette.append(new ABonus(sprite.gui_icon_seeds, ABalanceALL.roulette_seeds, dataState.appendSeeds));
            mRoulette.append(new ABonus(sprite.gui_icon_findmove, ABalanceALL.roulette_findMove, dataState.appendFindMove));

            mBonusPass = new ABonus();
            mRoulette.append(mBonusPass);

            setCentralWidget(mGUI);
        }
        public void resize()
        {
            int xScreen = ASpriteBatch.viewPort.X;
            int yScreen = ASpriteBatch.viewPort.Y;
            mGUI.left = (xScreen - mGUI.width) / 2;
            mGUI.top = (yScreen - mGUI.height) / 2;
        }
        public override void onResetGraphics()
        {
            resize();
        }
        public void show(AScreenManager parent, ILevel level)
        {
            mButtonStart.enabled = true;
            // Close stays off until the spin ends, so the screen cannot be left before the bonus
            // is granted.
            mButtonClose.enabled = false;
            
            float percentPassLevel = level.chanceBonusPass();
            int countActiveDay = mDataState.totalBonusDay;
            if(countActiveDay > 0)
            {
                // The counter grows by one on every show call, raising the no-bonus chance each
                // time: a level chance of 50 with a count of 2 and roulette_passDay 10 gives 70.
                percentPassLevel += countActiveDay*ABalanceALL.roulette_passDay;
            }

            mBonusPass.chance = percentPassLevel;

            ABonus result = mRoulette.chanceCalc();
            // Counted on every call, including those that end without showing the screen.
            mDataState.totalBonusDay += 1;

            if(result == null || result == mBonusPass)
            {
                return;
            }

            // Setting the winner resets the widget to its waiting state before the screen is
            // added.
            mPanelBonus.winningBonus = result;
            parent.addScreen(this);
        }

        private void slot_buttonStart()
        {
            mButtonStart.enabled = false;
            mButtonClose.enabled = false;

            mPanelBonus.start();
        }
        private void slot_buttonClose()
        {
            exitScreen();
        }
        private void slot_winningCompleted()
        {
            if(mPanelBonus.winningBonus != null) mPanelBonus.winningBonus.use();

            mButtonStart.enabled = false;
            mButtonClose.enabled = true;
        }
        #endregion
        #region api
        public override void onHandleInput(AInputDevice input)
        {
            base.onHandleInput(input);
            if(mGUI.onHandleInput(input)) return;
            
            // Back closes only as the Close button does, once the spin has given its bonus.
            if(input.isMenuCancel() && mButtonClose.enabled)
            {
                slot_buttonClose();
            }
        }
        protected override void onUpdate(TimeSpan gameTime)
        {
            mGUI.onUpdate(gameTime);
        }

        protected override void onTransitionShow()
        {
            resize();
            mGUI.left = -mGUI.width;
        }
        protected override void onShow()
        {
            resize();
        }

        public override void onDraw(ASpriteBatch spriteBatch)
        {
            float i_transition = transition;
            
            if(isTransition())
            {
                float i_tranisition = 1 - transition;
                i_tranisition = quartic.easeIn(i_tranisition, 0, 1f, 1f);
                float offsetX = (ASpriteBatch.viewPort.X - mGUI.width)/2;
                // Slides the dialog in from the left: at transition 0 it sits fully off screen at
                // -width, at 1 it is centered at offsetX, eased by a quartic curve.
                mGUI.left = -(int)(i_tranisition * (offsetX + mGUI.width)) + (int)offsetX;
            }
            // The background fades in with the transition.
            mBackground.color = Color.White * i_transition;
            spriteBatch.begin();
            mBackground.render(spriteBatch, 0f);
            spriteBatch.end();
            
            mGUI.draw(spriteBatch);
        }
        #endregion
    }
}
