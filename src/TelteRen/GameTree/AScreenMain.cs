/*
 * Runs a game session inside a screen with a HUD overlay. The constructor wires the HUD pause and
 * coin signals to the session. show stores a level and pushes the transition frame; when the
 * transition shows or the screen is re-included, playLevel turns that level into a scenario and
 * starts it. Input goes to the HUD first and then to the session, and each update keeps the HUD's
 * active flag in step with the screen's.
 */
using TelteRen.Level;
using TelteRen.Transition;
using TelteRen.UI;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using System;

namespace TelteRen.GameTree
{
	public class AScreenMain : AScreen
	{
		#region construction
		public AScreenMain(ASessionGame sessionGame)
		{
			mSessionGame = sessionGame;

			mHUD = new AWidgetHUD();
			mHUD.signal_pause += mSessionGame.pause;
			mHUD.signal_coins += mSessionGame.buyCoins;
			setCentralWidget(mHUD);

			mTransition = new ATransitionMatrix(this);
		}

		public void resize()
		{
			int width = ASpriteBatch.viewPort.X;
			int height = ASpriteBatch.viewPort.Y;

			mHUD.setPosition(0, 0, width, height);
			mSessionGame.resize();
		}
		public override void onResetGraphics()
		{
			resize();
		}

		#endregion

		#region playLevel
		public void show(AScreenManager parent, ILevel level)
		{
			mPlayLevel = level;
			parent.addScreenFrame(mTransition);
		}
		void playLevel()
		{
			// With no pending level, as on a re-inclusion after the level was already played, the
			// screen returns to level selection and leaves.
			if (mPlayLevel == null)
			{//for stoneWall and netherTransition exception
				mSessionGame.slot_selectLevel();
				exitScreen();//netherTransition
				return;
			}
			AScenario scenario = mPlayLevel.creationScenario();
			mSessionGame.playLevel(scenario);
			// Cleared so that a later re-inclusion without a new show takes the branch above.
			mPlayLevel = null;
		}
		/// screen reinclusion
		protected override void onReinclusion()
		{
			playLevel();
		}
		/// transition state show
		protected override void onTransitionShow()
		{
			playLevel();
			resize();
		}
		#endregion

		/// focus first screen window
		protected override void onShow()
		{
			screenManager.oneScreen(this);
			// Makes the next active update call setActive(true) on the HUD. Input is dropped until
			// any touch that opened the screen is released.
			mActive = false;
			mSkipInput = true;
		}
		protected override void onRemove()
		{
			mSessionGame.clearSession();
			mPlayLevel = null;
		}

		public override void onHandleInput(AInputDevice input)
		{
			base.onHandleInput(input);

			if (mSkipInput)
			{
				if (input.touchIndex() < 0)
				{
					mSkipInput = false;
				}
				return;
			}

			// When the HUD consumes the input, the session never sees it.
			if (mHUD.onHandleInput(input)) return;

			mSessionGame.handleInput(input);
		}

		protected override void onUpdate(TimeSpan gameTime)
		{
			if (isActive())
			{
				if (!mActive)
				{
					mActive = true;
					mHUD.setActive(true);
				}

				mSessionGame.update(gameTime);
				mHUD.onUpdate(gameTime);
				if (mSessionGame.isUpdateSlow)
				{
					mHUD.updateData(mSessionGame);
				}
			}
			else if (mActive)
			{
				mActive = false;
				mHUD.setActive(false);
			}
		}
		public override void onDraw(ASpriteBatch spriteBatch)
		{
			mSessionGame.draw(spriteBatch);
			mHUD.draw(spriteBatch);

			mSessionGame.drawAfter(spriteBatch);
			mHUD.drawAfter(spriteBatch);
		}

		#region Definition for Creator
		ASessionGame mSessionGame;
		AWidgetHUD mHUD;
		ATransition mTransition;

		bool mActive;
		ILevel mPlayLevel;
		bool mSkipInput = true;
		#endregion
	}
}
