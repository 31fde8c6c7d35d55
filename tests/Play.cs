// Shared test helper: starts a level through the example's host and captures what it prints.
using System.IO;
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
	protected static T Script<T>(string name) where T : Component { return Engine.Named(name).GetComponent<T>(); }
}
