/*
 * An empty class with only a parameterless constructor; it holds no state.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class TapObjectOffset
	{
		public TapObjectOffset ()
		{
		}
	}
}
