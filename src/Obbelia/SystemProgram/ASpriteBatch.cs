using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia.SystemProgram
{
	/// <summary>
	/// SpriteBatch over the numbered graphics of sprite.cs. Ids up to sprite.count are single images
	/// (1..7 the atlases); packed ids from 65536 up are cells of an atlas: id >> 16 is the atlas,
	/// (id >> 8) &amp; 0xFF the column and id &amp; 0xFF the row of its sprite.sizeAtlas grid.
	/// Images load from Content/Sprites/name.png on first use or through spriteLoadForced.
	/// </summary>
	public class ASpriteBatch : SpriteBatch
	{
		/// <summary>
		/// Width and height of the back buffer.
		/// </summary>
		public static Point viewPort = new Point(480, 800);
		/// <summary>
		/// The art is drawn at twice a 480 pixel wide screen; scale fits it to the real width.
		/// </summary>
		public static float scale = 1.0f;
		public static bool landscape;
		/// <summary>
		/// One atlas cell on screen, in pixels.
		/// </summary>
		public static int size { get { return (int)(sprite.sizeAtlas * scale); } }

		private static Dictionary<uint, string> mNames;
		private readonly Dictionary<uint, Texture2D> mSprites = new Dictionary<uint, Texture2D>();
		private readonly string mFolder;

		public TimeSpan gameTime;
		/// <summary>
		/// Counts draw passes, so an object reached twice in one frame can draw once.
		/// </summary>
		public int tickFrame;
		public readonly APrimitives primitives;

		public ASpriteBatch(GraphicsDevice device, string folder) : base(device)
		{
			mFolder = folder;
			primitives = new APrimitives(this);
		}

		public static void resize(int width, int height)
		{
			viewPort = new Point(width, height);
			landscape = width > height;
			scale = Math.Min(width, height) / 960.0f;
		}

		public void begin()
		{
			Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
		}

		public void beginAdditive()
		{
			Begin(SpriteSortMode.BackToFront, BlendState.Additive);
		}

		public void end()
		{
			End();
		}

		/// <summary>
		/// Draws what is batched so far, so that later calls land on top of it.
		/// </summary>
		public void flush()
		{
			End();
			Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
		}

		private static string spriteName(uint id)
		{
			if (mNames == null)
			{
				mNames = new Dictionary<uint, string>();
				foreach (FieldInfo field in typeof(sprite).GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					if (field.IsLiteral && field.FieldType == typeof(uint))
						mNames[(uint)field.GetRawConstantValue()] = field.Name;
				}
			}
			string name;
			return mNames.TryGetValue(id, out name) ? name : null;
		}

		public void spriteLoadForced(uint id)
		{
			getSprite(id);
		}

		public Texture2D getSprite(uint id)
		{
			Texture2D texture;
			if (mSprites.TryGetValue(id, out texture)) return texture;

			if (id > 0xFFFF)
			{
				// An atlas cell is copied out of its atlas into a texture of its own.
				Texture2D atlas = getSprite(id >> 16);
				int cell = sprite.sizeAtlas;
				var data = new Color[cell * cell];
				atlas.GetData(0, new Rectangle((int)((id >> 8) & 0xFF) * cell, (int)(id & 0xFF) * cell, cell, cell), data, 0, data.Length);
				texture = new Texture2D(GraphicsDevice, cell, cell);
				texture.SetData(data);
			}
			else
			{
				string name = spriteName(id);
				if (name == null) throw new ArgumentException("unknown sprite " + id);
				texture = Texture2D.FromFile(GraphicsDevice, System.IO.Path.Combine(mFolder, name + ".png"));
			}
			mSprites[id] = texture;
			return texture;
		}

		/// <summary>
		/// Draws the sprite turned about its centre.
		/// </summary>
		public void drawSprite(uint id, Vector2 position, Color color, float rotation, float scale, float depth)
		{
			Texture2D texture = getSprite(id);
			Draw(texture, position, null, color, rotation, new Vector2(texture.Width, texture.Height) / 2, scale, SpriteEffects.None, depth);
		}

		public void drawSprite(uint id, Vector2 position, Color color, float rotation, Vector2 origin, float scale, float depth)
		{
			Draw(getSprite(id), position, null, color, rotation, origin, scale, SpriteEffects.None, depth);
		}

		public void drawSprite(uint id, Rectangle destination, Color color, float rotation, Vector2 origin, float depth)
		{
			Draw(getSprite(id), destination, null, color, rotation, origin, SpriteEffects.None, depth);
		}
	}
}
