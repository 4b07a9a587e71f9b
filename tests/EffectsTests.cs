using System;
using System.IO;
using GooglePlayGames.Native;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneParts;

public class EffectsTests : Fixture
{
	/// <summary>
	/// Builds the Effects scene. Fixture registers only Menu and Game, so each test that loads this
	/// scene registers it first.
	/// </summary>
	static void Effects()
	{
		Camera cam = MainCamera();
		cam.transform.rotation = Quaternion.Euler(20, 30, 0);
		GameObject p = Obj("P", null, new Vector3(1, 2, 3));
		FloatingEffect f = Obj("Float", p, p.transform.position).AddComponent<FloatingEffect>();
		f.upDown = false;
		f.rightLeft = true;
		f.repeating = false;
		f.frequency = 1;
		Obj("Jump", null, Vector3.up).AddComponent<Jumper>().frequency = 1;
		Obj("Spin").AddComponent<ContinuousRotation>().xRPM = 10;
		Obj("Ball", null, new Vector3(2, 1, 5)).AddComponent<ProjectDown>().projection = Obj("Shadow");
		CameraFacingBillboard b = Obj("Board").AddComponent<CameraFacingBillboard>();
		b.m_Camera = cam;
		b.amActive = true;
		RandomizeActivate.objectToActivate on = new RandomizeActivate.objectToActivate(), off = on;
		on.objeto = Inactive(Obj("On"));
		// Only the on entry gets chances 1; the off entry keeps its default, and the first test
		// expects On to end active and Off inactive.
		on.chances = 1;
		off.objeto = Obj("Off");
		Obj("Rand").AddComponent<RandomizeActivate>().objects = new[] { on, off };
		Rend(Obj("Flash"), "m").gameObject.AddComponent<DamageFlash>();
		Img("Aura", null).gameObject.AddComponent<ShieldEffect>().shieldAuraImage = true;
		Img("Spike", null).gameObject.AddComponent<ShieldEffect>();
		Obj("Doomed").AddComponent<SelfDestruct>().CountDown = 0.5f;
		Obj("Blink").AddComponent<SelfDeactivate>().CountDown = 0.5f;
	}

	/// <summary>
	/// Throws NullReferenceException for a name with no active object, since GameObject.Find then
	/// returns null.
	/// </summary>
	static Transform T(string name) { return GameObject.Find(name).transform; }

	/// <summary>Float, jump, spin, ground projection, billboard and random activation in one scene.</summary>
	[Fact]
	public void MotionEffects_FollowTheirPathsAndComeBack()
	{
		Host.RegisterScene("Effects", Effects);
		Load("Effects", 0.3f);
		Transform p = T("P"), fl = T("Float"), jump = T("Jump"), ball = T("Ball"), shadow = T("Shadow");
		Assert.Equal(1.252f, fl.position.x, 3);
		Assert.Equal(1.63f, jump.position.y, 3);
		// The shadow sits just above the ground under the ball at height 1 and is expected at half
		// scale; once the ball rises to 3 its scale is expected to reach 0.
		Assert.Equal(new Vector3(2, 0.01f, 5), shadow.position);
		Assert.Equal(0.5f, shadow.localScale.x, 4);
		Assert.Equal(90f, shadow.localEulerAngles.x, 2);
		Assert.Equal(Camera.main.transform.forward, T("Board").forward);
		// GameObject.Find skips inactive objects, so these two asserts read the activation states
		// that RandomizeActivate chose.
		Assert.NotNull(GameObject.Find("On"));
		Assert.Null(GameObject.Find("Off"));

		// After P moves, the non-repeating float is expected to sit exactly on P, and the jumper
		// to come back down to its start height of 1.
		p.position = new Vector3(1, 5, 3);
		ball.position = new Vector3(2, 3, 5);
		float lo = 9;
		for (int i = 0; i < 30; i++)
		{
			Host.Frame();
			lo = Math.Min(lo, jump.position.y);
		}
		Assert.Equal(1f, lo, 3);
		Assert.InRange(jump.position.y, 1.58f, 1.68f);
		Assert.Equal(p.position, fl.position);
		Assert.Equal(0f, shadow.localScale.x);
		Assert.Equal(78f, T("Spin").localEulerAngles.x, 1);
		Assert.Empty(Host.errors);
	}

	/// <summary>DamageFlash idles until Flash(), shields spike and fade, countdowns destroy and deactivate.</summary>
	[Fact]
	public void TimedEffects_FlashSpikeAndCountDown()
	{
		Host.RegisterScene("Effects", Effects);
		Load("Effects", 0.4f);
		Material m = Find<Renderer>("Flash").sharedMaterial;
		Image aura = Find<Image>("Aura");
		GameObject spike = GameObject.Find("Spike"), doomed = GameObject.Find("Doomed"), blink = GameObject.Find("Blink");
		Assert.Equal(Color.white, m.color);
		// The aura starts at alpha 0.5; one frame after the spike it is expected at 2/3, then to
		// peak at 1 and fade to 0.2.
		aura.color = new Color(1, 1, 1, 0.5f);
		aura.GetComponent<ShieldEffect>().shieldSpike();
		spike.GetComponent<ShieldEffect>().shieldSpike();
		Find<DamageFlash>("Flash").Flash();
		Host.Frame();
		Assert.Equal(2 / 3f, m.color.g, 3);
		Assert.Equal(2 / 3f, aura.color.a, 3);
		Assert.True(doomed != null && blink.activeSelf);
		float g = 1, a = 0;
		for (int i = 0; i < 15; i++)
		{
			Host.Frame();
			g = Math.Min(g, m.color.g);
			a = Math.Max(a, aura.color.a);
		}
		Assert.Equal(0f, g);
		Assert.Equal(Color.white, m.color);
		Assert.Equal(1f, a, 3);
		Assert.False(spike.activeSelf);
		// Assert.True(x == null) goes through Object's == operator, which treats a destroyed
		// object as null; Assert.Null would see the reference, which is still set.
		Assert.True(doomed == null);
		Assert.False(blink.activeSelf);
		// Reactivating blink is expected to restart its countdown: it stays on at 0.3 s and is off
		// again by 1 s.
		blink.SetActive(true);
		Host.Wait(0.3f);
		Assert.True(blink.activeSelf);
		Host.Wait(0.7f);
		Assert.False(blink.activeSelf);
		Assert.Equal(0.2f, aura.color.a, 3);
		Assert.Empty(Host.errors);
	}

	/// <summary>The menu's title beat, mascot, sky scroll, cloud, flag, house walls and car colour.</summary>
	[Fact]
	public void MenuDecorations_AnimateAndRandomize()
	{
		UnityEngine.Random.seed = 3;
		Load("Menu", 2.5f);
		RandomizeUIImage mascot = Find<RandomizeUIImage>("Mascot");
		Assert.Contains(mascot.GetComponent<Image>().sprite, mascot.images);
		Transform title = T("Title"), cloud = T("Cloud"), flag = T("Flag");
		Assert.Equal(0f, flag.eulerAngles.y);
		float x = cloud.position.x, lo = 9, hi = 0;
		for (int i = 0; i < 30; i++)
		{
			Host.Frame();
			lo = Math.Min(lo, title.localScale.x);
			hi = Math.Max(hi, title.localScale.x);
		}
		Assert.Equal(0.95f, lo, 4);
		Assert.Equal(1.05f, hi, 4);
		Assert.Equal(x + 1.6f, cloud.position.x, 3);
		Assert.Equal(new Vector3(cloud.position.x, 7, 20), cloud.position);
		Assert.True(flag.eulerAngles.y > 0 && flag.eulerAngles.x == 0);

		GameObject sky = GameObject.Find("Sky");
		Material skyMat = sky.GetComponent<Renderer>().sharedMaterial;
		// The sky's texture offset is expected to track Time.time at 0.02 a second while active
		// and to return to 0 once it is deactivated.
		Assert.Equal(Time.time * 0.02f, skyMat.GetTextureOffset("_MainTex").x, 4);
		sky.SetActive(false);
		Assert.Equal(0f, skyMat.GetTextureOffset("_MainTex").x);

		RandomizeMaterial walls = Find<RandomizeMaterial>("House");
		Assert.Same(walls.toApply[0].sharedMaterial, walls.toApply[1].sharedMaterial);
		Assert.Contains(walls.toApply[0].sharedMaterial, walls.randomMaterials);
		Color c = Find<Renderer>("Car").sharedMaterial.color;
		Assert.Equal(1f, Math.Max(c.r, Math.Max(c.g, c.b)));
		Assert.Equal(0f, Math.Min(c.r, Math.Min(c.g, c.b)));
		Assert.Empty(Host.errors);
	}

	/// <summary>Tapping an enemy: flash, hit number, health bar billboard, shadow; its death drops coins; all popups destroy themselves.</summary>
	[Fact]
	public void EnemyHit_ShowsEffectsThatCleanUp()
	{
		Load("Game", 1);
		Assert.True(GameController.instance.levelStarted);
		// Item, shooter and kamikaze spawning is switched off before one pooled enemy is activated
		// by hand.
		EnemySpawnHandler.instance.spawnStuff = EnemySpawnHandler.instance.spawnShooters = EnemySpawnHandler.instance.spawnKamikaze = false;
		GameObject e = EnemyPool.instance.getAvailableEnemy(0);
		e.SetActive(true);
		Host.Frame();
		Vector3 s = Camera.main.WorldToScreenPoint(e.transform.position);
		Host.Tap(s.x, s.y);
		Assert.True(e.GetComponent<Renderer>().sharedMaterial.color.g < 1);
		DamageNumbers n = GameObject.Find("HitNumber(Clone)").GetComponent<DamageNumbers>();
		Assert.Equal("1", n.number.text);
		Assert.True(n.holder.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(Camera.main.transform.forward, e.GetComponentsInChildren<EnemyHealthBar>()[0].transform.forward);
		Assert.Equal(0.01f, e.GetComponent<ProjectDown>().projection.transform.position.y, 4);
		// Two more taps 0.3 s apart make three hits, after which a coin drop labelled x 10 is
		// expected.
		for (int i = 0; i < 2; i++)
		{
			Host.Wait(0.3f);
			Host.Tap(s.x, s.y);
		}
		GameObject drop = GameObject.Find("CoinDrop(Clone)");
		Assert.Equal("x 10", drop.GetComponent<ItemDrop>().amount.text);
		float y = drop.transform.position.y;
		Host.Wait(0.3f);
		Assert.True(drop.transform.position.y > y);
		Host.Wait(1);
		Assert.True(drop == null && n == null);
		Assert.Empty(Host.errors);
	}

	/// <summary>A shake centres on newCamPos, then settles on the rounded resting position; setPosition moves it.</summary>
	[Fact]
	public void CameraShake_AroundRestingPositionThenSettles()
	{
		Load("Game", 1);
		CameraController cc = CameraController.controller;
		Camera cam = Camera.main;
		GameController.instance.newCamPos = new Vector3(0.4f, 2.6f, -9.6f);
		cc.activateShake(0.5f);
		Host.Frame();
		Assert.InRange(cam.transform.position.x, 0.1f, 0.7f);
		Assert.Equal(2.6f, cam.transform.position.y);
		Assert.InRange(cam.transform.position.z, -9.9f, -9.3f);
		Host.Wait(0.6f);
		// Both resting positions asserted match each target component rounded down: (0.4, 2.6,
		// -9.6) gives (0, 2, -10), and (0, 3, 20.4) gives (0, 3, 20).
		Assert.Equal(new Vector3(0, 2, -10), cam.transform.position);
		cc.setPosition(new Vector3(0, 3, 20.4f));
		cc.ActivateEffects();
		Host.Frame();
		// One frame into the effects the field of view is expected at 54, and back at 60 once the
		// 0.6 s wait ends.
		Assert.Equal(54f, cam.fieldOfView, 3);
		Assert.InRange(cam.transform.position.z, 20.1f, 20.7f);
		Host.Wait(0.6f);
		Assert.Equal(60f, cam.fieldOfView);
		Assert.Equal(new Vector3(0, 3, 20), cam.transform.position);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Ease_MapsEndsToEndsAndEaseInOutQuadIsSmootherstep()
	{
		foreach (EaseTransition e in Enum.GetValues(typeof(EaseTransition)))
		{
			Assert.Equal(0f, Easing.Ease(0, e), 5);
			Assert.Equal(1f, Easing.Ease(1, e), 5);
		}
		Assert.Equal(0.5f, Easing.Ease(0.5f, EaseTransition.easeInOut), 5);
		// Smootherstep 6t^5 - 15t^4 + 10t^3 at t = 0.3 is 0.01458 - 0.1215 + 0.27 = 0.16308.
		Assert.Equal(0.16308f, Easing.Ease(0.3f, EaseTransition.easeInOutQuad), 5);
		// An enum value outside the defined ones is expected to give 0.
		Assert.Equal(0f, Easing.Ease(0.5f, (EaseTransition)99));
	}

	[Fact]
	public void JSONArray_LazyCreatorAppendsAndRemoves()
	{
		JSONArray arr = new JSONArray(), a = new JSONArray(), b = new JSONArray(), c = new JSONArray();
		// Reading past the end of an empty array yields a lazy creator and adds nothing, so Count
		// stays 0 until something is assigned through it.
		JSONNode lazy = arr[3];
		Assert.IsType<JSONLazyCreator>(lazy);
		Assert.IsType<JSONLazyCreator>(arr["k"]);
		Assert.Equal(0, arr.Count);
		// Assigning into the lazy node appends a new array to arr; the index and the key
		// assignment both append to it, so a lands at 0 and b at 1.
		lazy[0] = a;
		lazy["k"] = b;
		Assert.Equal(1, arr.Count);
		JSONNode made = arr[0];
		Assert.Same(a, made[0]);
		Assert.Same(b, made[1]);
		arr[7] = c;
		arr["key"] = a;
		Assert.Same(c, arr[1]);
		Assert.Same(a, arr[2]);
		arr[1] = b;
		Assert.Same(b, arr[1]);
		// Removing by an out-of-range index gives null; removing by node takes out that node, so
		// only made is left.
		Assert.Null(arr.Remove(3));
		Assert.Same(b, arr.Remove(1));
		Assert.Same(a, arr.Remove(a));
		Assert.Same(c, arr.Remove(c));
		Assert.Same(made, arr[0]);
		Assert.Equal(1, arr.Count);
	}

	[Fact]
	public void JSONArray_ToStringAndSerialize()
	{
		JSONArray arr = new JSONArray();
		arr.Add("", new JSONArray());
		arr.Add("", new JSONArray());
		Assert.Equal("[ [  ], [  ] ]", arr.ToString());
		// With an indent prefix each element goes on its own line, indented three spaces.
		Assert.Equal("[ \n   [ \n   ], \n   [ \n   ]\n]", arr.ToString(""));
		MemoryStream ms = new MemoryStream();
		arr.Serialize(new BinaryWriter(ms));
		Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0 }, ms.ToArray());
	}

	[Fact]
	public void UnsupportedAppStateClient_ThrowsItsMessage()
	{
		UnsupportedAppStateClient c = new UnsupportedAppStateClient("no saved state");
		Assert.Equal("no saved state", Assert.Throws<NotImplementedException>(() => c.LoadState(0, null)).Message);
		Assert.Equal("no saved state", Assert.Throws<NotImplementedException>(() => c.UpdateState(1, new byte[1], null)).Message);
		Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
	}
}
