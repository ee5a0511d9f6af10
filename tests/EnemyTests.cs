/*
 * Each enemy behaviour is built on an inactive object, in the order a level prefab holds it, its
 * serialized fields are filled by reflection, and then it is shown and stepped frame by frame
 * through the shared scene. The checks cover position, facing, sprite frames and which colliders
 * are on. The images are PNG headers that carry only a width and height, enough for sprite size,
 * pivot and frame order. Tests that loop over several enemy types call Host.Clear between builds,
 * so each one starts from an empty scene.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>
	/// The start of a PNG image of that size: the signature and the IHDR chunk.
	/// </summary>
	static TextAsset Png (int width, int height)
	{
		// 33 bytes: the 16 fixed bytes copied next, then width and height as big-endian 32-bit
		// integers at offsets 16 and 20, with the last nine bytes left zero.
		byte[] png = new byte[33];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo (png, 0);
		BinaryPrimitives.WriteInt32BigEndian (png.AsSpan (16), width);
		BinaryPrimitives.WriteInt32BigEndian (png.AsSpan (20), height);
		return new TextAsset (png);
	}

	/// <summary>
	/// Each image comes from its own call to Png, so no two assets share a byte array.
	/// </summary>
	static TextAsset[] Pngs (int count, int size = 16)
	{
		TextAsset[] images = new TextAsset[count];
		for (int i = 0; i < count; i++) {
			images [i] = Png (size, size);
		}
		return images;
	}

	/// <summary>
	/// An enemy as a level holds it: the SpriteRenderer with its first sprite, then its colliders,
	/// then the behaviour with its serialized fields, shown once built.
	/// </summary>
	static T Enemy<T> (Action<GameObject> colliders, params (string, object)[] fields) where T : MonoBehaviour, new()
	{
		// The object starts inactive so nothing wakes before the renderer, the colliders and the
		// fields are in place; SetActive(true) at the end is what wakes it.
		GameObject go = Make (typeof (T).Name, null, false);
		// The name "still" matches no attack or open frame that the checks look for, so a frame
		// that shows it expects every collider off.
		go.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "still" };
		// A null callback means no colliders. Otherwise they are added before the behaviour is
		// attached.
		colliders?.Invoke (go);
		T enemy = go.AddComponent<T> ();
		// Set looks up each name through the base types as well, so fields declared on a base
		// class can be set here too.
		foreach ((string field, object value) in fields) {
			Set (enemy, field, value);
		}
		go.SetActive (true);
		return enemy;
	}

	/// <summary>
	/// Default boxes are 1×1 and centred on the object. The UFO test reads their enabled flags by
	/// index.
	/// </summary>
	static void Boxes (GameObject go, int count)
	{
		for (int i = 0; i < count; i++) {
			go.AddComponent<BoxCollider2D> ();
		}
	}

	/// <summary>
	/// The four polygons have no points. Collider i is expected on only while sprite "attack"+i is
	/// shown.
	/// </summary>
	static void Polygons (GameObject go)
	{
		for (int i = 0; i < 4; i++) {
			go.AddComponent<PolygonCollider2D> ();
		}
	}

	/// <summary>
	/// Runs frames until the game time reaches seconds.
	/// </summary>
	static void RunTo (float seconds)
	{
		// Frames run whole, so Time.time can overshoot seconds by up to a frame. The chosen times
		// leave room for that.
		while (Time.time < seconds) {
			Host.Frame ();
		}
	}

	/// <summary>
	/// Runs frames for seconds; after each, checks the colliders against the frame that its Update
	/// saw, the one shown when the frame began.
	/// </summary>
	static void EachFrame (MonoBehaviour enemy, float seconds, Action<string, bool[]> check)
	{
		SpriteRenderer renderer = enemy.GetComponent<SpriteRenderer> ();
		// Fetched once, before the loop; check receives the enabled flags in this array's order.
		Component[] colliders = enemy.GetComponents (typeof (Collider2D));
		// The frame count assumes 60 frames a second, and (int) truncates: 1f gives 60 frames and
		// 6f gives 360.
		for (int frame = (int)(seconds * 60); frame > 0; frame--) {
			// This is read before Host.Frame because that frame's Update may swap the sprite. The
			// colliders it sets must match the sprite it saw.
			string shown = renderer.sprite.name;
			Host.Frame ();
			check (shown, Array.ConvertAll (colliders, c => ((Collider2D)c).enabled));
		}
	}

	[Fact]
	public void SpritesTakeTheImageSizeAndLoop ()
	{
		foreach (Func<EpicSpriteLoader> build in new Func<EpicSpriteLoader>[] {
			() => Enemy<Totem> (null, ("imagesArray", new[] { Png (128, 64), Png (32, 32) }), ("sprSpeed", 0.5f)),
			() => Enemy<GateTotem> (null, ("imagesArray", new[] { Png (128, 64), Png (32, 32) }), ("sprSpeed", 0.5f))
		}) {
			EpicSpriteLoader totem = build ();
			Sprite first = totem.GetComponent<SpriteRenderer> ().sprite;
			// A 128×64 image gives a sprite over the whole image, pivot at the centre (64, 32),
			// and 100 pixels per unit.
			Assert.Equal (new Rect (0, 0, 128, 64), first.rect);
			Assert.Equal (new Vector2 (64, 32), first.pivot);
			Assert.Equal (100f, first.pixelsPerUnit);

			// With sprSpeed 0.5 the second image is showing by 0.6 s and the first is back by 1.1
			// s. Assert.Same requires the very same Sprite object, not a rebuilt one.
			Host.Run (0.6f);
			Assert.Equal (32, totem.GetComponent<SpriteRenderer> ().sprite.rect.width);
			Host.Run (0.5f);
			Assert.Same (first, totem.GetComponent<SpriteRenderer> ().sprite);
			Host.Clear ();
		}
	}

	[Fact]
	public void BatsAndPiranhaPatrolTurningAndPausingAtEachEnd ()
	{
		foreach (Func<EpicSpriteLoader> build in new Func<EpicSpriteLoader>[] {
			() => Enemy<Bats> (null, ("endPos", new Vector3 (60f, 0f)), ("time", 2f)),
			() => Enemy<Piranha> (null, ("endPos", new Vector3 (60f, 0f)), ("time", 2f))
		}) {
			EpicSpriteLoader patrol = build ();
			// A second's wait, a leg of 2 seconds, a second's wait, then back.
			RunTo (1f);
			AssertNear (new Vector3 (0f, 0f), patrol.transform.position);
			RunTo (2f);
			// At 2 s the object is half-way through the 2-second leg that runs from 1 s to 3 s, so
			// it is at half of endPos.
			AssertNear (new Vector3 (30f, 0f), patrol.transform.position);
			RunTo (3.9f);
			AssertNear (new Vector3 (60f, 0f), patrol.transform.position);
			Assert.Equal (0, Angle (patrol.transform), 3);
			// At 4.5 s it is half a second into the leg back, about 45, and it now faces the other
			// way (±180 degrees).
			RunTo (4.5f);
			Assert.InRange (patrol.transform.position.x, 40f, 50f);
			Assert.Equal (180, Math.Abs (Angle (patrol.transform)), 3);
			Host.Clear ();
		}
	}

	[Fact]
	public void CrabWalksThroughItsPointsOnEachPass ()
	{
		Crab crab = Enemy<Crab> (Polygons, ("imagesArray", Pngs (4)), ("movePos", new[] { new Vector3 (10f, 0f), new Vector3 (10f, 10f) }), ("time", 1f));
		// By these checks, (10, 0) is reached at 2 s, and at 2.5 s the crab is half-way up the
		// second one-second leg.
		RunTo (2.5f);
		AssertNear (new Vector3 (10f, 5f), crab.transform.position);
		RunTo (3.9f);
		AssertNear (new Vector3 (10f, 10f), crab.transform.position);
		Assert.Equal (0, Angle (crab.transform), 3);
		// The next pass starts from where it stands, towards the first point again.
		RunTo (4.5f);
		AssertNear (new Vector3 (10f, 5f), crab.transform.position);
		Assert.Equal (180, Math.Abs (Angle (crab.transform)), 3);
	}

	[Fact]
	public void GhostMovingHidesAtEachEndWithItsColliderOff ()
	{
		GhostMoving ghost = Enemy<GhostMoving> (go => Boxes (go, 1), ("endPos", new Vector3 (10f, 0f)), ("time", 1f));
		BoxCollider2D collider = ghost.GetComponent<BoxCollider2D> ();
		// The leg runs from 1 s to 2 s. At 2.5 s the ghost sits at endPos with alpha 0 and its
		// collider off, and by 5 s the collider is on again.
		RunTo (1.9f);
		Assert.True (collider.enabled);
		RunTo (2.5f);
		AssertNear (new Vector3 (10f, 0f), ghost.transform.position);
		Assert.False (collider.enabled);
		Assert.Equal (0f, ghost.GetComponent<SpriteRenderer> ().color.a);
		RunTo (5f);
		Assert.True (collider.enabled);
		RunTo (6.5f);
		// Half-way back at 6.5 s, then hidden again with the collider off by 7.5 s.
		AssertNear (new Vector3 (5f, 0f), ghost.transform.position);
		RunTo (7.5f);
		Assert.False (collider.enabled);
	}

	[Fact]
	public void EyeAndWolfIdleThenFlyEachLeg ()
	{
		// Eye idles 2 seconds and flies 1.5; Wolf idles 1.5 and runs its time, 1.5.
		foreach ((Func<EpicSpriteLoader> build, float idle) in new (Func<EpicSpriteLoader>, float)[] {
			(() => Enemy<Eye> (null, ("endPos", new Vector3 (30f, 0f)), ("idleBytes", Pngs (2, 16)), ("flyBytes", Pngs (2, 32))), 2f),
			(() => Enemy<Wolf> (null, ("endPos", new Vector3 (30f, 0f)), ("idleBytes", Pngs (2, 16)), ("flyBytes", Pngs (2, 32))), 1.5f)
		}) {
			EpicSpriteLoader flyer = build ();
			SpriteRenderer renderer = flyer.GetComponent<SpriteRenderer> ();
			// Just before the idle ends, the flyer is unmoved and shows a 16-pixel frame. Half-way
			// through the 1.5-second flight it is at 15 with a 32-pixel frame. After landing it
			// shows 16-pixel frames again and faces back.
			RunTo (1f + idle - 0.1f);
			AssertNear (new Vector3 (0f, 0f), flyer.transform.position);
			Assert.Equal (16, renderer.sprite.rect.width);
			RunTo (1f + idle + 0.75f);
			AssertNear (new Vector3 (15f, 0f), flyer.transform.position);
			Assert.Equal (32, renderer.sprite.rect.width);
			RunTo (1f + idle + 1.6f);
			AssertNear (new Vector3 (30f, 0f), flyer.transform.position);
			Assert.Equal (16, renderer.sprite.rect.width);
			Assert.Equal (180, Math.Abs (Angle (flyer.transform)), 3);
			Host.Clear ();
		}
	}

	[Fact]
	public void CrabAndKrakenEnableOnlyThePolygonOfTheFrameShown ()
	{
		foreach (Func<EpicSpriteLoader> build in new Func<EpicSpriteLoader>[] {
			() => Enemy<Crab> (Polygons, ("imagesArray", Pngs (4))),
			() => Enemy<Kraken> (Polygons, ("imagesArray", Pngs (4)))
		}) {
			EpicSpriteLoader enemy = build ();
			HashSet<string> seen = new HashSet<string> ();
			EachFrame (enemy, 1f, (shown, enabled) => {
				seen.Add (shown);
				for (int i = 0; i < 4; i++) {
					// Polygon i is on exactly when "attack"+i was the shown frame.
					Assert.Equal (shown == "attack" + i, enabled [i]);
				}
			});
			// Within the 60 frames, four distinct frame names must have been shown.
			Assert.Equal (4, seen.Count);
			Host.Clear ();
		}
	}

	[Fact]
	public void MummySkullAndZirahEnableTheirBoxOnDangerousFramesOnly ()
	{
		foreach ((Func<EpicSpriteLoader> build, string[] dangerous) in new (Func<EpicSpriteLoader>, string[])[] {
			(() => Enemy<Mummy> (go => Boxes (go, 1), ("attackBytes", Pngs (10))),
				new[] { "attack4", "attack5", "attack6", "attack7", "attack8" }),
			(() => Enemy<Skull> (go => Boxes (go, 1), ("attackBytes", Pngs (10)), ("openBytes", Pngs (3))),
				new[] { "attack8", "attack9", "attack10", "open1", "open2", "open3" }),
			(() => Enemy<Zirah> (go => Boxes (go, 1), ("attackBytes", Pngs (7)), ("openBytes", Pngs (5))),
				new[] { "attack3", "attack4", "attack5", "attack6", "attack7", "open1", "open2", "open3", "open4", "open5" })
		}) {
			EpicSpriteLoader enemy = build ();
			HashSet<string> seen = new HashSet<string> ();
			EachFrame (enemy, 6f, (shown, enabled) => {
				seen.Add (shown);
				// The box is on exactly on the listed frames. Any other name, "still" included,
				// needs it off.
				Assert.Equal (Array.IndexOf (dangerous, shown) >= 0, enabled [0]);
			});
			// Every dangerous frame must show at least once in the six seconds, so the check above
			// runs for each of them.
			Assert.Superset (new HashSet<string> (dangerous), seen);
			Host.Clear ();
		}
	}

	[Fact]
	public void UfoTurnsItsThreeBoxesOnByAttackFrame ()
	{
		UFO ufo = Enemy<UFO> (go => Boxes (go, 3), ("attackBytes", Pngs (11)), ("openBytes", Pngs (4)));
		HashSet<string> seen = new HashSet<string> ();
		EachFrame (ufo, 6f, (shown, enabled) => {
			seen.Add (shown);
			// The open frames have no name.
			int number = shown != null && shown.StartsWith ("attack") ? int.Parse (shown.Substring (6)) : 0;
			// Below 4, all three boxes must be off. From attack4 on, one box is checked: attack4
			// needs box 0, attack5 box 1, and anything later box 2. The other boxes may be either.
			if (number < 4) {
				Assert.Equal (new[] { false, false, false }, enabled);
			} else {
				Assert.True (enabled [number == 4 ? 0 : number == 5 ? 1 : 2]);
			}
		});
		Assert.Contains ("attack11", seen);
	}

	[Fact]
	public void GhostHidesAndShowsEveryFourSeconds ()
	{
		Ghost ghost = Enemy<Ghost> (go => Boxes (go, 1));
		BoxCollider2D collider = ghost.GetComponent<BoxCollider2D> ();
		RunTo (1.5f);
		Assert.False (collider.enabled);
		RunTo (4f);
		Assert.True (collider.enabled);
		RunTo (5.5f);
		Assert.False (collider.enabled);
	}

	[Fact]
	public void DragonTurnsAboutZAtItsSpeedEitherWay ()
	{
		Dragon left = Enemy<Dragon> (null, ("angle", 30f));
		Dragon right = Enemy<Dragon> (null, ("isLeft", false));
		Host.Run (1f);
		// A precision of 0 compares whole degrees. Negative means the x axis has turned clockwise.
		Assert.Equal (50, Angle (left.transform), 0);
		Assert.Equal (-20, Angle (right.transform), 0);
	}

	[Fact]
	public void OwlFliesOffOnceItsRayMeetsTheGondola ()
	{
		GameObject perch = Make ("Perch");
		Owl owl = Enemy<Owl> (null);
		owl.transform.parent = perch.transform;
		owl.transform.position = new Vector3 (100f, 100f);
		// The ray goes 60 units left from 30 below the owl.
		GameObject other = Make ("Cable");
		// A 10×10 box centred at (60, 70) spans x 55..65 and y 65..75. It therefore lies across
		// the ray, which runs at y 70 from x 100 down to 40.
		other.AddComponent<BoxCollider2D> ().size = new Vector2 (10f, 10f);
		other.transform.position = new Vector3 (60f, 70f);
		Host.Run (1f);
		AssertNear (new Vector3 (100f, 100f), owl.transform.position);

		// Only the name changes. The first second, when the owl stayed at (100, 100), shows that a
		// box with another name does not make it leave.
		other.name = "Gondola";
		Host.Run (5.25f);
		AssertNear (new Vector3 (0f, 600f), owl.transform.position);
		Host.Run (5.1f);
		// After it flies off, the owl is no longer a child of the perch.
		Assert.Equal (0, perch.transform.childCount);
	}

	[Fact]
	public void FadeinOutClimbsOverItsDurationThenStartsAgain ()
	{
		FadeinOut fade = Enemy<FadeinOut> (null);
		SpriteRenderer renderer = fade.GetComponent<SpriteRenderer> ();
		RunTo (0.75f);
		// Alpha should be near 0.5 at 0.75 s, above 0.95 by 1.45 s, and below 0.1 at 1.6 s as the
		// climb starts over.
		Assert.Equal (0.5f, renderer.color.a, 1);
		RunTo (1.45f);
		Assert.True (renderer.color.a > 0.95f);
		RunTo (1.6f);
		Assert.True (renderer.color.a < 0.1f);
	}

	[Fact]
	public void MovingTextRisesTowardsItsMark ()
	{
		GameObject reference = Make ("Reference");
		reference.transform.position = new Vector3 (0f, 100f);
		MovingText text = Enemy<MovingText> (null, ("objReference", reference), ("time", 1f), ("offsetY", 0.5f));
		// The start is set after building. The text holds there for the first second.
		text.transform.position = new Vector3 (40f, 0f);
		RunTo (1f);
		AssertNear (new Vector3 (40f, 0f), text.transform.position);
		// (576 - 100 + 576 * 0.5) / 2
		RunTo (2.1f);
		// Screen.height is 576 unless set otherwise. Half of the 764 gives 382, and x stays at 40.
		AssertNear (new Vector3 (40f, 382f), text.transform.position);
	}
}
