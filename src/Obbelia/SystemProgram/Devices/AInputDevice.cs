using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Obbelia.SystemProgram.Devices
{
	/// <summary>
	/// The phone's touch screen and Back key on a desktop: the left mouse button is the one touch
	/// point (index 0) and Escape is the Back key.
	/// </summary>
	public class AInputDevice
	{
		private MouseState mMouse;
		private MouseState mLastMouse;
		private KeyboardState mKeys;
		private KeyboardState mLastKeys;

		public void update()
		{
			update(Mouse.GetState(), Keyboard.GetState());
		}

		public void update(MouseState mouse, KeyboardState keys)
		{
			mLastMouse = mMouse;
			mLastKeys = mKeys;
			mMouse = mouse;
			mKeys = keys;
		}

		/// <summary>
		/// Index of the touch held down, or -1 with none.
		/// </summary>
		public int touchIndex()
		{
			return mMouse.LeftButton == ButtonState.Pressed ? 0 : -1;
		}

		public Point touch(int index)
		{
			return mMouse.Position;
		}

		/// <summary>
		/// Index of the held touch that lies in rect, or -1.
		/// </summary>
		public int containsRectangle(Rectangle rect)
		{
			int index = touchIndex();
			if (index >= 0 && rect.Contains(touch(index))) return index;
			return -1;
		}

		/// <summary>
		/// The Back key went down in this frame.
		/// </summary>
		public bool isCancel()
		{
			return mKeys.IsKeyDown(Keys.Escape) && !mLastKeys.IsKeyDown(Keys.Escape);
		}

		public bool isMenuCancel()
		{
			return isCancel();
		}
	}
}
