/*
 * Shifts each character of a string forward by radius places within Constant.RESOURCE, wrapping
 * past the end. getStringCypher passes each character through getCharCypher, and the result is
 * trimmed.
 */
using System;

namespace Core.Security
{
	public class Cypher
	{
		public Cypher (int radius)
		{
		}

		/// <summary>
		/// A radius at or past the table length blanks every character. Spaces, backslashes and
		/// characters outside the table come back unchanged, and a repeated table character shifts
		/// from its first position.
		/// </summary>
		private static string getCharCypher(String res, int radius) {
			String result = res;
			if (radius >= Constant.RESOURCE.Length) {
				return String.Empty;
			}

			if (res.Equals(" ")||res.Equals(@"\")) {
				return res;
			}

			for (int i = 0; i < Constant.RESOURCE.Length; i++) {
				if (ValueOf(Constant.RESOURCE, i).Trim().Equals(res.Trim())) {
					int index = Constant.RESOURCE.IndexOf(res.Trim());
					index = getIndex(index, radius);
					String resultNew = ValueOf(Constant.RESOURCE, index);
					return resultNew;
				}
			}
			return result;
		}

		private static String ValueOf(String res, int index) {
			char[] chs = res.ToCharArray();
			int length = chs.Length;
			if (index < 0 || index >= length) {
				return String.Empty;
			}
			return chs[index] + "";
		}

		/// <summary>
		/// Wraps once: in the 62-character table, index 58 plus radius 6 gives 64, which becomes 2.
		/// </summary>
		private static int getIndex(int index, int radius) {
			index = index + radius;
			if (index >= Constant.RESOURCE.Length) {
				return index - Constant.RESOURCE.Length;
			}
			return index;
		}

		public static String getStringCypher (String resStr, int radius) {
			String result = String.Empty;
			for(int i = 0; i < resStr.Length; i++) {
				result += getCharCypher (ValueOf (resStr, i), radius);
			}
			return result.Trim();
		}
	


		public static int RADIUS_HEADER = 6;
		public static int RADIUS_DATA = 10;
		private static int radius = 6;


	}
}
