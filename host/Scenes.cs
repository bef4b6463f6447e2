using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// Scene building helpers: objects, GUI slots, placeholder art, language packs.
public static partial class Scenes {
	static GameObject prefabs;
	static bool menu;
	static Dictionary<string,int> slots = new Dictionary<string,int>();
	static List<textScaling> labels = new List<textScaling>();

	public static void Build(int n){
		slots.Clear();
		labels.Clear();
		menu = n < 3;
		prefabs = Go("prefabs");
		prefabs.SetActive(false);
		if(n == 0)scene0();
		else if(n == 1)scene1();
		else scene3();
	}

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0){
		GameObject g = new GameObject(name);
		if(parent != null)g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localRotation = Quaternion.identity;
		g.transform.localScale = Vector3.one;
		return g;
	}

	static GameObject Go(string name, GameObject parent, Vector3 p){
		return Go(name, parent, p.x, p.y, p.z);
	}

	static Texture Art(string name){ return new Texture{name = name}; }
	static AudioClip Clip(string name){ return new AudioClip{name = name}; }

	static AudioSource Audio(string name, GameObject parent = null){
		AudioSource a = Go(name, parent).AddComponent<AudioSource>();
		a.clip = Clip(name);
		return a;
	}

	// A GUI element: localScale (0,0,1), the screen rect in pixelInset.
	static GUITexture Tex(string name, GameObject parent, float x, float y, float w, float h){
		GameObject g = Go(name, parent);
		g.transform.localScale = new Vector3(0, 0, 1);
		GUITexture t = g.AddComponent<GUITexture>();
		t.texture = Art(name);
		t.pixelInset = new Rect(x, y, w, h);
		return t;
	}

	// A label; id > 0 (or 0: the code sets the text) gets a textScaling.
	static GUIText L(string name, GameObject parent, int id = -1){
		GameObject g = Go(name, parent);
		g.transform.localScale = new Vector3(0, 0, 1);
		GUIText t = g.AddComponent<GUIText>();
		t.text = "";
		if(id >= 0){
			textScaling s = g.AddComponent<textScaling>();
			s.defaultID = id;
			labels.Add(s);
		}
		return t;
	}

	static textScaling TS(string name, GameObject parent, int id){
		return L(name, parent, id).GetComponent<textScaling>();
	}

	// Each distinct button key its own 80x40 slot: 3 rows at the top, then 3 at the bottom.
	static Rect slot(string key){
		int i;
		if(!slots.TryGetValue(key, out i))slots[key] = i = slots.Count;
		int row = i/10;
		return new Rect(i%10*80 + 2, (row < 3 ? 440 - row*40 : 200 - row*40) + 2, 76, 36);
	}

	// A button named by the id it passes on, with a label of the same name when id >= 0.
	static GameObject Btn(string name, GameObject parent, int id = -1, string key = null){
		Rect r = slot(key ?? name);
		GameObject g = Tex(name, parent, r.x, r.y, r.width, r.height).gameObject;
		GUIText t = id >= 0 ? L(name, g, id) : null;
		if(menu)g.AddComponent<menuButton>().titleText = t;
		else g.AddComponent<guiButtonScript>();
		return g;
	}

	static languangePack[] packs(){
		return new[]{pack("english"), pack("thai")};
	}

	// The chosen language's pack: in Unity the pack assets outlive a scene, here they go with it.
	static languangePack lang(languangePack[] p){
		return p[Mathf.Clamp(initScript.activeLangID, 0, p.Length-1)];
	}

	// KEY=TEXT lines: numeric keys into texts, named keys into the same-named fields.
	static languangePack pack(string name){
		languangePack p = Go(name, prefabs).AddComponent<languangePack>();
		p.flag = Art(name);
		Dictionary<int,string> num = new Dictionary<int,string>();
		int max = 0;
		foreach(string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "lang", name + ".txt"))){
			int e = line.IndexOf('=');
			if(e < 0)continue;
			string k = line.Substring(0, e).Trim(), v = line.Substring(e+1).Replace("\\n", "\n");
			int id;
			if(int.TryParse(k, out id)){
				num[id] = v;
				max = Math.Max(max, id);
			}else{
				FieldInfo f = typeof(languangePack).GetField(k);
				if(f != null)f.SetValue(p, f.FieldType == typeof(bool) ? (object)(v.Trim() == "true") : v);
			}
		}
		p.texts = new string[max+1];
		for(int i = 0; i <= max; i++)p.texts[i] = num.ContainsKey(i) ? num[i] : "";
		return p;
	}
}
