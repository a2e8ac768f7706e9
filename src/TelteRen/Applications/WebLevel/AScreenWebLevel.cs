/*
 * Level-selection screen holding a dock widget with three tabbed pages of levels from the level
 * manager. Each page forwards a chosen level through slot_playLevel to signal_playLevel, while the
 * cancel button or an unhandled menu-cancel input raises signal_menu. show loads every page on the
 * first call and afterwards refreshes only the sandbox page, then adds the screen to its manager.
 * The transition hooks and onDraw slide the dock in from the left edge and fade the background and
 * border by the transition value.
 */
using System;
using Microsoft.Xna.Framework;
using TelteRen.Level;
using TelteRen.UI;
using Obbelia;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Applications.WebLevel
{
    public class AScreenWebLevel:AScreen
    {
        private const int rowCount = 3;
        private const int colCount = 3;

        public delegate void eventLevel(ILevel level);
        public event eventLevel signal_playLevel;
        public event eventVoid signal_menu;

        private readonly ADockwidget mGUI;

        private readonly APage_global mPage_global;
        private readonly APage_sandbox mPage_sandbox;
        private readonly APage_levelEditor mPage_levelEditor;

        readonly ABackgroundSprite mBackground = new ABackgroundSprite(sprite.background_blue, 30, Color.White);
        readonly ABorder mBorder = new ABorder(true, true);

        private bool mLoadContent;

        public AScreenWebLevel(AManagerLevels levels)
        {
            timeShowing = TimeSpan.FromMilliseconds(600);
            timeHiding = TimeSpan.FromMilliseconds(500);

            mGUI = new ADockwidget(APanel.EStylePanel.panel_C, Resources.strings.GUI_select_level_title);
            mGUI.signal_tabChange += slot_tabChange;

            mPage_global = new APage_global(levels.webGlobal);
            mPage_global.signal_playLevel += slot_playLevel;
            mGUI.addTab(sprite.gui_icon_global, mPage_global);

            mPage_sandbox = new APage_sandbox(levels.webSandbox);
            mPage_sandbox.signal_playLevel += slot_playLevel;
            mGUI.addTab(sprite.gui_icon_sandbox, mPage_sandbox);

            mPage_levelEditor = new APage_levelEditor(levels.webLevelEditor);
            mPage_levelEditor.signal_playLevel += slot_playLevel;
            mGUI.addTab(sprite.gui_icon_editor, mPage_levelEditor);

            // system control
            mGUI.addSysButtonCancel().signal_click += slot_buttonBack;
        }

        /// <summary>
        /// Runs on each tab switch; a tab that is not an APageTab leaves the dock with an empty
        /// title, otherwise that page is activated and supplies the title.
        /// </summary>
        void slot_tabChange(int index, int lastIndex)
        {
            var tab = mGUI.tab(index) as APageTab;
            if (tab == null)
            {
                mGUI.title = string.Empty;
                return;
            }

            tab.onActive();
            mGUI.title = tab.onCaption();
        }

        public void resize()
        {
            int viewWidth = ASpriteBatch.viewPort.X;
            int viewHeight = ASpriteBatch.viewPort.Y;

            // The dock is centred and then moved down by half the title widget's height; without a
            // title widget it is centred exactly.
            int titleHeight = 0;
            if (mGUI.titleWidget() != null)
            {
                titleHeight = mGUI.titleWidget().height / 2;
            }

            mGUI.left = (viewWidth - mGUI.width) / 2;
            mGUI.top = (viewHeight - mGUI.height) / 2 + titleHeight;

            mBorder.resize();
        }

        public void show(AScreenManager parent)
        {
            // The first show reloads all three pages; later shows refresh only the sandbox page
            // and leave the other two as they were loaded.
            if (!mLoadContent)
            {
                mLoadContent = true;

                mPage_global.reload();
                mPage_sandbox.reload();
                mPage_levelEditor.reload();
            }
            else
            {
                mPage_sandbox.refresh();
            }

            parent.addScreen(this);
        }

        protected override void onTransitionShow()
        {
            resize();
            // Placing the dock fully off the left edge after resize has set its top matches the
            // position onDraw computes at the start of the show transition.
            mGUI.left = -mGUI.width;
        }

        protected override void onShow()
        {
            // Once fully shown, oneScreen is called with this screen, and resize restores the
            // centred position the slide was heading for.
            screenManager.oneScreen(this);
            resize();
        }

        protected override void onRemove()
        {
        }

        public void slot_buttonBack()
        {
            if (signal_menu != null) signal_menu();
        }

        void slot_playLevel(ILevel level)
        {
            // Null levels from a page are dropped instead of being forwarded.
            if (level != null && signal_playLevel != null)
            {
                signal_playLevel(level);
            }
        }

        public override void onResetGraphics()
        {
            resize();
        }

        public override void onHandleInput(AInputDevice input)
        {
            base.onHandleInput(input);

            // The dock gets the input first; the cancel action returns to the menu only when the
            // dock did not handle it.
            if (!mGUI.onHandleInput(input) && input.isMenuCancel()) slot_buttonBack();
        }

        protected override void onUpdate(TimeSpan gameTime)
        {
            mGUI.onUpdate(gameTime);
        }

        public override void onDraw(ASpriteBatch spriteBatch)
        {
            // The transition value drives the fade of background and border, and while
            // transitioning it also drives the slide below.
            float alpha = transition;
            if (isTransition())
            {
                // The eased value is 1 when hidden and 0 when fully shown; view 800 and dock 400
                // put the dock at -400 when hidden and at the centred 200 when shown.
                float t = 1.0f - alpha;
                t = tweener.quartic.easeIn(t, 0.0f, 1.0f, 1.0f);

                var viewWidth = ASpriteBatch.viewPort.X;

                var guiX = (viewWidth - mGUI.width) / 2;

                mGUI.left = -(int)(t * (guiX + mGUI.width)) + (int)guiX;
            }

            mBackground.color = Color.White * alpha;
            mBorder.color = Color.White * alpha;

            spriteBatch.begin();
            mBackground.render(spriteBatch, 0.5f);
            mBorder.render(spriteBatch, 0f);
            spriteBatch.end();

            mGUI.draw(spriteBatch);
        }
    }
}
