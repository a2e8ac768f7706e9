/*
 * Declares a tree of sections, each with a type name, typed key/value maps and child sections.
 * AStorage saves a tree by listing each map's keys, reading every value with a default and walking
 * getChilds. It restores one through the write methods and creationChild.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Obbelia.SystemProgram
{
	/// <summary>
	/// A named section of typed key/value pairs with child sections; AStreamMemory keeps it in
	/// memory and AStorage writes it to a file.
	/// </summary>
	public interface IStream
	{
		int getVersion();
		string getTypeName();
		/// <summary>
		/// AStorage calls this on load only when the saved name is not empty.
		/// </summary>
		void setTypeName(string name);
		bool isEmpty();
		bool isEquals(IMemberData obj);
		/// <summary>
		/// Gives a new child section, which AStorage fills while loading.
		/// </summary>
		IStream creationChild();
		void creation(IMemberData obj);
		IStream[] findChilds(IMemberData obj);
		IStream[] getChilds();
		IStream getFirstChild();

		/// <summary>
		/// Each keys list must name every key of its type, since AStorage writes exactly the keys
		/// listed.
		/// </summary>
		List<string> keysPoint();
		void writePoint(string key, Point value);
		Point readPoint(string key, Point defaultValue);
		List<string> keysFloat();
		void writeFloat(string key, float value);
		float readFloat(string key, float defaultValue);
		List<string> keysString();
		void writeString(string key, string value);
		string readString(string key, string defaultValue);
		List<string> keysInteger();
		void writeInteger(string key, int value);
		int readInteger(string key, int defaultValue);
		List<string> keysUInteger();
		void writeUInteger(string key, uint value);
		uint readUInteger(string key, uint defaultValue);
		List<string> keysBoolean();
		void writeBoolean(string key, bool value);
		bool readBoolean(string key, bool defaultValue);
		List<string> keysVector2();
		void writeVector2(string key, Vector2 value);
		Vector2 readVector2(string key, Vector2 defaultValue);
		List<string> keysLong();
		void writeLong(string key, long value);
		long readLong(string key, long defaultValue);
		List<string> keysBinary();
		void writeBinary(string key, byte[] value);
		byte[] readBinary(string key, byte[] defaultValue);
	}
}
