// Stand-in for TextMesh Pro: the renderer's part; setting a text prints the object's name and the text.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		string current;

		public string text
		{
			get { return current; }
			set { current = value; Engine.Print (name + ": " + value); }
		}
	}
}
