namespace Obbelia.SystemProgram
{
	/// <summary>
	/// An object that saves itself into a section named after its type: into the stream itself
	/// when that has no name yet (a section made for it), else into a new child of it. It
	/// restores from the stream when that is its section, else from its first child of its type.
	/// </summary>
	public abstract class IMemberData
	{
		public bool saveData(IStream stream)
		{
			if (stream == null) return false;
			IStream section = stream.isEmpty() ? stream : stream.creationChild();
			section.creation(this);
			return onSaveData(section);
		}

		public bool restoreData(IStream stream)
		{
			if (stream == null) return false;
			if (!stream.isEquals(this))
			{
				IStream[] childs = stream.findChilds(this);
				if (childs.Length == 0) return false;
				stream = childs[0];
			}
			return onRestoreData(stream);
		}

		protected virtual bool onSaveData(IStream stream)
		{
			return true;
		}

		protected virtual bool onRestoreData(IStream stream)
		{
			return true;
		}
	}
}
