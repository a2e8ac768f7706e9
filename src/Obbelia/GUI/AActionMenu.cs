using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// One action of an ADockMenu: an icon button that raises signal_actionClick with itself. It
    /// stands in the menu only while visiblePopup is set; its text shows beside it while pressed.
    /// </summary>
    public class AActionMenu : AButtonIcon
    {
        private const int cSize = 96;

        public AActionMenu() :
            this( null, 0, 0 )
        {
        }

        public AActionMenu( AFrame parent, uint spriteIcon, uint spriteIconCheck ) :
            base( parent, spriteIcon, spriteIconCheck, sprite.gui_lootpanel, 0, 0 )
        {
            size = new Point( cSize, cSize );
        }

        public event ADockMenu.eventClick signal_actionClick;

        public string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }

        /// <summary>
        /// Whether the action stands in its menu.
        /// </summary>
        public bool visiblePopup
        {
            get { return mVisiblePopup; }
            set { mVisiblePopup = value; }
        }

        /// <summary>
        /// Depths for what subclasses draw over the button: sub1 under sub2 under sub3.
        /// </summary>
        protected float depth_sub1
        {
            get { return 0.3f; }
        }

        protected float depth_sub2
        {
            get { return 0.2f; }
        }

        protected float depth_sub3
        {
            get { return 0.1f; }
        }

        protected override void onClick()
        {
            if( signal_actionClick != null )
                signal_actionClick( this );
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            base.onRender( spriteBatch );

            SpriteFont font = AFonts.small;
            if( !m_pushDown || font == null || mText.Length == 0 )
                return;

            // The caption stands right of the pressed button, centred on its height.
            float a = alpha;
            Vector2 measure = font.MeasureString( mText );
            Vector2 pos = new Vector2( screenRight + 10, screenTop + height / 2f - measure.Y / 2f );
            spriteBatch.DrawString( font, mText, pos + new Vector2( 2f ), Color.Black * ( 0.6f * a ), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.01f );
            spriteBatch.DrawString( font, mText, pos, Color.White * a, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f );
        }

        private string mText = string.Empty;
        private bool mVisiblePopup = true;
    }
} // namespace GUI
