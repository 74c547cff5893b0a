// Stand-in for Master Audio: the audio device's part; keeps the bus volumes and the playlist state, and prints each sound.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
	internal static Dictionary<string, float> buses = new Dictionary<string, float> ();

	public static bool PlaylistsMuted { get; set; }

	public static void PlaySound (string sType)
	{
		Engine.Print ("sound " + sType);
	}

	public static void SetBusVolumeByName (string busName, float newVolume)
	{
		buses[busName] = newVolume;
		Engine.Print ("bus " + busName + " " + newVolume);
	}

	public static void FadePlaylistToVolume (float targetVolume, float fadeTime)
	{
		Engine.Print ("playlist volume " + targetVolume);
	}

	public static void TriggerPlaylistClip (string clipName)
	{
		Engine.Print ("music " + clipName);
	}

	public static void StopBus (string busName)
	{
		Engine.Print ("bus " + busName + " stopped");
	}
}
