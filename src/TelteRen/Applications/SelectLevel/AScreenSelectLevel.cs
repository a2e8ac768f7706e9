/*
 * Level selection screen that pages levels in a 3x3 grid. show sets the page count and opens on
 * the page of the last open, unfinished level. Every page change from the paginator rebuilds the
 * grid in slot_changePaginator, sliding the old views out through one animator and the new ones in
 * through another. Clicking a view passes an open level out through signal_levelSelection, and the
 * cancel button or cancel input raises signal_menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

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

namespace TelteRen.Applications.SelectLevel
{
    public class AScreenSelectLevel : AScreen
    {
		public delegate void eventLevelSelection(ILevel level);
        #region private var
		private const int rowCount = 3;
        private const int colCount = 3;

        private readonly ADockwidget mGUI;
        private readonly APaginator mListLevel;
        private readonly AButtonIcon mBtnNext;
        private readonly AButtonIcon mBtnPrev;
        private readonly IContainerLevels mLevels;
        private readonly AFrameMoveAnimator mAnimatorHide;
        private readonly AFrameMoveAnimator mAnimatorShow;
        private readonly ABackgroundSprite mBackground = new ABackgroundSprite(sprite.background_blue, 30, Color.White);
        private readonly ABorder mBorder = new ABorder(true, true);
        
        /// <summary>
        /// Page currently built, -1 before any; comparing it with the new page picks the slide
        /// direction.
        /// </summary>
        private int mCurrentIndexPage = -1;
        #endregion
        #region public
        public AScreenSelectLevel(IContainerLevels levels)
        {
            timeShowing = TimeSpan.FromMilliseconds(600);
            timeHiding = TimeSpan.FromMilliseconds(500);

            mLevels = levels;

            mGUI = new ADockwidget(APanel.EStylePanel.panel_A, 
                                    strings.GUI_select_level_title);
            mListLevel = new APaginator(mGUI);
            mListLevel.signal_change += slot_changePaginator;
            mGUI.addWidget(mListLevel);
            
            mBtnPrev = new AButtonIcon(mGUI, sprite.gui_icon_prev);
            mBtnPrev.signal_click += mListLevel.prev;
            mBtnPrev.scale = 0.8f;
            mGUI.addWidget(mBtnPrev);
            
            mBtnNext = new AButtonIcon(mGUI, sprite.gui_icon_next);
            mBtnNext.signal_click += mListLevel.next;
            mBtnNext.scale = 0.8f;
            mGUI.addWidget(mBtnNext);

            mGUI.addSysButtonCancel().signal_click += slot_buttonBack;
            
            // The tweens run from 1 to 0 over 400 ms for hiding and from 0 to 1 over 1000 ms for
            // showing.
            mAnimatorHide = new AFrameMoveAnimator(new ATweener(1f, 0, 400, exponential.easeOut));
            // The hide animator hands its widgets to slot_listLevelHide, which removes them from
            // the paginator.
            mAnimatorHide.signal_transition += slot_listLevelHide;
            
            mAnimatorShow = new AFrameMoveAnimator(new ATweener(0, 1f, 1000, exponential.easeOut));
        }
        public void resize()
        {
            int xScreen = ASpriteBatch.viewPort.X;
            int yScreen = ASpriteBatch.viewPort.Y;
            mGUI.left = (xScreen - mGUI.width) / 2;
            mGUI.top = (yScreen - mGUI.height) / 2;

            // Page buttons are placed so only the top fifth of their height lies inside the
            // content area, with prev at the left edge and next flush with the right.
            int top = mGUI.contentHeight - (int)(mBtnNext.height * 0.2f);
            mBtnPrev.setPosition(0, top);
            mBtnNext.setPosition(mGUI.contentWidth - mBtnNext.width, top);
            
            mBorder.resize();
        }
        #endregion
        #region slot
        private void slot_listLevelHide(List<AWidget> widgets)
        {
            foreach(AWidget w in widgets)
                mListLevel.removeWidget(w);
        }
        private void slot_changePaginator(int indexPage)
        {
            // The button states follow the paginator, so they are refreshed on every page change.
            mBtnPrev.enabled = mListLevel.isPrev();
            mBtnNext.enabled = mListLevel.isNext();
            
            bool animateTrasition = true;
            float xOffset = 50;
            float dx = 0;
            // Going to an earlier page slides by +50 px and a later page by -50. The same page
            // removes the old views at once and adds the new ones at full alpha.
            if(mCurrentIndexPage > indexPage) dx = xOffset;			//< 
            else if(mCurrentIndexPage < indexPage) dx = -xOffset;	// >
            else
            {
                animateTrasition = false;
            }

            if(animateTrasition)
                mAnimatorHide.transition(mListLevel.childs, new Vector2(dx, 0) );
            else
                mListLevel.removeWidget();

            mCurrentIndexPage = indexPage;

            // A negative page leaves the grid empty.
            if(indexPage < 0)
            {
                return;
            }

            // Nine levels per page: page 1 of 13 levels covers indices 9 to 12.
            int offsetLevel = indexPage * rowCount * colCount;
            int maxLevel = Math.Min(mLevels.count(), offsetLevel + rowCount*colCount );

            //Central
            int offsetX = (mListLevel.contentWidth - colCount * 120) / 2;
            // Adds half a cell so offsetX is the first cell's center: with contentWidth 400 the
            // grid is 360 wide, offsetX becomes 20 + 60 = 80, and the columns center at 80, 200
            // and 320.
            offsetX += 120/2;

            int offsetY = (mListLevel.contentHeight - rowCount * 120) / 2;
            offsetY += 120/2;

            int x = 0;
            int y = 0;

            List<AWidget> widgets = new List<AWidget>();
            for(int index_level = offsetLevel; index_level < maxLevel; ++index_level)
            {
                ILevel levelActual = mLevels.level( index_level );
                AViewLevel viewLevel = new AViewLevel(mListLevel, levelActual);
                viewLevel.setSpriteIconID(sprite.gui_icon_lock);
                // Views start locked and disabled; AViewLevel.onUpdate unlocks those whose level
                // is open.
                viewLevel.enabled = false;
                viewLevel.scale = 0.8f;
                // Each view's center lands on its cell center, with cells 120 px apart.
                viewLevel.setPosition(offsetX + x * 120 - viewLevel.width / 2, offsetY + y * 120 - viewLevel.height / 2);
                // Animated views start at alpha 0 and are left to the show animator; the others
                // appear at once.
                viewLevel.alpha = animateTrasition ? 0 : 1;
                viewLevel.signal_selected += slot_selected;
                mListLevel.addWidget(viewLevel);
                widgets.Add(viewLevel);

                ++x;
                if(x >= colCount){ x = 0; ++y; }
            }

            // The new views get the opposite offset of the outgoing ones.
            if(animateTrasition)
                mAnimatorShow.transition(widgets, new Vector2(-dx, 0) );
        }
        #endregion
		#region work
        public void show(AScreenManager parent)
        {
            // Rounds the page count up: 10 levels give floor(1.11 + 0.9) = 2 pages, 9 levels give
            // floor(1.9) = 1, and zero levels give 0.
            int countPage = (int)Math.Floor(mLevels.count() / (float)(rowCount * colCount) + 0.9f);
            mListLevel.setPageCount(countPage);
            mCurrentIndexPage = getActualPage();
            mListLevel.current = mCurrentIndexPage;

            parent.addScreen(this);
            parent.devices.music.playRepeat("olga_scotland_japanese");
        }
        protected int getActualPage()
        {
            // Scans from the last level down, so the highest open, uncompleted level wins: index
            // 13 lies on page 13 / 9 = 1. If no level qualifies, the first page is used.
            for(int index_level = mLevels.count()-1; index_level >= 0; --index_level)
            {
                ILevel levelActual = mLevels.level( index_level );
                if(levelActual != null && levelActual.isOpenLevel() && !levelActual.isCompleted())
                {
                    return index_level / (rowCount * colCount);
                }
            }

            return 0;
        }
        #region event
        protected override void onTransitionShow()
        {
            resize();
            mGUI.left = -mGUI.width;
        }
        protected override void onShow()
        {
            screenManager.oneScreen(this);
            resize();
        }
        protected override void onRemove()
        {
        }
        #endregion
        #endregion
        #region signal_menu
        public event eventVoid signal_menu;
        public void slot_buttonBack()
        {
            if(signal_menu != null) signal_menu();
        }
        #endregion
        #region signal_levelSelection
        public event eventLevelSelection signal_levelSelection;
        public void slot_selected(AViewLevel viewScenario)
        {
            // Ignores clicks on locked levels and on views without a level.
            if(viewScenario == null ||
                viewScenario.level == null ||
                 (!viewScenario.level.isOpenLevel()) ) return;
            
            if(signal_levelSelection != null) signal_levelSelection(viewScenario.level);
        }
        #endregion
        #region api
		public override void onResetGraphics()
        {
            resize();
        }
        public override void onHandleInput(AInputDevice input)
        {
            base.onHandleInput(input);
            // Widgets handle input first; cancel goes back only when none of them used it.
            if(mGUI.onHandleInput(input)) return;
            
            if(input.isMenuCancel())
            {
                slot_buttonBack();
            }
        }
        protected override void onUpdate(TimeSpan gameTime)
        {
            mGUI.onUpdate(gameTime);
            mAnimatorHide.update(gameTime);
            mAnimatorShow.update(gameTime);
        }
        public override void onDraw(ASpriteBatch spriteBatch)
        {
            float iTransition = transition;

            if(isTransition())
            {
                // Slide offset: at transition 0 the panel sits just off the left edge, at 1
                // it is centered.
                float oTransition = 1 - iTransition;
				oTransition = quartic.easeIn(oTransition, 0, 1f, 1f);
                float offsetX = (ASpriteBatch.viewPort.X - mGUI.width)/2;
                mGUI.left = -(int)(oTransition * (offsetX + mGUI.width)) + (int)offsetX;
            }
            
            // The background and border fade with the screen transition.
            mBackground.color = Color.White * iTransition;
            mBorder.color = Color.White * iTransition;
            
            spriteBatch.begin();
            mBackground.render(spriteBatch, 0.5f);
            mBorder.render(spriteBatch, 0f);
            spriteBatch.end();
            
            mGUI.draw(spriteBatch);
        }
        #endregion
    }
}
