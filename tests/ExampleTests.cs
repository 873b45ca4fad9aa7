/*
 * Runs Program.Main with Console.Out redirected into a StringWriter, put back in finally even if
 * Main throws, then splits what was printed on '\n' and checks the title, world and planet1 lines
 * and Variables.previousScene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests {
	[Fact]
	public void TheExamplePlaysFromTheTitleToPlanetOne () {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Program.Main(); } finally { Console.SetOut(console); }
		string[] screens = output.ToString().Split('\n');
		Assert.StartsWith("[title] Play | Weapon | Setting", screens[0]);
		Assert.StartsWith("[world] Training ---", screens[2]);
		Assert.Equal("title", Variables.previousScene);
		Assert.StartsWith("[planet1] 1 | locked | locked | locked", screens[6]);
		Assert.Empty(Host.Errors);
	}
}
