/*
 * Runs the options dialog: a panel with a language cycling button, sound, music and vibration
 * checkboxes, a reset button and Apply/Cancel. show() copies the current device settings into the
 * controls, and the controls alone are edited until Apply writes them back to the devices. Apply
 * compares the language and high-speed flag before and after writing; a change raises a reload
 * notice before the screen closes, otherwise it closes at once. On the show transition the panel
 * is parked off the left edge, and onDraw slides it to centre while fading in the background.
 * Reset asks for confirmation and then raises signal_resetGame for the owner to handle.
 */
using System;
using Microsoft.Xna.Framework;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Obbelia.GUI;
using Obbelia.GraphicsElement;

namespace TelteRen.Applications.Menu
{
    public class AScreenOptions : AScreen
    {
        private readonly ABackgroundSprite mBackground = new ABackgroundSprite(sprite.background_blue, 100f, Color.White);
        
        private readonly ADevices mDevice;
        
        private readonly ADockwidget mGUI;
                        
        /// <summary>
        /// Holds the selected culture name in data and its display name in text; the value is
        /// committed only on Apply.
        /// </summary>
        private readonly AButtonTextData mButtonCulture;
        private readonly AControlButton mButtonSound;
        private readonly AControlButton mButtonMusic;
        private readonly AControlButton mButtonVibration;
        
        /// <summary>
        /// Raised after the reset is confirmed; with no subscriber the reset does nothing and the
        /// screen stays open.
        /// </summary>
        public event eventVoid signal_resetGame;
                
        public AScreenOptions(ADevices devices)
        {
            
            mDevice = devices;

            // Sets how long the show and hide transitions last, 400 ms and 300 ms, which onDraw
            // turns into the slide and the fade.
            timeShowing = TimeSpan.FromMilliseconds(400);
            timeHiding = TimeSpan.FromMilliseconds(300);

            mGUI = new ADockwidget(APanel.EStylePanel.panel_A, Resources.strings.GUI_options_title, ATitle.EStyleTytle.tytle_A);
            
            mButtonCulture = new AButtonTextData(mGUI, String.Empty, 0, 0);
            mButtonCulture.signal_clickData += slot_culture;
            mGUI.addWidget(mButtonCulture);
            
            mButtonSound = new ACheckbox(mGUI, Resources.strings.GUI_options_sound, 0, 0);
            mGUI.addWidget(mButtonSound);

            mButtonMusic = new ACheckbox(mGUI, Resources.strings.GUI_options_music, 0, 0);
            mGUI.addWidget(mButtonMusic);
            
            mButtonVibration = new ACheckbox(mGUI, Resources.strings.GUI_options_vibration, 0, 0);
            // Vibration can be toggled only on devices that report vibration support.
            mButtonVibration.enabled = mDevice.vibration.isVibration();
            mGUI.addWidget(mButtonVibration);
            
            // Local only: no later code touches the reset button after its click handler is
            // attached.
            AControlButton mButReset = new AButtonTextData(mGUI, Resources.strings.GUI_options_reset, 0, 0);
            mButReset.signal_click += slot_buttonReset;
            mGUI.addWidget(mButReset);

            AAlignVertical alignVertical = new AAlignVertical(mGUI);
            alignVertical.resize();
            
            AAlignCentral alignCentral = new AAlignCentral(mGUI);
            alignCentral.resize();
            
            // The Apply and Cancel buttons are added after alignment, so the two align passes do
            // not position them.
            mGUI.addButtonApply().signal_click += slot_buttonApply;
            mGUI.addButtonCancel().signal_click += slot_buttonCancel;
            
            setCentralWidget(mGUI);
        }

        public void resize()
        {
            int w = ASpriteBatch.viewPort.X;
            int h = ASpriteBatch.viewPort.Y;
            
            // Centres the panel, shifted 20 px above the vertical middle.
            mGUI.left = (w-mGUI.width)/2;
            mGUI.top = (h - mGUI.height)/2 - 20;
        }
        
        public override void onResetGraphics()
        {
            this.resize();
        }
        
        /// <summary>
        /// Loads the controls from the devices every time the screen opens, so edits that were
        /// cancelled earlier are discarded.
        /// </summary>
        public void show(AScreenManager parent)
        {
            mButtonSound.checkbox = mDevice.sound.enabled;
            mButtonMusic.checkbox = mDevice.music.enabled;
            mButtonVibration.checkbox = mDevice.vibration.enabled;
            
            string current = mDevice.culture.getCurrent();
            int i = mDevice.culture.find(current);
            // A current culture not in the list falls back to the default, so the button always
            // shows a listed entry.
            if (i < 0)
            {
                current = mDevice.culture.defaultCulture();
                i = mDevice.culture.find(current);
            }
            mButtonCulture.data = current;
            mButtonCulture.text = mDevice.culture.getDisplayName(i);
            
            parent.addScreen(this);
            
            gSound.play("triple_vibe");
        }

        protected void slot_buttonApply()
        {
            // Snapshots taken before anything is written, so the comparison below can detect
            // changes.
            bool highSpeed = mDevice.highSpeed;
            string culture = mDevice.culture.getCurrent();
            
            mDevice.sound.enabled = mButtonSound.checkbox;
            mDevice.music.enabled = mButtonMusic.checkbox;
            
            mDevice.vibration.enabled = mButtonVibration.checkbox;
            
            mDevice.culture.setCurrent((string) mButtonCulture.data);

            // A changed language or speed setting needs a reload, so the screen closes only after
            // the user acknowledges the message; other changes close at once.
            if (highSpeed != mDevice.highSpeed || culture != mDevice.culture.getCurrent())
            {
                AMessageBox mb = new AMessageBox(Resources.strings.GUI_options_reload, AMessageBox.EType.YES);
                mb.signal_yes += exitScreen;
                mb.show(screenManager);
            }
            else
                exitScreen();
        }

        private void slot_buttonCancel()
        {
            exitScreen();
        }
        
        /// <summary>
        /// Advances the button to the next culture in the list, wrapping from the last to the
        /// first. Example: with 3 cultures and the button on index 2, i becomes 3, wraps to 0 and
        /// the first name is chosen. A name that is not in the list is left as is, then replaced by
        /// the default through the find() check below.
        /// </summary>
        private void slot_culture(object data)
        {
            string d = (string) data;
            
            for (int i = 0; i < mDevice.culture.count; i++)
            {
                if (mDevice.culture.getName(i) == d)
                {
                    i++;
                    if (i >= mDevice.culture.count)
                        i = 0;
                    d = mDevice.culture.getName(i);
                    break;
                }
            }

            int k = mDevice.culture.find(d);
            
            if (k < 0)
            {
                d = mDevice.culture.defaultCulture();
                k = mDevice.culture.find(d);
            }
            
            mButtonCulture.text = mDevice.culture.getDisplayName(k);
            mButtonCulture.data = d;
        }
        
        /// <summary>
        /// Sets each AButtonTextData child's checkbox to whether its data names the current
        /// culture.
        /// </summary>
        protected void refreshCulture()
        {
            foreach (AWidget w in mGUI.childs)
            {
                AButtonTextData button = w as AButtonTextData;
                if (button != null)
                {
                    button.checkbox = mDevice.culture.isCurrent((string) button.data);
                }
            }
        }
        
        public override void onHandleInput(AInputDevice input)
        {
            base.onHandleInput(input);
            if (!mGUI.onHandleInput(input))
            {
                // The cancel key acts like the Cancel button, but only when no widget consumed the
                // input.
                if (input.isMenuCancel())
                {
                    slot_buttonCancel();
                }
            }
        }

        protected override void onUpdate(TimeSpan gameTime)
        {
            mGUI.onUpdate(gameTime);
        }
        
        protected override void onTransitionShow()
        {
            resize();
            // Starts the panel one width past the left edge; onDraw slides it in from there.
            mGUI.left = -mGUI.width;
        }

        protected override void onShow()
        {
            resize();
        }

        public override void onDraw(ASpriteBatch spriteBatch)
        {
            // Transition progress, also used below as the background alpha.
            float i = transition;

            if (isTransition())
            {
                float o = 1f - i;
                // Quartic ease-in on the remaining distance: halfway through, o is 0.5⁴ = 0.0625
                // of the slide in still to go.
                o = tweener.quartic.easeIn(o, 0f, 1f, 1f);
                // Final centred left edge of the panel.
                float x = (ASpriteBatch.viewPort.X - mGUI.width)/2;

                // Interpolates from fully off-screen to centred. Example: viewport 1000 and width
                // 400 give x = 300; o = 1 yields left = -700 + 300 = -400, and o = 0 yields 300.
                mGUI.left = -((int)(o*(x + mGUI.width))) +  (int)x;
            }
            
            mBackground.color = Color.White * i;
            spriteBatch.begin();
            mBackground.render(spriteBatch, 0f);
            spriteBatch.end();
            
            mGUI.draw(spriteBatch);
        }
        
        private void slot_buttonReset()
        {
            AMessageBox mb = new AMessageBox(Resources.strings.GUI_options_reset_query, AMessageBox.EType.YES|AMessageBox.EType.NO);
            mb.signal_yes += slot_resetApply;
            mb.show(screenManager);
        }
        
        /// <summary>
        /// Closes the screen only when the reset was handed to a subscriber.
        /// </summary>
        private void slot_resetApply()
        {
            if (signal_resetGame != null)
            {
                signal_resetGame();
                exitScreen();
            }
        }
    }
}
