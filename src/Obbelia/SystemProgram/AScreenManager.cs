using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.SystemProgram
{
	/// <summary>
	/// Holds the screens, updates and draws them in the order they were added and gives the input
	/// to the top one while it has the focus. Frame screens (transitions) lie over all the others
	/// and take the input while they are there.
	/// </summary>
	public class AScreenManager : DrawableGameComponent
	{
		private readonly List<AScreen> mScreens = new List<AScreen>();
		private readonly List<AScreen> mFrames = new List<AScreen>();
		private ASpriteBatch mSpriteBatch;
		/// <summary>
		/// The game's clock, ADateTime.current, moves on with the frames.
		/// </summary>
		private readonly ADateTime mDateTime = new ADateTime();

		public readonly ADevices devices;
		public readonly AInputDevice input = new AInputDevice();

		public AScreenManager(Game game, ADevices devices)
			: base(game)
		{
			this.devices = devices;
		}

		public ASpriteBatch spriteBatch
		{
			get { return mSpriteBatch; }
		}

		protected override void LoadContent()
		{
			mSpriteBatch = new ASpriteBatch(GraphicsDevice, System.IO.Path.Combine(AppContext.BaseDirectory, Game.Content.RootDirectory, "Sprites"));
			ASpriteBatch.resize(GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
			AFonts.loadContent(Game.Content);
			devices.loadContent(Game.Content);
			devices.loadSettings();
		}

		public void spriteLoadForced(uint id)
		{
			mSpriteBatch.spriteLoadForced(id);
		}

		private AScreen top
		{
			get { return mScreens.Count > 0 ? mScreens[mScreens.Count - 1] : null; }
		}

		/// <summary>
		/// Puts the screen on top, shows it from the start and gives it the focus; a screen already
		/// held is raised and shown again, so a level screen added again plays its new level.
		/// </summary>
		public void addScreen(AScreen screen)
		{
			screen.initialized(this);
			AScreen last = top;
			mScreens.Remove(screen);
			mScreens.Add(screen);
			screen.add();
			if (last == screen) return;
			if (last != null && last.isActive()) last.focusDeactivation(screen);
			screen.focusActivation(last);
		}

		/// <summary>
		/// Shows a frame screen over the others, such as a transition to another screen.
		/// </summary>
		public void addScreenFrame(AScreen frame)
		{
			frame.initialized(this);
			mFrames.Remove(frame);
			mFrames.Add(frame);
			frame.add();
			frame.focusActivation(top);
		}

		/// <summary>
		/// Removes every screen but this one.
		/// </summary>
		public void oneScreen(AScreen screen)
		{
			foreach (AScreen item in mScreens.ToArray())
			{
				if (item != screen) drop(item, screen);
			}
			if (!screen.isActive() && mScreens.Contains(screen)) screen.focusActivation(null);
		}

		public void removeScreen(AScreen screen)
		{
			if (mFrames.Remove(screen))
			{
				screen.remove();
				screen.focusDeactivation(top);
				return;
			}
			bool wasTop = screen == top;
			if (!drop(screen, null)) return;
			if (wasTop && top != null) top.focusActivation(screen);
		}

		private bool drop(AScreen screen, AScreen focus)
		{
			if (!mScreens.Remove(screen)) return false;
			if (screen.isActive()) screen.focusDeactivation(focus ?? top);
			screen.remove();
			return true;
		}

		public override void Update(GameTime gameTime)
		{
			input.update();
			update(gameTime.ElapsedGameTime);
		}

		/// <summary>
		/// One frame of the screens: input to the one in front, then every screen's update.
		/// </summary>
		public void update(TimeSpan elapsed)
		{
			mDateTime.add(elapsed);
			devices.update(elapsed);
			AScreen front = mFrames.Count > 0 ? mFrames[mFrames.Count - 1] : top;
			if (front != null && front.isActive()) front.onHandleInput(input);
			foreach (AScreen screen in mScreens.ToArray()) screen.update(elapsed);
			foreach (AScreen screen in mFrames.ToArray()) screen.update(elapsed);
		}

		public override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			mSpriteBatch.gameTime = gameTime.ElapsedGameTime;
			mSpriteBatch.tickFrame++;
			foreach (AScreen screen in mScreens.ToArray())
			{
				if (screen.isVisible()) screen.onDraw(mSpriteBatch);
			}
			foreach (AScreen screen in mFrames.ToArray())
			{
				if (screen.isVisible()) screen.onDraw(mSpriteBatch);
			}
		}
	}
}
