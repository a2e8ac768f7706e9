/*
 * Keeps an in-memory tree of streams, each node holding a type name, a list of child nodes and one
 * lazily created dictionary per value type keyed by name. Writes create the dictionary on first
 * use and overwrite any existing key. Reads return the caller's default when the dictionary or key
 * is missing, so an untouched node behaves as if every value were unset. Keys are kept per value
 * type, so the same name can hold an int and a float independently. Children are added only
 * through creationChild and are matched by a type name derived from an object's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Obbelia.SystemProgram
{
	public class AStreamMemory : IStream
	{
		public int getVersion() { return 29112015; }

		private readonly IStream mParent;

		public AStreamMemory() : this(null) { }
		public AStreamMemory(IStream parent)
		{
			mParent = parent;
		}

		private List<IStream> mChilds;
		private string mTypeName;

		/// <summary>
		/// Each dictionary stays null until its first write; the keys and read methods check for
		/// null instead of allocating.
		/// </summary>
		private Dictionary<string, Point> mPoints;
		private Dictionary<string, float> mFloats;
		private Dictionary<string, string> mStrings;
		private Dictionary<string, int> mIntegers;
		private Dictionary<string, uint> mUIntegers;
		private Dictionary<string, bool> mBooleans;
		private Dictionary<string, Vector2> mVectors;
		private Dictionary<string, long> mLongs;
		private Dictionary<string, byte[]> mBinarys;

		public string getTypeName()
		{
			if (mTypeName != null) return mTypeName;
			return string.Empty;
		}
		public void setTypeName(string name)
		{
			mTypeName = name;
		}

		public bool isEmpty()
		{
			if (mTypeName != null
				&& mTypeName.Length != 0) return false;
			return true;
		}

		/// <summary>
		/// Reduces the runtime type's full name to a compact tag by removing the assembly name and
		/// the namespace, then brackets, commas, dots and backticks; e.g. Obbelia.Foo.Bar with
		/// namespace Obbelia.Foo gives ".Bar", then "Bar".
		/// </summary>
		private string typeToString(IMemberData obj)
		{
			var tp = obj.GetType();
			return tp.FullName.Replace(tp.Assembly.FullName, "").Replace(tp.Namespace, "").Replace("]", "").Replace("[", "").Replace(",", "").Replace(".", "").Replace("`", "");
		}

		/// <summary>
		/// Compares the derived tag with the stored name, so it pairs with creation; a node named
		/// through setTypeName matches only if that name equals the tag exactly.
		/// </summary>
		public bool isEquals(IMemberData obj)
		{
			if (typeToString(obj) != mTypeName) return false;
			return true;
		}

		/// <summary>
		/// The child gets this node as its parent and is appended before it is returned, so values
		/// written to it later are reachable through getChilds and findChilds.
		/// </summary>
		public IStream creationChild()
		{
			if (mChilds == null) mChilds = new List<IStream>();
			AStreamMemory item = new AStreamMemory(this);

			mChilds.Add(item);
			return item;
		}
		public void creation(IMemberData obj)
		{
			mTypeName = typeToString(obj);
		}

		/// <summary>
		/// Returns matching children in insertion order, or an empty array when there are none.
		/// </summary>
		public IStream[] findChilds(IMemberData obj)
		{
			List<IStream> list = new List<IStream>();
			if (mChilds != null)
			{
				foreach (IStream item in mChilds)
				{
					if (item.isEquals(obj)) list.Add(item);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Returns a copy of the list, so adding children while iterating the result does not
		/// change it.
		/// </summary>
		public IStream[] getChilds()
		{
			if (mChilds != null) return mChilds.ToArray();
			return new IStream[0];
		}

		public IStream getFirstChild()
		{
			if (mChilds == null || mChilds.Count <= 0) return null;
			return mChilds[0];
		}

		/// <summary>
		/// Key lists are fresh copies; editing them leaves the stored values unchanged.
		/// </summary>
		public List<string> keysPoint()
		{
			if (mPoints == null) return new List<string>();
			return new List<string>(mPoints.Keys);
		}
		public void writePoint(string key, Point value)
		{
			if (mPoints == null) mPoints = new Dictionary<string, Point>();

			mPoints[key] = value;
		}
		public Point readPoint(string key, Point defaultValue)
		{
			if (mPoints == null || !mPoints.ContainsKey(key)) return defaultValue;
			return mPoints[key];
		}


		public List<string> keysFloat()
		{
			if (mFloats == null) return new List<string>();
			return new List<string>(mFloats.Keys);
		}
		public void writeFloat(string key, float value)
		{
			if (mFloats == null) mFloats = new Dictionary<string, float>();

			mFloats[key] = value;
		}
		public float readFloat(string key, float defaultValue)
		{
			if (mFloats == null || !mFloats.ContainsKey(key)) return defaultValue;
			return mFloats[key];
		}


		public List<string> keysString()
		{
			if (mStrings == null) return new List<string>();
			return new List<string>(mStrings.Keys);
		}
		public void writeString(string key, string value)
		{
			if (mStrings == null) mStrings = new Dictionary<string, string>();

			mStrings[key] = value;
		}
		public string readString(string key, string defaultValue)
		{
			if (mStrings == null || !mStrings.ContainsKey(key)) return defaultValue;
			return mStrings[key];
		}


		public List<string> keysInteger()
		{
			if (mIntegers == null) return new List<string>();
			return new List<string>(mIntegers.Keys);
		}
		public void writeInteger(string key, int value)
		{
			if (mIntegers == null) mIntegers = new Dictionary<string, int>();

			mIntegers[key] = value;
		}
		public int readInteger(string key, int defaultValue)
		{
			if (mIntegers == null || !mIntegers.ContainsKey(key)) return defaultValue;
			return mIntegers[key];
		}


		public List<string> keysUInteger()
		{
			if (mUIntegers == null) return new List<string>();
			return new List<string>(mUIntegers.Keys);
		}
		public void writeUInteger(string key, uint value)
		{
			if (mUIntegers == null) mUIntegers = new Dictionary<string, uint>();

			mUIntegers[key] = value;
		}
		public uint readUInteger(string key, uint defaultValue)
		{
			if (mUIntegers == null || !mUIntegers.ContainsKey(key)) return defaultValue;
			return mUIntegers[key];
		}


		public List<string> keysBoolean()
		{
			if (mBooleans == null) return new List<string>();
			return new List<string>(mBooleans.Keys);
		}
		public void writeBoolean(string key, bool value)
		{
			if (mBooleans == null) mBooleans = new Dictionary<string, bool>();

			mBooleans[key] = value;
		}
		public bool readBoolean(string key, bool defaultValue)
		{
			if (mBooleans == null || !mBooleans.ContainsKey(key)) return defaultValue;
			return mBooleans[key];
		}


		public List<string> keysVector2()
		{
			if (mVectors == null) return new List<string>();
			return new List<string>(mVectors.Keys);
		}
		public void writeVector2(string key, Vector2 value)
		{
			if (mVectors == null) mVectors = new Dictionary<string, Vector2>();

			mVectors[key] = value;
		}
		public Vector2 readVector2(string key, Vector2 defaultValue)
		{
			if (mVectors == null || !mVectors.ContainsKey(key)) return defaultValue;
			return mVectors[key];
		}


		public List<string> keysLong()
		{
			if (mLongs == null) return new List<string>();
			return new List<string>(mLongs.Keys);
		}
		public void writeLong(string key, long value)
		{
			if (mLongs == null) mLongs = new Dictionary<string, long>();

			mLongs[key] = value;
		}
		public long readLong(string key, long defaultValue)
		{
			if (mLongs == null || !mLongs.ContainsKey(key)) return defaultValue;
			return mLongs[key];
		}


		public List<string> keysBinary()
		{
			if (mBinarys == null) return new List<string>();
			return new List<string>(mBinarys.Keys);
		}
		/// <summary>
		/// Stores a private copy so later changes to the caller's array do not alter the stored
		/// bytes; a null value throws at value.Length after the dictionary has been created.
		/// </summary>
		public void writeBinary(string key, byte[] value)
		{
			if (mBinarys == null) mBinarys = new Dictionary<string, byte[]>();

			int count = value.Length;
			byte[] copy = new byte[count];
			for (int i = 0; i < count; ++i)
			{
				copy[i] = value[i];
			}

			mBinarys[key] = copy;
		}
		/// <summary>
		/// Returns the stored array itself, not a copy, so changing its bytes changes what later
		/// reads see.
		/// </summary>
		public byte[] readBinary(string key, byte[] defaultValue)
		{
			if (mBinarys == null || !mBinarys.ContainsKey(key)) return defaultValue;
			return mBinarys[key];
		}
	}
}
