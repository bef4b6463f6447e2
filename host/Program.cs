/*
 * Runs the game headless from typed commands. Boot restarts every static as if in a fresh process
 * and then loads scene 0 through Scenes.Build. Main reads one line at a time and passes it to Run.
 * Run turns each command into settings on Input plus a number of Engine.Frame calls, and returns
 * text to print. find resolves a button name to the first active GUITexture with that name.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The start: Unity's part. Builds the scenes and runs frames from typed commands.
public static class Program {
	/// <summary>
	/// unsafe is needed here to call an initializer through a function pointer.
	/// </summary>
	public static unsafe void Boot(){
		// As a new process: every static back to its default, then each type's static initializer.
		// TypeInitializer.Invoke runs an initializer only once, so its body is called directly.
		for(int pass = 0; pass < 2; pass++)
			foreach(Assembly a in new[]{typeof(Main).Assembly, typeof(GameObject).Assembly})
				foreach(Type t in a.GetTypes()){
					// Open generic types are skipped, since their static fields cannot be set
					// through reflection.
					if(t.IsGenericTypeDefinition)continue;
					if(pass == 0){
						// Pass 0 clears fields that are neither const nor readonly on every type
						// before pass 1 runs any initializer, so no initializer reads a value left
						// over from a previous run.
						foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if(!f.IsLiteral && !f.IsInitOnly)f.SetValue(null, null);
					}else if(t.TypeInitializer != null)((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
				}
		// Invariant culture makes the float.Parse calls in drag and tilt read '.' as the decimal
		// point.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadScene(0);
	}

	static void frames(int n){
		for(int i = 0; i < n && !Engine.quit; i++)Engine.Frame();
	}

	static void press(Vector3 pos){
		// The position and the held flag are set before the frame runs, so the press begins on
		// that frame.
		Input.mousePosition = pos;
		Input.mouseHeld = true;
		frames(1);
	}

	public static string Run(string line){
		line = line.Trim();
		int sp = line.IndexOf(' ');
		// Only the first space splits the line, so "tap next level" gives cmd tap and arg "next
		// level". find receives the whole arg, while n is ["next","level"].
		string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp+1).Trim();
		string[] n = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try{
			switch(cmd){
			case "tap":
			case "hold":
				GUITexture g = find(arg);
				if(g == null)return "error: no visible " + arg;
				// the centre of its screen rect (the scale terms cancel)
				Vector3 c = g.transform.position;
				Rect r = g.pixelInset;
				// For example, position (0.5,0.5) with inset (-100,-60,200,120) on an 800x480
				// screen gives (400,240).
				press(new Vector3(c.x*Screen.width + r.x + r.width/2, c.y*Screen.height + r.y + r.height/2, 0));
				if(cmd == "tap"){
					Input.mouseHeld = false;
					frames(1);
				}
				return "";
			case "release":
				Input.mouseHeld = false;
				frames(1);
				return "";
			case "drag":
				float dx = float.Parse(n[0]), dy = float.Parse(n[1]);
				Vector3 p = new Vector3(Screen.width/2, Screen.height/2, 0);
				press(p);
				// The drag moves in fifths from the screen centre: "drag 100 0" moves x by +20,
				// +40 and so on up to +100, one frame per step, and then releases.
				for(int i = 1; i <= 5; i++){
					Input.mousePosition = p + new Vector3(dx*i/5, dy*i/5, 0);
					frames(1);
				}
				Input.mouseHeld = false;
				frames(1);
				return "";
			case "tilt":
				// No frame runs here, so the new tilt is first read on the next command that steps
				// frames.
				Input.acceleration = new Vector3(float.Parse(n[0]), float.Parse(n[1]), float.Parse(n[2]));
				return "";
			case "key":
				KeyCode k;
				// IsDefined rejects numeric strings such as "9999", which TryParse accepts even
				// though they name no key.
				if(!Enum.TryParse(arg, true, out k) || !Enum.IsDefined(k))return "error: no key " + arg;
				Input.PressKey(k);
				frames(1);
				return "";
			case "wait":
				frames(int.Parse(n[0]));
				return "";
			case "show":
				return Engine.Screen();
			case "quit":
			// Main stops on a quit line before calling Run, so here quit, like an empty line, just
			// does nothing.
			case "":
				return "";
			}
		}catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException){
			return "error: bad numbers in " + line;
		}
		return "error: unknown command " + cmd;
	}

	static GUITexture find(string name){
		foreach(GameObject o in Engine.objects)
			if(o.name == name && o.activeInHierarchy && o.GetComponent<GUITexture>() != null)return o.GetComponent<GUITexture>();
		return null;
	}

	static void Main(){
		Boot();
		string line;
		// The loop ends on Engine.quit, at the end of input, or on a quit line.
		while(!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"){
			string o;
			try{
				o = Run(line);
			}catch(Exception e){
				o = "error: " + e;
			}
			if(o.Length > 0)Console.WriteLine(o.TrimEnd('\n'));
		}
	}
}
