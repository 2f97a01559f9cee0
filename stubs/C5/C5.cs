// Stand-in for the C5 collections library (C5.IList<T>, C5.ArrayList<T>), written from this game's calls.
using System.Collections.Generic;

namespace C5
{
	public interface IList<T> : System.Collections.Generic.IList<T>
	{
	}

	public class ArrayList<T> : List<T>, IList<T>
	{
		public void AddAll(IEnumerable<T> items)
		{
			AddRange(items);
		}
	}
}
