/*
 * Shows a count in a TextMesh. ReduceAmount parses the current text as an integer and writes it
 * back one lower.
 */
using UnityEngine;

public class PowerUpSymbol : MonoBehaviour
{
		public Transform powerUpPrefab;
	
		public TextMesh textMesh;

		public void SetText (string text)
		{
				textMesh.text = text;
		}

		public void ReduceAmount ()
		{
				textMesh.text = (int.Parse (textMesh.text) - 1).ToString ();
		}

}
