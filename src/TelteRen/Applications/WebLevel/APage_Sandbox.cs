/*
 * Tab page that lists sandbox levels in a scrollable stack and relays a selected level through
 * signal_playLevel. A toggle button switches between the filtered and full lists: each toggle
 * flips its checkbox and label, then reloads. Every reload sends the container a show_all
 * parameter built from that checkbox, disables the reload button, which spins in onUpdate, and
 * rebuilds the list only when the container calls back.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

using Obbelia;
using Obbelia.GUI;

using TelteRen.UI;
using TelteRen.Level;

namespace TelteRen.Applications.WebLevel
{
    public class APage_sandbox : APageTab
    {
        private readonly IContainerLevels mLevels;

        private readonly AScrollArea mScroll;
        private readonly AFrame mItems;
        
        private readonly AButtonIcon mButReload;
        /// <summary>
        /// Its checkbox state is the page's only filter setting; checked means all levels are
        /// requested.
        /// </summary>
        private readonly AButtonIconText mButShowAll;

        public delegate void eventLevel(ILevel level);
        public event eventLevel signal_playLevel;

        public APage_sandbox(IContainerLevels levels)
        {
            mLevels = levels;

            mScroll = new AScrollArea(this);
            mScroll.scrollBar = new AScrollBarVertical(EScrollAlign.center);
            
            mItems = new AFrame();
            mItems.size = Point.Zero;
            mItems.clippedInvisible = true;
            
            mScroll.contentWidget = mItems;
            
            addWidget(mScroll);
            
            mButReload = new AButtonIcon(this, sprite.gui_icon_reload);
            mButReload.scale = 0.5f;
            mButReload.signal_click += slot_reload;
            addWidget(mButReload);

            mButShowAll = new AButtonIconText(this, sprite.gui_icon_show_filter);
            mButShowAll.setSpriteIconCheckID(sprite.gui_icon_show_all);
            mButShowAll.scale = 0.5f;
            mButShowAll.signal_click += slot_showChange;
            mButShowAll.textPosition = new Vector2(20, -20);
            mButShowAll.textColor = AGameColor.levelCountPlay;
            // The label follows the checkbox: the show-all text when checked, the filter text
            // otherwise.
            mButShowAll.text = mButShowAll.checkbox ? Resources.strings.GUI_show_all : Resources.strings.GUI_show_filter;
            addWidget(mButShowAll);
        }
        
        public override string onCaption()
        {
            return Resources.strings.GUI_webLevel_pageSandbox;
        }

        public override void onActive()
        {
            
        }

        protected override void onResize(bool changeLeft, bool changeTop, bool changeWidth, bool changeHeight)
        {
            mScroll.setPosition(0, 0, contentWidth, contentHeight);
            mButReload.setPosition(contentWidth - 40, contentHeight);
            // The toggle goes in the bottom-left corner and reload near the bottom-right, both at
            // contentHeight below the scroll area.
            mButShowAll.setPosition(0, contentHeight);
            mScroll.updateViewPort();
        }
        
        /// <summary>
        /// Rebuilds the views with 4 px gaps, then sizes the item frame to its bounding box so the
        /// scroll area can measure the content.
        /// </summary>
        private void refeshLevel()
        {
            mItems.removeWidget();
            
            int count = mLevels.count();
            int y = 0;
            for (int i = 0; i < count; i++)
            {
                ILevel level = mLevels.level(i);
                
                AView_sandbox view = new AView_sandbox(mItems, level);
                view.top = y;
                view.signal_selected += slot_selected;
                mItems.addWidget(view);
                
                y += view.height + 4;
            }

            Rectangle boundBox = mItems.boundBox();
            mItems.setPosition(0, 0, boundBox.Width, boundBox.Height);
            
            mScroll.setPosition(0, 0, contentWidth, contentHeight);
            mScroll.updateViewPort();
        }
        
        private void slot_showChange()
        {
            // Flips the filter, updates the label to match, then fetches the list again with the
            // new setting.
            mButShowAll.checkbox = !mButShowAll.checkbox;
            mButShowAll.text = mButShowAll.checkbox ? Resources.strings.GUI_show_all : Resources.strings.GUI_show_filter;
            reload();
        }
        
        public void reload()
        {
            slot_reload();
        }
        
        public void refresh()
        {
        }
        
        public override void onUpdate(TimeSpan gameTime)
        {
            base.onUpdate(gameTime);
            
            if (!mButReload.enabled)
            {
                mButReload.rotationIcon += 0.31415926535897933f/100f*(float)gameTime.TotalMilliseconds;
            }
        }

        private void slot_reload()
        {
            mButReload.enabled = false;
            
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Sent as "yes" or "no" according to the toggle, so the container can filter on the
            // server side or locally.
            param["show_all"] = (mButShowAll.checkbox ? "yes" : "no");
            
            mLevels.reload(param, slot_reloadCompleted);
        }

        private void slot_reloadCompleted()
        {
            // Re-enabling stops the icon spin in onUpdate.
            mButReload.enabled = true;
            refeshLevel();
        }

        private void slot_selected(ILevel level)
        {
            if (signal_playLevel != null)
                signal_playLevel(level);
        }
    }
}
