/*
 * Shows a title box that drops in with a bounce, stays for 2 seconds or until tapped, then slides
 * down and deletes itself once fully hidden. Animation and layout advance in onRenderAfter, which
 * also stores the background rectangle that onHandleInput hit-tests.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TelteRen.GameTree.Maps;
using Obbelia;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.GameTree.Action
{
	/// <summary>
	/// Текстовое окошко
	/// </summary>
	public class AAction_messageBox : AAction
	{
		const int cTimeWait = 2000;

		readonly string mTitle;
		readonly AAnimationShowTween mAnimation = new AAnimationShowTween(1500, tweener.bounce.easeOut);
		readonly AAnimationLoopSin mAnimText = new AAnimationLoopSin(300);

		TimeSpan mTime = TimeSpan.Zero;
		bool mPushInput;
		bool mClose;

		Rectangle mRectControl = Rectangle.Empty;

		#region Methods

		public AAction_messageBox(string title)
		{
			mTitle = title;
			mAnimation.show();
			mAnimText.start();
		}

		public override void onUpdate(TimeSpan gameTime, AWorldMap map)
		{
			// Checking isShow starts the hide and its sound from the shown state.
			if (isDeleted() == false && mAnimation.isShow())
			{
				mTime += gameTime;
				if (mTime.TotalMilliseconds > cTimeWait || mClose)
				{
					mAnimation.hide(1000f, tweener.quintic.easeInOut);
					gSound.play("woosh_in_boots");
				}
			}
		}

		public override bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy)
		{
			return false;
		}

		public override void onRenderAfter(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
			if (isDeleted())
				return;

			mAnimText.update(spriteBatch.gameTime);
			mAnimation.update(spriteBatch.gameTime);

			SpriteFont font = AFonts.big;
			float size = 0.8f;
			Vector2 textSize = AFonts.big.MeasureString(mTitle);
			// Titles wider than 400 pixels in the big font switch to the normal font with a
			// smaller base scale.
			if (textSize.X > 400)
			{
				font = AFonts.normal;
				textSize = font.MeasureString(mTitle);
				size = 0.7f;
			}
			Vector2 screenSize = ASpriteBatch.viewPort.toVector2();

			Vector2 position = (screenSize - textSize) * 0.5f;
			float roffs = textSize.Y + 20;
			float off = position.Y + roffs;
			Vector2 pos;
			// When showing, y runs from -roffs at animation 0 to position.Y at 1; when hiding,
			// from position.Y at 1 down to position.Y + off at 0.
			if (mAnimation.isHiding())
				pos = position + new Vector2(0f, off - (off * (float)mAnimation));
			else
				pos = new Vector2(position.X, (off * (float)mAnimation) - roffs);

			Vector2 sizeBg = new Vector2(480, 96);
			// The 480×96 background is centred horizontally and vertically around the text line.
			Vector2 posBg = new Vector2((screenSize.X - sizeBg.X) * 0.5f, pos.Y - ((sizeBg.Y - textSize.Y) * .5f));
			mRectControl = new Rectangle((int)posBg.X, (int)posBg.Y, (int)sizeBg.X, (int)sizeBg.Y);
			spriteBatch.Draw(spriteBatch.getSprite((uint)ESprite.mainMenuRectBackground), posBg, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);

			// Scale pulses by a tenth of the loop animation's value above the base size.
			float sc = (float)mAnimText * 0.1f + size;

			Vector2 sh = new Vector2(-2, 2);
			Vector2 origin = textSize * 0.5f;
			// Moves pos to the text centre because DrawString is given a centre origin, then lifts
			// it 8 pixels; the shadow is offset (-2, 2) at deeper layer 0.1.
			pos += origin + new Vector2(0, -8);
			spriteBatch.DrawString(font, mTitle, pos + sh, AGameColor.actionMessageBoxTextShadow, 0f, origin, sc, SpriteEffects.None, 0.1f);
			spriteBatch.DrawString(font, mTitle, pos, AGameColor.actionMessageBoxText, 0f, origin, sc, SpriteEffects.None, 0f);

			// Deletion happens in the render pass once the hide animation has finished.
			if (mAnimation.isHide())
				deleted();
		}

		#endregion

		/// <summary>
		/// A touch on the box while shown is swallowed and remembered; afterwards mClose is set on
		/// the first call whose rectangle test fails or whose box is no longer shown, such as when
		/// the touch ends.
		/// </summary>
		public override bool onHandleInput(AInputDevice input, AWorldMap map)
		{
			if (input.containsRectangle(mRectControl) >= 0)
			{
				if (mAnimation.isShow())
				{
					mPushInput = true;
					return true;
				}
			}

			if (mPushInput)
			{
				mClose = true;
				return true;
			}

			return false;
		}
	}
}
