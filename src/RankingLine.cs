/*
 * Holds the three text fields that Ranking fills for one row.
 */
using UnityEngine;
using TMPro;

public class RankingLine : MonoBehaviour
{
	public TextMeshPro rankLabel;
	public TextMeshPro nameLabel;
	public TextMeshPro scoreLabel;
}
