// Shared test helper: starts a level through the example's host and captures what it prints.
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected StringWriter output = new StringWriter();

	protected void Start(int level)
	{
		Engine.Out = output;
		Host.Start(level);
	}

	// Runs a typed command and returns what it printed.
	protected string Do(string command)
	{
		int from = output.GetStringBuilder().Length;
		Host.Exec(command);
		return output.ToString().Substring(from);
	}

	protected static GameObject Named(string name) { return Engine.Named(name); }
	protected static GameObject Drone { get { return Named("Drone"); } }

	// Puts the drone at a point, at rest.
	protected static void PutDrone(Vector3 p)
	{
		Drone.transform.position = p;
		Drone.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	// How many whole lines of the text read exactly so.
	protected static int Count(string text, string line) { return Regex.Matches(text, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count; }
	protected static T Script<T>(string name) where T : Component { return Engine.Named(name).GetComponent<T>(); }
}
