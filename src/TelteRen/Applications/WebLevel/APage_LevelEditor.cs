/*
 * Tab page for the user's own editor levels: a scrollable list where each level view has a delete
 * button beside it, plus reload and append buttons. Selecting or appending a level raises
 * signal_playLevel, and for ALevel_editor instances the page subscribes to signal_completed so the
 * finished level is saved through the container's edit() or append(), which then trigger a reload.
 * Reloads disable both buttons until the container calls back, after which the list is rebuilt and
 * append is re-enabled only while fewer than cMaxAppendLevel levels exist. Deletion asks for
 * confirmation and then removes the level through the container, also followed by a reload.
 */
using System;
using Microsoft.Xna.Framework;

using Obbelia;
using Obbelia.GUI;

using TelteRen.UI;
using TelteRen.Level;
using TelteRen.Level.WebLevels;

namespace TelteRen.Applications.WebLevel
{
    public class APage_levelEditor : APageTab
    {
        public delegate void eventLevel(ILevel level);
        public event eventLevel signal_playLevel;

        /// <summary>
        /// Append is disabled once the list holds this many levels or more.
        /// </summary>
        private const int cMaxAppendLevel = 10;
        private readonly IContainerLevels mLevels;

        private readonly AScrollArea mScroll;
        private readonly AFrame mItems;
        
        private readonly AButtonIcon mButReload;
        private readonly AButtonIcon mButAppend;
        /// <summary>
        /// Remembers whether append should be allowed, so the reload completion can restore the
        /// button to the right state.
        /// </summary>
        private bool mAppendEnabled = true;
        
        public APage_levelEditor(IContainerLevels levels)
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
            
            mButAppend = new AButtonIcon(this, sprite.gui_icon_plus);
            mButAppend.scale = 0.5f;
            mButAppend.signal_click += slot_append;
            addWidget(mButAppend);
        }

        public override string onCaption()
        {
            return Resources.strings.GUI_webLevel_pageLevelEditor;
        }
        
        public override void onActive()
        {
            
        }
        
        protected override void onResize(bool changeLeft, bool changeTop, bool changeWidth, bool changeHeight)
        {
            mScroll.setPosition(0, 0, contentWidth, contentHeight);
            mScroll.updateViewPort();
            
            int y = contentHeight;
            int x = contentWidth - 40;
            
            mButReload.setPosition(x, y);
            
            // The append button sits one reload-button width to the left of reload, both at the
            // bottom edge.
            x = x - mButReload.width;
            mButAppend.setPosition(x, y);
        }

        private void refeshLevel()
        {
            int countEditor = 0;
            
            mItems.removeWidget();
            
            int count = mLevels.count();
            int y = 0;
            for (int i = 0; i < count; i++)
            {
                ILevel level = mLevels.level(i);
                
                AView_levelEditor view = new AView_levelEditor(mItems, level);
                view.top = y;
                view.signal_selected += slot_selected;
                mItems.addWidget(view);
                
                // Delete button sits 15 px right of its view at the same top, scaled to match the
                // view's height; for example, a 60-tall view and a 120-tall icon give scale 0.5.
                AButtonIcon deleteLevelEditor = new AButtonIcon(mItems, sprite.gui_icon_cancel, 0, 0, view.right + 15, y);
                deleteLevelEditor.scale = (float) view.height / deleteLevelEditor.height;
                deleteLevelEditor.scaleIcon = 1.3f;
                deleteLevelEditor.userData = level;
                deleteLevelEditor.signal_click_button += slot_buttonDelete;
                mItems.addWidget(deleteLevelEditor);
                
                y += view.height + 4;

                // Counts every listed level, so it ends equal to count.
                countEditor++;
            }
            
            mAppendEnabled = countEditor < cMaxAppendLevel;
            mButAppend.enabled = mAppendEnabled;
            
            Rectangle boundBox = mItems.boundBox();
            mItems.setPosition(0, 0, boundBox.Width, boundBox.Height);
            
            mScroll.setPosition(0, 0, contentWidth, contentHeight);
            mScroll.updateViewPort();
        }
        
        /// <summary>
        /// Unlike the global page, no rebuild happens before the reload, so the list updates only
        /// after the callback.
        /// </summary>
        public void reload()
        {
            slot_reload();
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
            // Append stays disabled during the reload, so a level cannot be added while the list
            // is being refetched.
            mButAppend.enabled = false;
            mLevels.reload(null, slot_reloadCompleted);
        }

        private void slot_reloadCompleted()
        {
            mButReload.enabled = true;
            mButAppend.enabled = mAppendEnabled;
            refeshLevel();
        }

        private void slot_selected(ILevel level)
        {
            // Only editor levels are tracked for saving; other levels are just relayed.
            ALevel_editor levelEditor = level as ALevel_editor;
            if (levelEditor != null)
            {
                levelEditor.signal_completed += slot_editCompleted;
            }
            
            if (signal_playLevel != null)
                signal_playLevel(level);
        }
        
        /// <summary>
        /// Creates an empty editor level and hands it to the player only when someone listens;
        /// without a listener nothing is created.
        /// </summary>
        private void slot_append()
        {
            if (signal_playLevel != null)
            {
                ALevel_editor level = new ALevel_editor();
                level.signal_completed += slot_appendCompleted;
                signal_playLevel(level);
            }
        }
        
        private void slot_appendCompleted(ALevel_editor level)
        {
            // Unsubscribes before saving, so one completion saves the new level once; the reload
            // then refreshes the list and the append limit.
            level.signal_completed -= slot_appendCompleted;
            mLevels.append(level, slot_reload);
        }

        private void slot_editCompleted(ALevel_editor level)
        {
            level.signal_completed -= slot_editCompleted;
            mLevels.edit(level, slot_reload);
        }
        
        private void slot_buttonDelete(AControlButton button)
        {
            // Levels that are not ALevel_editor have no delete action.
            ALevel_editor level = button.userData as ALevel_editor;
            if (level != null)
            {
                AMessageBox mb = new AMessageBox(String.Format(Resources.strings.GUI_webLevel_queryDelete, level.nameLevel()), AMessageBox.EType.YES|AMessageBox.EType.NO);
                // The lambda captures this level, so confirming deletes exactly the level whose
                // button was clicked.
                mb.signal_yes += () => mLevels.delete(level, slot_reload);
                mb.show();
            }
        }
    }
}
