using System.Globalization;
using UnityEngine;

// Humans, missions and the levels made of them.
public static partial class Scenes {
	// name, field, x, y, then a sphere's radius or a box's size.
	static readonly string[] boneTable = {
		"nut mainRoot 0 1 .34 .2 .22", "spine1 spine 0 1.28 .4 .44 .2", "head head 0 1.7 .15",
		"left_thigh leftHip -.11 .7 .15 .4 .15", "left_shin leftLeg -.11 .27 .12 .44 .12",
		"right_thigh rightHip .11 .7 .15 .4 .15", "right_shin rightLeg .11 .27 .12 .44 .12",
		"left_bicep leftShoulder -.3 1.38 .12 .3 .12", "left_forearm leftArm -.3 1.05 .1 .34 .1",
		"right_bicep rightShoulder .3 1.38 .12 .3 .12", "right_forearm rightArm .3 1.05 .1 .34 .1"};
	static bulletEnemyScript enemyBullet;
	static Vector3 spot;

	static float F(string s){ return float.Parse(s, CultureInfo.InvariantCulture); }

	// The bones of a human (solid) or a ragdoll (each a body, smaller so they do not overlap).
	static void bones(Component owner, bool rag){
		float k = rag ? 0.8f : 1;
		foreach(string row in boneTable){
			string[] c = row.Split(' ');
			GameObject g = Go(c[0], owner.gameObject, F(c[2]), F(c[3]), 0);
			if(c.Length == 5)g.AddComponent<SphereCollider>().radius = F(c[4])*k;
			else g.AddComponent<BoxCollider>().size = new Vector3(F(c[4]), F(c[5]), F(c[6]))*k;
			if(rag){
				g.tag = "ragdoll";
				g.AddComponent<Rigidbody>();
			}
			owner.GetType().GetField(c[1]).SetValue(owner, g);
		}
	}

	static humanScript human(GameObject parent, int ai, float x, float z, waypoint[] patrol = null, waypoint[] hide = null){
		GameObject g = Go(ai == 0 ? "enemy" : ai == 1 ? "hostage" : "civilian", parent, x, 0, z);
		g.tag = "enemy";
		humanScript h = g.AddComponent<humanScript>();
		h.AI = ai;
		h.anim = g.AddComponent<Animator>();
		h.anim.AddClipEvent("isShoot", "shootFired", 30, true);
		g.AddComponent<SkinnedMeshRenderer>();
		g.AddComponent<Rigidbody>().isKinematic = true;
		SphereCollider t = g.AddComponent<SphereCollider>();
		t.isTrigger = true;
		t.radius = 3;
		t.center = new Vector3(0, 1, 0);
		bones(h, false);
		h.muzzle = muzzle(g, new Vector3(0.3f, 1.3f, 0.5f));
		h.bullet = enemyBullet;
		h.patrolPoints = patrol ?? new waypoint[0];
		h.hidePoint = hide ?? new waypoint[0];
		g.transform.LookAt(new Vector3(spot.x, 0, spot.z));
		return h;
	}

	static waypoint[] wp(missionScript m, params float[] xz){
		waypoint[] w = new waypoint[xz.Length/2];
		for(int i = 0; i < w.Length; i++)w[i] = Go("waypoint", m.gameObject, xz[i*2], 0, xz[i*2+1]).AddComponent<waypoint>();
		return w;
	}

	// An inactive mission whose sniper spot, 30 units back and 6 up, looks at the head of an enemy at (x,z).
	static missionScript mission(string name, float x, float z){
		GameObject g = Go(name, prefabs);
		g.SetActive(false);
		missionScript m = g.AddComponent<missionScript>();
		spot = new Vector3(x, 6, z - 30);
		m.sniperPosition = Go("sniper_spot", g, spot);
		m.sniperPosition.transform.rotation = Quaternion.LookRotation(new Vector3(0, 1.7f - 6, 30));
		return m;
	}

	static void levels(Main main){
		enemyBullet = Go("enemy_bullet", prefabs).AddComponent<bulletEnemyScript>();
		missionScript t = mission("mission_tutorial", 0, 0);
		human(t.gameObject, 0, 0, 0).tutorial = true;
		human(t.gameObject, 2, 20, 10, wp(t, 20, 10, 24, 14));
		// Stands and shoots at once; a hostage well apart.
		missionScript a = mission("mission_shoot", 100, 0);
		human(a.gameObject, 0, 100, 0).forceAlert = true;
		human(a.gameObject, 1, 118, 8, wp(a, 118, 8, 118, 14));
		// Patrols and hide points; a civilian well apart.
		missionScript b = mission("mission_patrol", 0, 100);
		human(b.gameObject, 0, 0, 100, null, wp(b, -4, 108, 2, 110));
		human(b.gameObject, 0, 6, 104, wp(b, 6, 104, 10, 100), wp(b, 8, 112));
		human(b.gameObject, 2, -22, 96, wp(b, -22, 96, -25, 92));
		// Alerting or hitting the hostage calls in a reinforcement (an enemy's last kill would call it into the next mission).
		missionScript c = mission("mission_spawner", 100, 100);
		spawner s = Go("spawner", c.gameObject).AddComponent<spawner>();
		s.reinforcements = new[]{human(s.gameObject, 0, 108, 112, null, wp(c, 110, 116)).gameObject};
		s.reinforcements[0].SetActive(false);
		human(c.gameObject, 0, 100, 100, null, wp(c, 96, 110));
		human(c.gameObject, 0, 94, 104, wp(c, 94, 104, 90, 100), wp(c, 92, 112));
		human(c.gameObject, 1, 115, 96).spawnerActivated = s;

		missionScript[] pool = main.missions = new[]{a, b, c};
		main.levelTutorial = new[]{t};
		// Missions taken in turn, so two in a row never share a spot.
		int k = 0;
		for(int n = 1; n <= 20; n++){
			missionScript[] l = new missionScript[n == 1 ? 1 : 2 + n%2];
			for(int i = 0; i < l.Length; i++)l[i] = pool[k++%3];
			typeof(Main).GetField("level" + n).SetValue(main, l);
		}
	}
}
