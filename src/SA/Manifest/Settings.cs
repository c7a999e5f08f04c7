/*
 * Holds the version number as a compile-time string constant.
 */
namespace SA.Manifest
{
	
	public class Settings
	{
		
		public const string VERSION_NUMBER = "2.2";
		
	}

}
