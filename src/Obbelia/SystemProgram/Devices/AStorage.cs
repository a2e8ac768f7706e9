/*
 * Keeps named IStream sections in an in-memory cache. Each is loaded from a .dat file in the
 * storage folder the first time it is read, and flush writes back only the names marked changed.
 * Settings are one more stream named settings, whose boolean and string values go through the same
 * cache. Each file holds one stream tree in a binary layout that write produces and read consumes
 * in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;

namespace Obbelia.SystemProgram.Devices
{
	/// <summary>
	/// The phone's isolated storage: the settings and named streams, kept in files of one folder
	/// (by default TelteRen in the user's local data folder). Writes stay in memory until flush.
	/// </summary>
	public class AStorage
	{
		private readonly string mFolder;
		/// <summary>
		/// Every stream loaded or written so far, by name; once present, it is served from here
		/// rather than from disk.
		/// </summary>
		private readonly Dictionary<string, IStream> mStreams = new Dictionary<string, IStream>();
		/// <summary>
		/// Names to write at the next flush.
		/// </summary>
		private readonly HashSet<string> mChanged = new HashSet<string>();
		private const string cSettings = "settings";

		public AStorage()
			: this(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TelteRen"))
		{
		}

		public AStorage(string folder)
		{
			mFolder = folder;
		}

		/// <summary>
		/// Loads settings.dat or, when there is none, caches a new empty stream. That new stream is
		/// marked changed only by a later write.
		/// </summary>
		private IStream settings
		{
			get
			{
				IStream stream = readStream(cSettings);
				if (stream == null)
				{
					stream = new AStreamMemory();
					mStreams[cSettings] = stream;
				}
				return stream;
			}
		}

		public bool readBoolean(string key, bool defaultValue)
		{
			return settings.readBoolean(key, defaultValue);
		}

		public void writeBoolean(string key, bool value)
		{
			settings.writeBoolean(key, value);
			mChanged.Add(cSettings);
		}

		public string readString(string key, string defaultValue)
		{
			return settings.readString(key, defaultValue);
		}

		public void writeString(string key, string value)
		{
			settings.writeString(key, value);
			mChanged.Add(cSettings);
		}

		/// <summary>
		/// The stream saved under name, or null when there is none.
		/// </summary>
		public IStream readStream(string name)
		{
			IStream stream;
			// A name written but not yet flushed returns the stream in memory. A missing file
			// returns null and caches nothing, so a later call checks the disk again.
			if (mStreams.TryGetValue(name, out stream)) return stream;
			string path = System.IO.Path.Combine(mFolder, name + ".dat");
			if (!File.Exists(path)) return null;
			using (var reader = new BinaryReader(File.OpenRead(path)))
			{
				stream = new AStreamMemory();
				read(reader, stream);
			}
			mStreams[name] = stream;
			return stream;
		}

		public void writeStream(string name, IStream stream)
		{
			// The given object itself is stored, so changes made to it before the next flush are
			// written too. Changes made after a flush are saved only if the stream is marked
			// changed again.
			mStreams[name] = stream;
			mChanged.Add(name);
		}

		/// <summary>
		/// Writes every stream changed since the last flush.
		/// </summary>
		public void flush()
		{
			Directory.CreateDirectory(mFolder);
			foreach (string name in mChanged)
			{
				string path = System.IO.Path.Combine(mFolder, name + ".dat");
				// Each stream goes to a .tmp file that is then moved over the old one, so the old
				// file is replaced only once the new one is complete.
				using (var writer = new BinaryWriter(File.Create(path + ".tmp")))
					write(writer, mStreams[name]);
				File.Move(path + ".tmp", path, true);
			}
			// Names are cleared only after every write succeeds; an exception part way leaves all
			// of them marked.
			mChanged.Clear();
		}

		/// <summary>
		/// Layout: the type name, then for each of nine value kinds a count and its key/value
		/// entries, then the child count and each child in the same layout. read must follow this
		/// exact order.
		/// </summary>
		private static void write(BinaryWriter w, IStream s)
		{
			w.Write(s.getTypeName());
			w.Write(s.keysPoint().Count);
			foreach (string k in s.keysPoint()) { Point p = s.readPoint(k, Point.Zero); w.Write(k); w.Write(p.X); w.Write(p.Y); }
			w.Write(s.keysFloat().Count);
			foreach (string k in s.keysFloat()) { w.Write(k); w.Write(s.readFloat(k, 0)); }
			w.Write(s.keysString().Count);
			// A null string is saved as an empty one.
			foreach (string k in s.keysString()) { w.Write(k); w.Write(s.readString(k, null) ?? string.Empty); }
			w.Write(s.keysInteger().Count);
			foreach (string k in s.keysInteger()) { w.Write(k); w.Write(s.readInteger(k, 0)); }
			w.Write(s.keysUInteger().Count);
			foreach (string k in s.keysUInteger()) { w.Write(k); w.Write(s.readUInteger(k, 0)); }
			w.Write(s.keysBoolean().Count);
			foreach (string k in s.keysBoolean()) { w.Write(k); w.Write(s.readBoolean(k, false)); }
			w.Write(s.keysVector2().Count);
			foreach (string k in s.keysVector2()) { Vector2 v = s.readVector2(k, Vector2.Zero); w.Write(k); w.Write(v.X); w.Write(v.Y); }
			w.Write(s.keysLong().Count);
			foreach (string k in s.keysLong()) { w.Write(k); w.Write(s.readLong(k, 0)); }
			w.Write(s.keysBinary().Count);
			foreach (string k in s.keysBinary()) { byte[] b = s.readBinary(k, new byte[0]); w.Write(k); w.Write(b.Length); w.Write(b); }
			IStream[] childs = s.getChilds();
			w.Write(childs.Length);
			foreach (IStream child in childs) write(w, child);
		}

		private static void read(BinaryReader r, IStream s)
		{
			string name = r.ReadString();
			if (name.Length > 0) s.setTypeName(name);
			// C# evaluates arguments left to right, so X is read before Y, matching the order
			// write used.
			for (int n = r.ReadInt32(); n > 0; n--) s.writePoint(r.ReadString(), new Point(r.ReadInt32(), r.ReadInt32()));
			for (int n = r.ReadInt32(); n > 0; n--) s.writeFloat(r.ReadString(), r.ReadSingle());
			for (int n = r.ReadInt32(); n > 0; n--) s.writeString(r.ReadString(), r.ReadString());
			for (int n = r.ReadInt32(); n > 0; n--) s.writeInteger(r.ReadString(), r.ReadInt32());
			for (int n = r.ReadInt32(); n > 0; n--) s.writeUInteger(r.ReadString(), r.ReadUInt32());
			for (int n = r.ReadInt32(); n > 0; n--) s.writeBoolean(r.ReadString(), r.ReadBoolean());
			for (int n = r.ReadInt32(); n > 0; n--) s.writeVector2(r.ReadString(), new Vector2(r.ReadSingle(), r.ReadSingle()));
			for (int n = r.ReadInt32(); n > 0; n--) s.writeLong(r.ReadString(), r.ReadInt64());
			// The key comes before the byte count in the file, so it is read first.
			for (int n = r.ReadInt32(); n > 0; n--) { string k = r.ReadString(); s.writeBinary(k, r.ReadBytes(r.ReadInt32())); }
			for (int n = r.ReadInt32(); n > 0; n--) read(r, s.creationChild());
		}
	}
}
