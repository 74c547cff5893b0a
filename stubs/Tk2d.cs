// Stand-in for 2D Toolkit's sprites: the renderer's part; setting a sprite prints the object's name and the sprite.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color (1, 1, 1);

	public void SetSprite (string spriteName)
	{
		Engine.Print (name + " sprite: " + spriteName);
	}
}

public class tk2dSlicedSprite : MonoBehaviour
{
	public Color color = new Color (1, 1, 1);
}
