/*
 * An empty class holding no state, with only a parameterless constructor.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class Stove
	{
		public Stove ()
		{
		}
	}
}
