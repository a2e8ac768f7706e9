using System;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /// <summary>
    /// Base of the buttons: a touch that starts inside pushes it down, and letting go while still
    /// inside clicks it (sound, onClick, then signal_click and signal_click_button).
    /// </summary>
    public class AControlButton : AWidget
    {
        public delegate void eventClick();
        public delegate void eventClickButton( AControlButton button );

        public AControlButton( AWidget parent, int left, int top, int width, int height ) :
            base( parent, left, top, width, height )
        {
        }

        public event eventClick signal_click;
        public event eventClickButton signal_click_button;

        /// <summary>
        /// A disabled button takes no touches and is drawn greyed.
        /// </summary>
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if( !value )
                    resetInput();
            }
        }

        /// <summary>
        /// Checked state; the button only keeps and shows it, ACheckbox toggles it on click.
        /// </summary>
        public bool checkbox
        {
            get { return mCheckbox; }
            set { mCheckbox = value; }
        }

        /// <summary>
        /// Any object the owner keeps on the button, e.g. for a shared signal_click_button slot.
        /// </summary>
        public object userData
        {
            get { return mUserData; }
            set { mUserData = value; }
        }

        /// <summary>
        /// Called on a click before the signals.
        /// </summary>
        protected virtual void onClick()
        {
        }

        public override bool onHandleInput( AInputDevice input )
        {
            int index = input.touchIndex();
            if( !visible || !m_enabled )
            {
                resetInput();
                mTouchHeld = index >= 0;
                return false;
            }

            if( index >= 0 )
            {
                bool inside = screenBound.Contains( input.touch( index ) );
                // Only a touch that starts on the button presses it.
                if( !mTouchHeld )
                {
                    mTouchHeld = true;
                    mPressed = inside;
                }

                m_pushDown = mPressed && inside;
                return mPressed;
            }

            // Released: a click when the touch was still on the button.
            bool click = mPressed && m_pushDown;
            resetInput();
            if( click )
            {
                slot_click();
                return true;
            }

            return false;
        }

        public override void resetInput()
        {
            mTouchHeld = false;
            mPressed = false;
            m_pushDown = false;
        }

        private void slot_click()
        {
            if( !string.IsNullOrEmpty( mSoundClick ) && AApp.instance.screenManager != null )
                gSound.play( mSoundClick );

            onClick();

            if( signal_click != null )
                signal_click();

            if( signal_click_button != null )
                signal_click_button( this );
        }

        /// <summary>
        /// True while a touch that started on the button stays on it.
        /// </summary>
        protected bool m_pushDown;
        protected bool m_enabled = true;
        /// <summary>
        /// Sound played on a click; null or empty plays none.
        /// </summary>
        protected string mSoundClick = AFrameworkSettings.sound_buttonText;

        private bool mTouchHeld;
        private bool mPressed;
        private bool mCheckbox;
        private object mUserData;
    }
} // namespace GUI
