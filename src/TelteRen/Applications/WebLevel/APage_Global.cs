/*
 * Tab page that lists every level in a container as a vertical, scrollable stack of views and
 * relays a selected level through signal_playLevel. reload() rebuilds the list from the
 * container's current contents, then asks the container to reload; the completion callback
 * rebuilds the list again. While a reload is pending the reload button is disabled, and onUpdate
 * spins its icon until the callback re-enables it.
 */
using System;
using Microsoft.Xna.Framework;

using Obbelia;
using Obbelia.GUI;

using TelteRen.UI;
using TelteRen.Level;

namespace TelteRen.Applications.WebLevel
{
    public class APage_global : APageTab
    {
        private readonly IContainerLevels mLevels;

        private readonly AScrollArea mScroll;
        private readonly AFrame mItems;
        
        private readonly AButtonIcon mButReload;

        public delegate void eventLevel(ILevel level);
        public event eventLevel signal_playLevel;

        public APage_global(IContainerLevels levels)
        {
            mLevels = levels;

            mScroll = new AScrollArea(this);
            mScroll.scrollBar = new AScrollBarVertical(EScrollAlign.center);
            
            mItems = new AFrame();
            // Starts empty; refeshLevel() resizes it to its children's bounding box.
            mItems.size = Point.Zero;
            mItems.clippedInvisible = true;
            
            mScroll.contentWidget = mItems;
            
            addWidget(mScroll);
            
            mButReload = new AButtonIcon(this, sprite.gui_icon_reload);
            mButReload.scale = 0.5f;
            mButReload.signal_click += slot_reload;
            addWidget(mButReload);
        }
        
        public override string onCaption()
        {
            return Resources.strings.GUI_webLevel_pageGlobal;
        }

        public override void onActive()
        {
            
        }

        protected override void onResize(bool changeLeft, bool changeTop, bool changeWidth, bool changeHeight)
        {
            mScroll.setPosition(0, 0, contentWidth, contentHeight);
            // The reload button is placed at contentHeight, just below the scroll area.
            mButReload.setPosition(contentWidth - 40, contentHeight);
            mScroll.updateViewPort();
        }
        
        /// <summary>
        /// Replaces every view with a new one per level, stacked 4 px apart; for example, 60-tall
        /// views get tops 0, 64 and 128. The frame is then sized to its bounding box so the scroll
        /// area knows the content extent before its viewport is updated.
        /// </summary>
        private void refeshLevel()
        {
            mItems.removeWidget();
            
            int count = mLevels.count();
            int y = 0;
            for (int i = 0; i < count; i++)
            {
                ILevel level = mLevels.level(i);
                
                AView_global view = new AView_global(mItems, level);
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
        
        public void reload()
        {
            // Shows what the container holds right now before the reload finishes.
            refeshLevel();
            
            slot_reload();
        }

        public override void onUpdate(TimeSpan gameTime)
        {
            base.onUpdate(gameTime);
            
            if (!mButReload.enabled)
            {
                // While disabled the icon turns by π/1000 per elapsed millisecond, so 1000 ms adds
                // π.
                mButReload.rotationIcon += 0.31415926535897933f/100f*(float)gameTime.TotalMilliseconds;
            }
        }

        private void slot_reload()
        {
            mButReload.enabled = false;
            // No query parameters; the button stays disabled until slot_reloadCompleted runs.
            mLevels.reload(null, slot_reloadCompleted);
        }

        private void slot_reloadCompleted()
        {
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
