/*
 * Logs each non-newline character and its uppercase form as quoted four-digit hex names, so 'a'
 * adds "uni0061","uni0041",.
 */
using UnityEngine;

public class PrintUnicodes : MonoBehaviour {
	public string unicodeStr;

	void Start() {
		string s = "(";

		for (int i = 0; i < unicodeStr.Length; i++) {
			char c = unicodeStr[i];
			if (c == '\n')
				continue;

			string str = ((int)c).ToString("X");
			while (str.Length < 4) {
				str = "0" + str;
			}
			s += '"' + "uni" + str + '"' + ",";

			c = char.ToUpper(c);
			str = ((int)c).ToString("X");
			while (str.Length < 4) {
				str = "0" + str;
			}
			s += '"' + "uni" + str + '"' + ",";
		}


		print(s);
	}
}
