// Stand-in for Google Analytics' plug-in: prints each screen logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen (string title)
	{
		Engine.Print ("screen " + title);
	}
}
