/*
 * Shows a tip panel in one of two layouts: text only, or an image from Resources/Images with a
 * caption. Each overload hides the other layout's objects first, so switching layouts leaves
 * nothing stale visible.
 */
using UnityEngine;
using TMPro;

public class TipsBehaviour : MonoBehaviour
{
	public TextMeshPro label;
    public Transform assetContainer;
    public SpriteRenderer asset;
    public TextMeshPro assetLabel;

    public Zenrorel.UI.LabelButton button;

	public void Show (string text)
	{
        assetContainer.gameObject.SetActive(false);
        assetLabel.gameObject.SetActive(false);

        label.gameObject.SetActive(true);
		label.text = text;
		gameObject.SetActive (true);
	}

    public void Show(string assetName, string text)
    {
        label.gameObject.SetActive(false);

        assetContainer.gameObject.SetActive(true);
        assetLabel.gameObject.SetActive(true);

        assetLabel.text = text;
        // Resources.Load returns null when no sprite exists at that path, which leaves the
        // renderer blank.
        asset.sprite = Resources.Load<Sprite>("Images/" + assetName);

        gameObject.SetActive(true);
    }
}
