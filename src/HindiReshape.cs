using System;
 
public static class HindiReshape
{
 
	public static string changeHindiGlyph(
			string originalText)
	{


		string text = originalText;
		string[] convertedText = text.Split (' ');
		 

		for (int i=0; i<convertedText.Length; i++) {
			
			if (convertedText [i].Contains ("ि")) {
				
				char[] splitText = convertedText [i].ToCharArray ();
					 
				for (int j=1; j<splitText.Length; j++) 
				{
						// Swaps the sign with the previous code unit: "क" followed by "ि" becomes
						// "ि" followed by "क". Only one unit moves, however long the preceding
						// cluster is.
						if (splitText [j] == '\u093F') {
							splitText [j] = splitText [j-1];
							splitText [j-1] = 'ि';
						}
					
				}
				convertedText [i] = new string (splitText);
			}
			
		}
		originalText = string.Join (" ", convertedText);
		return originalText;
	}
}
