namespace Obbelia.SystemProgram
{
	/// <summary>
	/// An object that saves itself into a child section of a stream, named after its type, and
	/// restores itself from the child of that name (or from the stream itself when the stream is
	/// already its section, as AFactoryStream hands it over).
	/// </summary>
	public abstract class IMemberData
	{
		public bool saveData(IStream stream)
		{
			if (stream == null) return false;
			IStream child = stream.creationChild();
			child.creation(this);
			return onSaveData(child);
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
