/*
 * Base element holding an internal index, -1 until set; compareTo returns 0 unless overridden.
 */
namespace Obbelia.Collections
{
	public class AElementConstLength
	{

		internal int _index {
			get{ return m_index; }
			set{ m_index = value;
			}
		}
		public virtual int compareTo (AElementConstLength obj){
			return 0;
		}

		private int m_index = -1;
	}

}
