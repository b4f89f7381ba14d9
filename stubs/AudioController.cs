// Replacement for the audio toolkit's AudioController: keeps which items are playing and each
// category's volume, and prints each call that changes something. Music items play until stopped;
// any other item (a sound effect) counts as playing for one second of game time.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AudioController
{
	// Every item name passed to Play, in order; tests read and clear it.
	public static List<string> played = new List<string>();

	static readonly string[] music = { "MainThemeIntro", "MainThemeLoop", "Mellowtron", "JauntyGumption(slow)", "Silly Fun", "canton_sunflower" };
	static Dictionary<string, float> playing = new Dictionary<string, float>();
	static Dictionary<string, float> volumes = new Dictionary<string, float>();

	public static void Play(string item)
	{
		playing[item] = IsMusic(item) ? float.PositiveInfinity : Time.time + 1f;
		played.Add(item);
		Console.WriteLine("[audio] play " + item);
	}

	public static bool IsPlaying(string item)
	{
		float end;
		return playing.TryGetValue(item, out end) && Time.time < end;
	}

	public static void Stop(string item)
	{
		if (IsPlaying(item))
			Console.WriteLine("[audio] stop " + item);
		playing.Remove(item);
	}

	public static void StopAll()
	{
		foreach (string item in playing.Keys)
			if (IsPlaying(item))
			{
				Console.WriteLine("[audio] stop all");
				break;
			}
		playing.Clear();
	}

	public static void StopMusic()
	{
		foreach (string item in music)
			if (IsPlaying(item))
			{
				Console.WriteLine("[audio] stop music");
				break;
			}
		foreach (string item in music)
			playing.Remove(item);
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		float old;
		if (volumes.TryGetValue(category, out old) && old == volume)
			return;
		volumes[category] = volume;
		Console.WriteLine("[audio] volume " + category + " " + volume.ToString(CultureInfo.InvariantCulture));
	}

	static bool IsMusic(string item)
	{
		return Array.IndexOf(music, item) >= 0;
	}
}
