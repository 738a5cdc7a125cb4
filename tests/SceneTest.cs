using System;
using System.IO;
using RALTADOR.ExtendedLibrary;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with what the player logs captured.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(log);
		Application.LoadLevel("test");
		Player.Frame();
		Player.quit = false;
	}

	protected static GameObject Make(string name = "object", Transform parent = null)
	{
		GameObject go = new GameObject { name = name };
		go.transform.parent = parent;
		return go;
	}

	protected static void Run(float seconds)
	{
		float end = Time.time + seconds;
		while (Time.time < end) Player.Frame();
	}

	/// <summary>
	/// Polls the check every frame; each result shows (true) or hides (false) the target.
	/// </summary>
	protected static T Showing<T>(T check, GameObject target) where T : CheckBase
	{
		check.checkWhen = CheckBase.CheckWhen.Continuous;
		check.actionWhen = CheckBase.ActionWhen.Continuous;
		check.whenTrue = CheckBase.ActivationType.Activate;
		check.objectTrue = target;
		check.whenFalse = CheckBase.ActivationType.Deactivate;
		check.objectFalse = target;
		return check;
	}
}

/// <summary>
/// Counts the Ping messages it receives.
/// </summary>
public class Recorder : MonoBehaviour
{
	public int pings;

	void Ping()
	{
		pings++;
	}
}
