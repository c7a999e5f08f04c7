/*
 * Turns Arabic-script text into display forms by table lookup. getCase maps each char from 0x0621
 * to 0x06D3 to a class value in allchar. getShape then picks one of four columns by whether the
 * char joins to its neighbours, and a lam followed by an alef-class letter collapses into a single
 * combined form. reshape and reshape_browser walk text in logical order, while reshape_reverse
 * walks text that is already reversed. All three emit chars in the order they read them, and chars
 * outside the table pass through unchanged.
 */
namespace UnicodeForPersian
{
	/// <summary>
	/// A class for reshaping persian(farsi) and arabic characters. 
	/// </summary>
	public class PersianReshape
	{
		/// <summary>
		/// Class values live in the low four bits of a row's second column. NOTUSED_CHAR (15)
		/// doubles as the mask that extracts them, as in CaseCurrent &amp; NOTUSED_CHAR, while
		/// TASHKEEL and TANWEEN are compared against the whole value because their rows carry no
		/// mask bits.
		/// </summary>
		private const int RIGHT_LEFT_CHAR = 1;
		private const int RIGHT_NOLEFT_CHAR_ALEF = 6;
		private const int RIGHT_NOLEFT_CHAR = 4;
		private const int RIGHT_LEFT_CHAR_LAM = 3;
		private const int TANWEEN = 12;
		private const int TASHKEEL = 10;
		private const int TATWEEL_CHAR = 8;
		private const int NORIGHT_NOLEFT_CHAR = 7;
		private const int NOTUSED_CHAR = 15;
		private const int NOTARABIC_CHAR = 0;
		/// <summary>
		/// RIGHT_LEFT_CHAR_MASK is RIGHT_NOLEFT_CHAR_MASK | LEFT_CHAR_MASK (2048 + 128). In
		/// reshape, a char with the 2048 bit lets the char before it take a joined form (+2 in the
		/// shape index), and a char with the 128 bit makes the char after it take a joined form
		/// (WithoutLeft = 1).
		/// </summary>
		private const int RIGHT_LEFT_CHAR_MASK = 2176;
		private const int RIGHT_NOLEFT_CHAR_MASK = 2048;
		private const int LEFT_CHAR_MASK = 128;
		/// <summary>
		/// One row per code point, starting at 0x0621 and indexed by ch - 0x0621, so the rows must
		/// stay contiguous and in order. Column 0 repeats the code point and column 1 holds the
		/// class. Columns 2 to 5 are the outputs for shape index 0 to 3: unjoined, joined only to
		/// the preceding char, joined only to the following char, and joined to both. In an alef
		/// row, columns 4 and 5 hold the lam-alef combined forms. Rows with class 11 or 14 fall to
		/// the switch default.
		/// </summary>
		static int[][] allchar = new int[][]{

				new int[]{0x0621, NORIGHT_NOLEFT_CHAR, 0xFE80, 0xFE80, 0xFE80, 0xFE80},
				new int[]{0x0622, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR_ALEF, 0xFE81, 0xFE82, 0xFEF5, 0xFEF6},
				new int[]{0x0623, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR_ALEF, 0xFE83, 0xFE84, 0xFEF7, 0xFEF8},
				new int[]{0x0624, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFE85, 0xFE86, 0xFE86, 0xFE86},
				new int[]{0x0625, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR_ALEF, 0xFE87, 0xFE88, 0xFEF9, 0xFEFA},
				new int[]{0x0626, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFE89, 0xFE8A, 0xFE8B, 0xFE8C},
				new int[]{0x0627, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR_ALEF, 0xFE8D, 0xFE8E, 0xFEFB, 0xFEFC},
				new int[]{0x0628, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFE8F, 0xFE90, 0xFE91, 0xFE92},
				new int[]{0x0629, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFE93, 0xFE94, 0xFE94, 0xFE94},
				new int[]{0x062A, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFE95, 0xFE96, 0xFE97, 0xFE98},
				new int[]{0x062B, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFE99, 0xFE9A, 0xFE9B, 0xFE9C},
				new int[]{0x062C, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFE9D, 0xFE9E, 0xFE9F, 0xFEA0},
				new int[]{0x062D, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEA1, 0xFEA2, 0xFEA3, 0xFEA4},
				new int[]{0x062E, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEA5, 0xFEA6, 0xFEA7, 0xFEA8},
				new int[]{0x062F, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFEA9, 0xFEAA, 0xFEAA, 0xFEAA},
				new int[]{0x0630, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFEAB, 0xFEAC, 0xFEAC, 0xFEAC},
				new int[]{0x0631, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFEAD, 0xFEAE, 0xFEAE, 0xFEAE},
				new int[]{0x0632, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFEAF, 0xFEB0, 0xFEB0, 0xFEB0},
				new int[]{0x0633, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEB1, 0xFEB2, 0xFEB3, 0xFEB4},
				new int[]{0x0634, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEB5, 0xFEB6, 0xFEB7, 0xFEB8},
				new int[]{0x0635, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEB9, 0xFEBA, 0xFEBB, 0xFEBC},
				new int[]{0x0636, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEBD, 0xFEBE, 0xFEBF, 0xFEC0},
				new int[]{0x0637, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEC1, 0xFEC2, 0xFEC3, 0xFEC4},
				new int[]{0x0638, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEC5, 0xFEC6, 0xFEC7, 0xFEC8},
				new int[]{0x0639, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEC9, 0xFECA, 0xFECB, 0xFECC},
				new int[]{0x063A, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFECD, 0xFECE, 0xFECF, 0xFED0},
				new int[]{0x063B, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x063C, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x063D, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x063E, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x063F, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0640, RIGHT_LEFT_CHAR_MASK | TATWEEL_CHAR, 0x0640, 0x0640, 0x0640, 0x0640},
				new int[]{0x0641, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFED1, 0xFED2, 0xFED3, 0xFED4},
				new int[]{0x0642, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFED5, 0xFED6, 0xFED7, 0xFED8},
				new int[]{0x0643, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFED9, 0xFEDA, 0xFEDB, 0xFEDC},
				new int[]{0x0644, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR_LAM, 0xFEDD, 0xFEDE, 0xFEDF, 0xFEE0},
				new int[]{0x0645, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEE1, 0xFEE2, 0xFEE3, 0xFEE4},
				new int[]{0x0646, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEE5, 0xFEE6, 0xFEE7, 0xFEE8},
				new int[]{0x0647, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEE9, 0xFEEA, 0xFEEB, 0xFEEC},
				new int[]{0x0648, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFEED, 0xFEEE, 0xFEEE, 0xFEEE},
				new int[]{0x0649, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFEEF, 0xFEF0, 0xFEF0, 0xFEF0},
				new int[]{0x064A, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFEF1, 0xFEF2, 0xFEF3, 0xFEF4},
				new int[]{0x064B, TANWEEN, 0x064B, 0xFE70, 0xFE71, 0xFE70},
				new int[]{0x064C, TANWEEN, 0x064C, 0xFE72, 0xFE72, 0xFE72},
				new int[]{0x064D, TANWEEN, 0x064D, 0xFE74, 0xFE74, 0xFE74},
				new int[]{0x064E, TASHKEEL, 0x064E, 0xFE76, 0xFE77, 0xFE76},
				new int[]{0x064F, TASHKEEL, 0x064F, 0xFE78, 0xFE79, 0xFE78},
				new int[]{0x0650, TASHKEEL, 0x0650, 0xFE7A, 0xFE7B, 0xFE7A},
				new int[]{0x0651, TASHKEEL, 0x0651, 0xFE7C, 0xFE7D, 0xFE7C},
				new int[]{0x0652, TASHKEEL, 0x0652, 0xFE7E, 0xFE7F, 0xFE7E},
				new int[]{0x0653, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0654, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0655, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0656, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0657, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0658, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0659, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x065A, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x065B, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x065C, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x065D, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x065E, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x065F, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0660, 11, 0x0660, 0x0660, 0x0660, 0x0660},
				new int[]{0x0661, 11, 0x0661, 0x0661, 0x0661, 0x0661},
				new int[]{0x0662, 11, 0x0662, 0x0662, 0x0662, 0x0662},
				new int[]{0x0663, 11, 0x0663, 0x0663, 0x0663, 0x0663},
				new int[]{0x0664, 11, 0x0664, 0x0664, 0x0664, 0x0664},
				new int[]{0x0665, 11, 0x0665, 0x0665, 0x0665, 0x0665},
				new int[]{0x0666, 11, 0x0666, 0x0666, 0x0666, 0x0666},
				new int[]{0x0667, 11, 0x0667, 0x0667, 0x0667, 0x0667},
				new int[]{0x0668, 11, 0x0668, 0x0668, 0x0668, 0x0668},
				new int[]{0x0669, 11, 0x0669, 0x0669, 0x0669, 0x0669},
				new int[]{0x066A, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x066B, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x066C, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x066D, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x066E, 14, 0x065E, 0x065E, 0x065E, 0x065E},
				new int[]{0x066F, 14, 0x065F, 0x065F, 0x065F, 0x065F},
				new int[]{0x0670, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0671, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB50, 0xFB51, 0xFB51, 0xFB51},
				new int[]{0x0672, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0673, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0674, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0675, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0676, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0677, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0678, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0679, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB66, 0xFB67, 0xFB68, 0xFB69},
				new int[]{0x067A, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB5E, 0xFB5F, 0xFB60, 0xFB61},
				new int[]{0x067B, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB52, 0xFB53, 0xFB54, 0xFB55},
				new int[]{0x067C, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x067D, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x067E, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB56, 0xFB57, 0xFB58, 0xFB59},
				new int[]{0x067F, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB62, 0xFB63, 0xFB64, 0xFB65},
				new int[]{0x0680, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB5A, 0xFB5B, 0xFB5C, 0xFB5D},
				new int[]{0x0681, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0682, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0683, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB76, 0xFB77, 0xFB78, 0xFB79},
				new int[]{0x0684, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB72, 0xFB73, 0xFB74, 0xFB75},
				new int[]{0x0685, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0686, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB7A, 0xFB7B, 0xFB7C, 0xFB7D},
				new int[]{0x0687, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB7E, 0xFB7F, 0xFB80, 0xFB81},
				new int[]{0x0688, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB88, 0xFB89, 0xFB89, 0xFB89},
				new int[]{0x0689, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x068A, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x068B, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x068C, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB84, 0xFB85, 0xFB85, 0xFB85},
				new int[]{0x068D, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB82, 0xFB83, 0xFB83, 0xFB83},
				new int[]{0x068E, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB86, 0xFB87, 0xFB83, 0xFB83},
				new int[]{0x068F, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0690, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0691, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB8C, 0xFB8D, 0xFB8D, 0xFB8D},
				new int[]{0x0692, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0693, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0694, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0695, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0696, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0697, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x0698, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB8A, 0xFB8B, 0xFB8B, 0xFB8B},
				new int[]{0x0699, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x069A, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x069B, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x069C, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x069D, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x069E, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x069F, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A0, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A1, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A2, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A3, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A4, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB6A, 0xFB6B, 0xFB6C, 0xFB6D},
				new int[]{0x06A5, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A6, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB6E, 0xFB6F, 0xFB70, 0xFB71},
				new int[]{0x06A7, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A8, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06A9, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB8E, 0xFB8F, 0xFB90, 0xFB91},
				new int[]{0x06AA, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06AB, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06AC, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06AD, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFBD3, 0xFBD4, 0xFBD5, 0xFBD6},
				new int[]{0x06AE, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06AF, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB92, 0xFB93, 0xFB94, 0xFB95},
				new int[]{0x06B0, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06B1, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB9A, 0xFB9B, 0xFB9C, 0xFB9D},
				new int[]{0x06B2, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06B3, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFB96, 0xFB97, 0xFB98, 0xFB99},
				new int[]{0x06B4, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06B5, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06B6, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06B7, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06B8, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06B9, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06BA, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFB9E, 0xFB9F, 0xFB9F, 0xFB9F},
				new int[]{0x06BB, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFBA0, 0xFBA1, 0xFBA2, 0xFBA3},
				new int[]{0x06BC, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06BD, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06BE, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFBAA, 0xFBAB, 0xFBAC, 0xFBAD},
				new int[]{0x06BF, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06C0, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBA4, 0xFBA5, 0xFBA5, 0xFBA5},
				new int[]{0x06C1, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFBA6, 0xFBA7, 0xFBA8, 0xFBA9},
				new int[]{0x06C2, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06C3, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06C4, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06C5, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBE0, 0xFBE1, 0xFBE1, 0xFBE1},
				new int[]{0x06C6, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBD9, 0xFBDA, 0xFBDA, 0xFBDA},
				new int[]{0x06C7, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBD7, 0xFBD8, 0xFBD8, 0xFBD8},
				new int[]{0x06C8, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBDB, 0xFBDC, 0xFBDC, 0xFBDC},
				new int[]{0x06C9, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBE2, 0xFBE3, 0xFBE3, 0xFBE3},
				new int[]{0x06CA, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06CB, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBDE, 0xFBDF, 0xFBDF, 0xFBDF},
				new int[]{0x06CC, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFBFC, 0xFBFD, 0xFBFE, 0xFBFF},
				new int[]{0x06CD, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06CE, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06CF, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06D0, RIGHT_LEFT_CHAR_MASK | RIGHT_LEFT_CHAR, 0xFBE4, 0xFBE5, 0xFBE6, 0xFBE7},
				new int[]{0x06D1, NOTUSED_CHAR, 0, 0, 0, 0},
				new int[]{0x06D2, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBAE, 0xFBAF, 0xFBAF, 0xFBAF},
				new int[]{0x06D3, RIGHT_NOLEFT_CHAR_MASK | RIGHT_NOLEFT_CHAR, 0xFBB0, 0xFBB1, 0xFBB1, 0xFBB1}
		};

		/// <summary>
		/// Used for normal reshape
		/// </summary>

		public static string reshape(string Str)
		{
			// One space of padding on each side keeps the lookups before and after the current
			// char inside P0. Spaces read as NOTARABIC_CHAR, so each end of the text behaves like
			// a neighbour that does not join.
			string P0 = " " + Str + " ";
			char Ch, CurrentChar, PreviousChar;
			int Temp;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int I = 0;
			// Str.Length throws NullReferenceException on null. An empty Str skips the loop and
			// returns an empty string.
			int N = Str.Length;
			char R;
			char LastNonTashkil = ' ';


			while (I < N)
			{
				Ch = P0.Substring(I, 1)[0];
				CurrentChar = P0.Substring(I + 1, 1)[0];
				PreviousChar = P0.Substring(I + 2, 1)[0];

				int CaseCurrent = getCase(CurrentChar);
				int CasePrevious = getCase(PreviousChar);
				int CaseCh = getCase(Ch);

				int WithoutLeft = 0;
				// After a mark, the join test uses LastNonTashkil, the char saved when that mark
				// was emitted, so a letter after a mark still joins to the letter before the mark.
				// Only TASHKEEL is swapped here: after a tanween, Ch stays the tanween, whose
				// class has no 128 bit, so WithoutLeft stays 0.
				if (CaseCh == TASHKEEL)
				{
					Ch = LastNonTashkil;
					CaseCh = getCase(Ch);
				}

				if ((CaseCh & LEFT_CHAR_MASK) == LEFT_CHAR_MASK)
				{
					WithoutLeft = 1;
				}


				// The switch masks off the joining bits so that, for example, 2176 | 1 selects
				// RIGHT_LEFT_CHAR.
				switch (CaseCurrent & NOTUSED_CHAR)
				{
					case NOTARABIC_CHAR :
				 	// Chars outside the table and unused rows are copied unchanged and bypass
				 	// getShape.
				 	case NOTUSED_CHAR : 
				 		sb.Append(CurrentChar);
				 		I++;
				 		break;
				 	// These forms never depend on neighbours, so column 2 is always used. Tatweel
				 	// still carries both mask bits, so the letters on either side of it take
				 	// joined forms.
				 	case NORIGHT_NOLEFT_CHAR : 
				 	case TATWEEL_CHAR : 
				 		sb.Append(getShape(CurrentChar, 0));
				 		I++;
				 		break;
				 	case RIGHT_LEFT_CHAR_LAM :
			 		if ((CasePrevious & NOTUSED_CHAR) == RIGHT_NOLEFT_CHAR_ALEF)
			 		{
			 			sb.Append(getShape(PreviousChar, WithoutLeft + 2));
			 			I += 2;
			 		}
			 		else if ((CasePrevious & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
			 		{
			 			sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
			 			I++;
			 		}
			 		else if (CasePrevious == TANWEEN)
			 		{
			 			sb.Append(getShape(CurrentChar, WithoutLeft));
			 			I++;
			 		}
			 		else if (CasePrevious == TASHKEEL)
			 		{
			 			// A following mark is looked past: R is Str[I+2], the char after the mark,
			 			// and it decides the +2. Only one mark is skipped. P0[I+3] stays in range
			 			// because a mark at Str[I+1] implies I+1 <= N-1.
			 			R = P0.Substring(I + 3, 1)[0];
			 			Temp = getCase(R);
			 			if ((Temp & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
			 			{
			 				sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
			 				I++;
			 			}
			 			else
			 			{
			 				sb.Append(getShape(CurrentChar, WithoutLeft));
			 				I++;
			 			}
			 		}
			 		else
			 		{
			 			sb.Append(getShape(CurrentChar, WithoutLeft));
			 			I++;
			 			break;
			 		}
			 		break;
				 	case RIGHT_LEFT_CHAR :
			 		// Same joining rules as for lam, without the alef merge. Example, Str = 0x0628
			 		// 0x0628: at I = 0, Ch is padding and the following char has the 2048 bit,
			 		// giving index 2. At I = 1, Ch has the 128 bit and the following padding has
			 		// no 2048 bit, giving index 1.
			 		if ((CasePrevious & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
			 		{
			 			sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
			 			I++;
			 		}
			 		else if (CasePrevious == TANWEEN)
			 		{
			 			sb.Append(getShape(CurrentChar, WithoutLeft));
			 			I++;
			 		}
			 		else if (CasePrevious == TASHKEEL)
			 		{
			 			R = P0.Substring(I + 3, 1)[0];
			 			Temp = getCase(R);
			 			if ((Temp & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
			 			{
			 				sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
			 				I++;
			 			}
			 			else
			 			{
			 				sb.Append(getShape(CurrentChar, WithoutLeft));
			 				I++;
			 			}
			 		}
			 		else
			 		{
			 			sb.Append(getShape(CurrentChar, WithoutLeft));
			 			I++;
			 			break;
			 		}
			 		break;
				 	case RIGHT_NOLEFT_CHAR_ALEF :
				 	case RIGHT_NOLEFT_CHAR : 
				 		// These letters join only to the char before them, so the index is
				 		// WithoutLeft alone, reading column 2 or 3.
				 		sb.Append(getShape(CurrentChar, WithoutLeft));
				 		I++;
				 		break;
				 	case TASHKEEL : 
				 		// Column 2 of a mark's row holds the mark's own code point, so marks pass
				 		// through unchanged. Ch, already swapped if it was itself a mark, is kept
				 		// in LastNonTashkil for the next round.
				 		sb.Append(getShape(CurrentChar, 0));
				 		I++;
				 		LastNonTashkil = Ch;
				 		break;
				 	case TANWEEN : 
				 		// Same as a mark; saving Ch here lets a mark that follows a tanween look
				 		// back to the letter before it.
				 		sb.Append(getShape(CurrentChar, 0));
				 		I++;
				 		LastNonTashkil = Ch;
				 		break;
				 	default : 
				 		// Rows with class 11 or 14 reach this branch and always emit their column
				 		// 2.
				 		sb.Append(getShape(CurrentChar, 0));
				 		I++;
				 		break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Used if the input string is reversed
		/// </summary>
		public static string reshape_reverse(string Str)
		{
			// Three trailing spaces keep P0[I+3] in range at the last char (I = N-1 reads index
			// N+2 of a string of length N+4). Because the text is already reversed, the neighbours
			// swap roles compared with reshape: the char after the current one decides
			// WithoutLeft, and the char before it decides the +2.
			string P0 = " " + Str + "   ";
			char Ch, CurrentChar, PreviousChar;
			int Temp;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int I = 0;
			int N = Str.Length;
			while (I < N)
			{
				CurrentChar = P0.Substring(I + 2, 1)[0];
				Ch = P0.Substring(I + 1, 1)[0];
				PreviousChar = P0.Substring(I, 1)[0];

				int CaseCurrent = getCase(Ch);
				int CasePrevious = getCase(PreviousChar);
				int CaseCurrent2 = getCase(CurrentChar);

				int WithoutLeft = 0;
				// A mark right after Ch is looked past to Str[I+2] for the WithoutLeft test.
				if (CaseCurrent2 == TASHKEEL)
				{
					CurrentChar = P0.Substring(I + 3, 1)[0];
					CaseCurrent2 = getCase(CurrentChar);
				}

				if ((CaseCurrent2 & LEFT_CHAR_MASK) == LEFT_CHAR_MASK)
				{
					WithoutLeft = 1;
				}

				// The class of Ch, not of CurrentChar, selects the branch in this variant.
				switch (CaseCurrent & NOTUSED_CHAR)
				{
					case NOTARABIC_CHAR :
				 	case NOTUSED_CHAR : 
				 		sb.Append(Ch);
				 		I++;
				 		break;
				 	case NORIGHT_NOLEFT_CHAR : 
				 	case TATWEEL_CHAR : 
				 		sb.Append(getShape(Ch, 0));
				 		I++;
				 		break;
				 	case RIGHT_NOLEFT_CHAR_ALEF : 
				 		if ((CaseCurrent2 & NOTUSED_CHAR) == RIGHT_LEFT_CHAR_LAM)
				 		{
				 			CurrentChar = P0.Substring(I + 3, 1)[0];
				 			CaseCurrent2 = getCase(CurrentChar);
				 			WithoutLeft = 0;
				 			if ((CaseCurrent2 & LEFT_CHAR_MASK) == LEFT_CHAR_MASK)
				 			{
				 				WithoutLeft = 1;
				 			}
				 			sb.Append(getShape(Ch, WithoutLeft + 2));
				 			I += 2;
				 		}
				 		else
				 		{
				 			sb.Append(getShape(Ch, WithoutLeft));
				 			I++;
				 			break;
				 		}
				 		break;
				 	case RIGHT_LEFT_CHAR :
				 	case RIGHT_LEFT_CHAR_LAM :
			 		// Lam shares this branch because its merge with alef is handled from the alef
			 		// side. The char before Ch having the 2048 bit adds 2.
			 		if ((CasePrevious & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
			 		{
			 			sb.Append(getShape(Ch, 2 + WithoutLeft));
			 			I++;
			 		}
			 		else if (CasePrevious == TANWEEN)
			 		{
			 			sb.Append(getShape(Ch, WithoutLeft));
			 			I++;
			 		}
			 		else if (CasePrevious == TASHKEEL)
			 		{
			 			CurrentChar = P0.Substring(I + 3, 1)[0];
			 			Temp = getCase(CurrentChar);
			 			if ((Temp & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
			 			{
			 				sb.Append(getShape(Ch, 2 + WithoutLeft));
			 				I++;
			 			}
			 			else
			 			{
			 				sb.Append(getShape(Ch, WithoutLeft));
			 				I++;
			 			}
			 		}
			 		else
			 		{
			 			sb.Append(getShape(Ch, WithoutLeft));
			 			I++;
			 			break;
			 		}
			 		break;
				 	// Only alef-class rows are merged, so other backward-only letters use index 0
				 	// or 1 from WithoutLeft.
				 	case RIGHT_NOLEFT_CHAR : 
				 		sb.Append(getShape(Ch, WithoutLeft));
				 		I++;
				 		break;
				 	case TASHKEEL : 
				 		// No LastNonTashkil is kept in this variant, so the only mark handling is
				 		// the one-char skip when WithoutLeft is computed.
				 		sb.Append(getShape(Ch, 0));
				 		I++;
				 		break;
				 	case TANWEEN : 
				 		sb.Append(getShape(Ch, 0));
				 		I++;
				 		break;
				 	default :
				 		sb.Append(getShape(Ch, 0));
				 		I++;
				 		break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Used for reshaping in mozilla
		/// </summary>
		public static string reshape_browser(string Str)
		{
			// The walk is the same as reshape, with one extra rule: code point 0x060C, which lies
			// below the table's range, is emitted as an ASCII comma.
			string P0 = " " + Str + " ";
			char Ch, CurrentChar, PreviousChar;
			int Temp;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int I = 0;
			int N = Str.Length;
			char R;
			char LastNonTashkil = ' ';


			while (I < N)
			{
				Ch = P0.Substring(I, 1)[0];
				CurrentChar = P0.Substring(I + 1, 1)[0];
				PreviousChar = P0.Substring(I + 2, 1)[0];

				int CaseCurrent = getCase(CurrentChar);
				int CasePrevious = getCase(PreviousChar);
				int CaseCh = getCase(Ch);

				// This check comes before any shaping and leaves LastNonTashkil untouched. In the
				// next round the comma is Ch and has no 128 bit, so the following letter does not
				// join toward it.
				if (CurrentChar == 0x060C)
				{
					sb.Append(',');
					I++;
				}
				else
				{
					int WithoutLeft = 0;
					if (CaseCh == TASHKEEL)
					{
						Ch = LastNonTashkil;
						CaseCh = getCase(Ch);
					}

					if ((CaseCh & LEFT_CHAR_MASK) == LEFT_CHAR_MASK)
					{
						WithoutLeft = 1;
					}


					switch (CaseCurrent & NOTUSED_CHAR)
					{
						case NOTARABIC_CHAR :
					 	case NOTUSED_CHAR : 
					 		sb.Append(CurrentChar);
					 		I++;
					 		break;
					 	// Split into two cases, but both emit column 2, as reshape does.
					 	case NORIGHT_NOLEFT_CHAR : 
					 		sb.Append(getShape(CurrentChar, 0));
					 		I++;
					 		break;
					 	case TATWEEL_CHAR : 
					 		sb.Append(getShape(CurrentChar, 0));
					 		I++;
					 		break;
					 	case RIGHT_LEFT_CHAR_LAM :
				 		// A lam before an alef-class letter merges with it exactly as in reshape,
				 		// consuming both chars.
				 		if ((CasePrevious & NOTUSED_CHAR) == RIGHT_NOLEFT_CHAR_ALEF)
				 		{
				 			sb.Append(getShape(PreviousChar, WithoutLeft + 2));
				 			I += 2;
				 		}
				 		else if ((CasePrevious & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
				 		{
				 			sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
				 			I++;
				 		}
				 		else if (CasePrevious == TANWEEN)
				 		{
				 			sb.Append(getShape(CurrentChar, WithoutLeft));
				 			I++;
				 		}
				 		else if (CasePrevious == TASHKEEL)
				 		{
				 			R = P0.Substring(I + 3, 1)[0];
				 			Temp = getCase(R);
				 			if ((Temp & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
				 			{
				 				sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
				 				I++;
				 			}
				 			else
				 			{
				 				sb.Append(getShape(CurrentChar, WithoutLeft));
				 				I++;
				 			}
				 		}
				 		else
				 		{
				 			sb.Append(getShape(CurrentChar, WithoutLeft));
				 			I++;
				 			break;
				 		}
				 		break;
					 	case RIGHT_LEFT_CHAR :
				 		if ((CasePrevious & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
				 		{
				 			sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
				 			I++;
				 		}
				 		else if (CasePrevious == TANWEEN)
				 		{
				 			sb.Append(getShape(CurrentChar, WithoutLeft));
				 			I++;
				 		}
				 		else if (CasePrevious == TASHKEEL)
				 		{
				 			// As in reshape, a following mark is looked past to Str[I+2], the char
				 			// after it.
				 			R = P0.Substring(I + 3, 1)[0];
				 			Temp = getCase(R);
				 			if ((Temp & RIGHT_NOLEFT_CHAR_MASK) == RIGHT_NOLEFT_CHAR_MASK)
				 			{
				 				sb.Append(getShape(CurrentChar, 2 + WithoutLeft));
				 				I++;
				 			}
				 			else
				 			{
				 				sb.Append(getShape(CurrentChar, WithoutLeft));
				 				I++;
				 			}
				 		}
				 		else
				 		{
				 			sb.Append(getShape(CurrentChar, WithoutLeft));
				 			I++;
				 			break;
				 		}
				 		break;
					 	case RIGHT_NOLEFT_CHAR_ALEF :
					 	case RIGHT_NOLEFT_CHAR : 
					 		sb.Append(getShape(CurrentChar, WithoutLeft));
					 		I++;
					 		break;
					 	case TASHKEEL : 
					 		sb.Append(getShape(CurrentChar, 0));
					 		I++;
					 		// Keeps the char before this mark so the next letter can look back
					 		// past it, as in reshape.
					 		LastNonTashkil = Ch;
					 		break;
					 	case TANWEEN : 
					 		sb.Append(getShape(CurrentChar, 0));
					 		I++;
					 		LastNonTashkil = Ch;
					 		break;
					 	default : 
					 		sb.Append(getShape(CurrentChar, 0));
					 		I++;
					 		break;
					}
				}
			}
			return sb.ToString();
		}

		//-------------------------------------Private--------------------------------------
		private static int getCase(char ch)
		{
			// Everything below 0x0621 or above 0x06D3 is NOTARABIC_CHAR, including the padding
			// spaces, which is why text ends never count as joining neighbours.
			if (ch < 0x0621 || ch > 0x06D3)
			{
				return NOTARABIC_CHAR;
			}
			else
			{
				// Returns the raw value with its mask bits, leaving callers to mask it or compare
				// the whole value as each test needs.
				return allchar[ch - 0x0621][1];
			}
		}

		private static char getShape(char ch, int which_shape)
		{
			// There is no range check. Callers pass only chars that getCase found in the table,
			// with which_shape from 0 to 3, which maps to columns 2 to 5.
			return (char)allchar[ch - 0x0621][2 + which_shape];
		}
	}

}
