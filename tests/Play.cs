using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program as host/ starts it, on its own PlayerPrefs file (fresh unless given), driven by the
// host's commands. What it prints is kept; a script exception (printed to stderr) fails the test.
public class Play : IDisposable {
	public readonly string prefs = Path.GetTempFileName();
	readonly TextWriter stdout = Console.Out, stderr = Console.Error;
	readonly StringWriter printed = new StringWriter(), errors = new StringWriter();

	public Play(string savedPrefs = ""){
		File.WriteAllText(prefs, savedPrefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Console.SetOut(printed);
		Console.SetError(errors);
		Restart();
	}

	// A returning player (tilt control) past the language screen, at the menu.
	public static Play AtMenu(string savedPrefs = ""){
		Play p = new Play("joystickDefault=1\ninvertY=1\nsensitivity=1\n" + savedPrefs);
		p.Do("tap next");
		return p;
	}

	// A new start of the program on the same PlayerPrefs file.
	public void Restart(){
		Program.Boot();
		UnityEngine.Random.seed = 1;
		Do("wait 1");
	}

	public string Do(params string[] commands){
		string o = "";
		foreach(string c in commands)o = Program.Run(c);
		return o;
	}

	public string Show(){ return Program.Run("show"); }
	public string Printed { get { return printed.ToString(); } }
	public string Saved { get { return File.ReadAllText(prefs); } }

	public void Dispose(){
		Console.SetOut(stdout);
		Console.SetError(stderr);
		File.Delete(prefs);
		Assert.Equal("", errors.ToString());
	}
}
