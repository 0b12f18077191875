using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// the engine's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// runs the example's start and steps with its output captured
static class Play
{
	static StringWriter output;

	public static string Output { get { return output.ToString(); } }

	public static void Start(params string[] args)
	{
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start(args);
	}

	public static string Step(string line) { return Host.Step(line); }

	public static int Count(string text) { return Regex.Matches(Output, Regex.Escape(text)).Count; }

	// the numbers in parentheses after a name in a status line: "pos (0.00, 1.00, 3.00)"
	public static float[] Vector(string status, string name)
	{
		return Regex.Match(status, name + @" \(([^)]*)\)").Groups[1].Value.Split(", ").Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
	}
}
