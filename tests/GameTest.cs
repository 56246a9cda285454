/*
 * Gives each test its own temporary prefs file and sends Console output into Output. It then
 * starts the game and plays one second before the test body, and Dispose puts the console back and
 * deletes the file. Parallel runs are turned off because Console.Out and the game's static state
 * are shared by the whole process. The helpers find active objects by name and read their text,
 * sprite or music.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start command does, with a fresh prefs file, and plays it by the
/// player's own commands. What the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// GetTempFileName creates an empty file, so every stored setting starts out unset.
	/// </summary>
	protected readonly string PrefsFile = Path.GetTempFileName ();
	protected readonly StringWriter Output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		Console.SetOut (Output);
		Player.Start (PrefsFile);
		Player.Wait (1);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		File.Delete (PrefsFile);
	}

	protected static void Play (params string[] lines)
	{
		foreach (string line in lines) {
			Player.Run (line);
		}
	}

	protected static GameObject Shown (string name)
	{
		// Returns null when no active object has the name, so TextOf, Sprite and Music throw for
		// hidden objects.
		return Host.Objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
	}

	protected static string TextOf (string name)
	{
		return Shown (name).GetComponent<Text> ().text;
	}

	protected static string Sprite (string name)
	{
		return Shown (name).GetComponent<Image> ().overrideSprite.name;
	}

	protected static string Music ()
	{
		AudioSource music = Shown ("ADM").GetComponent<AudioSource> ();
		return music.isPlaying ? music.clip.name : "off";
	}

	protected int Count (string printed)
	{
		// Counts output lines containing the text, not the number of times it occurs.
		return Output.ToString ().Split ('\n').Count (line => line.Contains (printed));
	}

	protected static void EnterPin (params int[] digits)
	{
		foreach (int digit in digits) {
			Player.Run ("Keypad AddDigit " + digit);
		}
		Player.Run ("Keypad Enter");
	}

	protected static void InsertCardAndPin ()
	{
		Play ("MainMenuPanel Play", "LevelSelectionPanel Withdraw", "WithdrawPanel OnCardTap", "wait 2", "WithdrawPanel ShowKeypad");
		EnterPin (1, 1, 1, 1);
	}
}
