/*
 * Adds a text label to the icon button. The string, offset and colour are plain fields that are
 * read again on every render. onRender lets the base class draw the button and icon first, then
 * draws the label at the widget's screen center plus the offset, faded with the button's alpha.
 * The font and scale keep their initial values, since no member here changes them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    public class AButtonIconText : AButtonIcon 
    {
        private string  mText = string.Empty;
        private Vector2 mTextPosition = Vector2.Zero;
		private Vector2 mTextScale    = new Vector2(1f);

        /// <summary>
        /// Read from AFonts.small when the button is constructed and never reassigned here.
        /// </summary>
        private SpriteFont mTextFont = AFonts.small;
        private Color      mTextColor = Color.White;

        public AButtonIconText(uint spriteIcon)
            : base(spriteIcon)
        {
        }

        public AButtonIconText(AWidget parent, uint spriteIcon)
            : base(parent, spriteIcon)
        {
        }
        
        public AButtonIconText(AWidget parent, uint spriteIcon, uint spriteButton)
            : base(parent, spriteIcon, spriteButton)
		{ 
		}

		public AButtonIconText(AWidget parent, uint spriteIcon, int left, int top)
			: base(parent, spriteIcon, left, top)
		{
		}

		public AButtonIconText(AWidget parent, uint spriteIcon, uint spriteButton, int left, int top)
			: base(parent, spriteIcon, spriteButton, left, top) 
		{ 
		}

        public AButtonIconText(AWidget parent, uint spriteIcon, uint spriteIconCheck, uint spriteButton, int left, int top)
            : base(parent, spriteIcon, spriteIconCheck, spriteButton, left, top) 
        { 
        }
        
        public string text
        {
            get { return mText; }
            set { mText = value; }
        }

		/// <summary>
		/// Offset from the widget's screen center, not its top-left; because DrawString uses a zero
		/// origin, Vector2.Zero puts the text's top-left corner exactly at the center.
		/// </summary>
		public Vector2 textPosition
		{
			get { return mTextPosition; }
			set { mTextPosition = value; }
		}

		public Color textColor
		{
			get { return mTextColor; }
			set { mTextColor = value; }
		}

        //----------------------------------------------------------------------
        protected override void onRender(ASpriteBatch spriteBatch)
        {      
			// The base drawing is submitted first so the label is issued after the button and
			// icon.
			base.onRender(spriteBatch);
			float a = alpha;

            Vector2 o = screenCenter + mTextPosition; 
            // The colour is multiplied by alpha so the label fades with the button; only mTextScale
            // sizes the text.
            spriteBatch.DrawString(mTextFont, mText, o, mTextColor * a, 0f, Vector2.Zero, mTextScale, SpriteEffects.None , 0f);
        }
    }
}
