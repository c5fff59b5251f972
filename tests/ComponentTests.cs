/*
 * Checks the game's components in the headless engine, either by starting the game and tapping
 * through it or by attaching a component to hand-built objects, then advancing time with Run and
 * asserting on positions, rotations, animation states and object lifetimes. The static helpers
 * Playing, Near and Turned turn those checks into assertions with readable failure messages.
 * KillBoss is shared by the tests that need the level-1 monster dead. Times are written as frame
 * counts over 30 so each step matches a 1/30 s frame.
 */
using UnityEngine;
using Xunit;

/// The components (job 18): those the host's scene places are driven through the game; the others are attached
/// to objects the way a scene would hold them, and frames run.
public class ComponentTests : GameTest
{
	/// <summary>
	/// Walks the states in the order Animation enumerates them and returns the first enabled one's
	/// name, or null when none is enabled. Play enables exactly one state, so the result is the
	/// clip last played.
	/// </summary>
	static string Playing(Animation animation)
	{
		foreach (AnimationState state in animation)
		{
			if (state.enabled) return state.name;
		}
		return null;
	}

	/// <summary>
	/// Compares by distance, not per axis: expected (0,0,0) and actual (0.01,0.01,0) differ by
	/// about 0.014, which passes the default 0.02.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.02f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but was " + actual);
	}

	/// <summary>
	/// Measures the world rotation, so parents count, and reports both sides as Euler angles.
	/// </summary>
	static void Turned(Quaternion expected, Transform t, float degrees = 0.5f)
	{
		Assert.True(Quaternion.Angle(expected, t.rotation) < degrees, "expected " + expected.eulerAngles + " but was " + t.eulerAngles);
	}

	// Taps until the level-1 boss dies (taps are capped at 100 a second).
	static void KillBoss()
	{
		// The loop gives up after 400 taps. Running 1.1 s after every 60th tap (i = 59, 119, ...)
		// keeps each batch inside a fresh second, so no tap is dropped by the cap. The loop ends
		// as soon as the monster leaves ALIVE.
		for (int i = 0; i < 400 && MonsterController.Instance.CurrentMonsterState == MonsterState.ALIVE; i++)
		{
			Do("click UI/Tap Area");
			if (i % 60 == 59) Run(1.1f);
		}
		Assert.NotEqual(MonsterState.ALIVE, MonsterController.Instance.CurrentMonsterState);
	}

	[Fact]
	public void MonsterPlaysHitThenIdleAndStaysOnItsDeathClip()
	{
		StartAndSkipIntro();
		Animation animation = MonsterController.Instance.CurrentMonsterAnimator.GetComponent<Animation>();
		// Hit, Idle and Death are among the four clips the monster holds.
		Assert.Equal(4, animation.GetClipCount());
		Assert.NotNull(Playing(animation));

		Do("click UI/Tap Area");
		Assert.Equal("Hit", Playing(animation));
		bool idle = false;
		// 33 frames cover 1.1 s, and Idle is looked for in every frame, so the check does not
		// depend on exactly when the hit clip ends.
		for (int i = 0; i < 33; i++)
		{
			Run(1 / 30f);
			idle |= Playing(animation) == "Idle";
		}
		Assert.True(idle, "the hit clip is not followed by idle");

		KillBoss();
		Assert.Equal("Death", Playing(animation));
		// A further second proves Death is not replaced by Idle once it has played.
		Run(1);
		Assert.Equal("Death", Playing(animation));
	}

	[Fact]
	public void HitLabelArcsUpThenDownAndIsRemovedWithItsWaypoints()
	{
		StartAndSkipIntro();
		Do("click UI/Tap Area");
		GameObject label = Commands.Find("UI/Spawned Items/Hit Label(Clone)");
		Vector3 start = label.transform.position;
		Transform waypoints = Commands.Find("Way Points").transform;

		// After 15 frames (0.5 s) the label is near the top of its arc, and the three waypoints it
		// travels through still exist.
		Run(15 / 30f);
		Assert.Equal(3, waypoints.childCount);
		Vector3 peak = label.transform.position;
		Assert.InRange(peak.x - start.x, 0.19f, 0.31f);
		Assert.InRange(peak.y, 0.19f, 0.31f);

		// Frame 29 (about 0.97 s): the label has come down below its start and kept drifting
		// right.
		Run(14 / 30f);
		Assert.InRange(label.transform.position.y, -0.86f, -0.55f);
		Assert.InRange(label.transform.position.x - start.x, 0.3f, 0.6f);

		// Frame 32 (about 1.07 s): the label is gone. label == null holds because a destroyed
		// Object compares equal to null, and its waypoints have been removed too.
		Run(3 / 30f);
		Assert.True(label == null, "the hit label is still there");
		Assert.Equal(0, waypoints.childCount);
	}

	[Fact]
	public void CoinArcsUpLandsBelowAndOnlyThenTakesATap()
	{
		StartAndSkipIntro();
		KillBoss();
		CoinAnimator coin = null;
		// The coin may appear a few frames after the kill, so the test looks for up to 5 frames.
		for (int i = 0; i < 5 && coin == null; i++)
		{
			Run(1 / 30f);
			GameObject found = Commands.Find("UI/Spawned Items/Coin(Clone)");
			if (found != null) coin = found.GetComponent<CoinAnimator>();
		}
		Assert.NotNull(coin);
		// The spawn point is the parent's position, because the coin itself moves away from it.
		Vector3 spawn = coin.transform.parent.position;

		// Halfway along its flight (1.5 a second) the coin is at the arc's peak.
		float peak = 0f;
		// At 1.5 flights a second the flight takes about 0.667 s, so frame 10 (0.333 s) is its
		// middle. The collider must stay off through frame 19 (0.633 s), while the coin is still
		// in the air.
		for (int i = 1; i <= 19; i++)
		{
			Run(1 / 30f);
			if (i == 10) peak = coin.transform.position.y;
			Assert.False(coin.CoinButtonBoxColider.enabled, "the coin takes taps in mid-air");
		}
		Assert.InRange(peak, 0.39f, 0.51f);
		// Frame 22 (about 0.733 s) is past the landing, so the coin rests below the spawn, within
		// 0.41 of it sideways, and now takes taps.
		Run(3 / 30f);
		Assert.InRange(coin.transform.position.y, -0.66f, -0.49f);
		Assert.InRange(coin.transform.position.x - spawn.x, -0.41f, 0.41f);
		Assert.True(coin.CoinButtonBoxColider.enabled, "the landed coin takes no tap");
		Assert.StartsWith("+", coin.ValueGrantedLabel.text);

		double gold = State.CurrentGold;
		// The pickup must add gold, and the coin must be destroyed within 1.1 s.
		coin.ManualPickup();
		Assert.True(State.CurrentGold > gold);
		Run(1.1f);
		Assert.True(coin == null, "the picked-up coin is still there");
	}

	[Fact]
	public void IntroCameraWaitsThenFlightsTheRigAlongItsPathAndTiltsIt()
	{
		// Starts without skipping the intro and waits up to 300 frames (10 s) for the level to
		// load.
		Start(0f);
		for (int i = 0; i < 300 && (GameController.Instance == null || !GameController.Instance.LevelLoaded); i++)
		{
			Run(1 / 30f);
		}
		Assert.True(GameController.Instance.LevelLoaded);
		Transform rig = Commands.Find("Camera Rig").transform;
		Vector3 start = rig.position;

		// For the first 3.9 s the rig must not move at all (tolerance 0.001).
		Run(3.9f);
		Near(start, rig.position, 0.001f);
		// At 6.1 s the rig is partway along its path, past x = 1.8.
		Run(2.2f);
		Assert.True(rig.position.x > 1.8f, "the rig does not follow the path: " + rig.position);
		// At 8.5 s the flight has ended at (0, 1.5, -8) with an 8-degree downward pitch.
		Run(2.4f);
		Near(new Vector3(0f, 1.5f, -8f), rig.position);
		Turned(Quaternion.Euler(8f, 0f, 0f), rig);
	}

	[Fact]
	public void CameraMovementLoopsAFigureEightEveryTenSeconds()
	{
		// No game is started here: a lone camera is set at its start before CameraMovement is
		// added, so the motion is measured from that point.
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		Vector3 start = new Vector3(0f, 1f, -10f);
		camera.transform.position = start;
		camera.AddComponent<CameraMovement>();

		// With a 10 s loop, 50 frames (1.667 s) is a sixth of the loop, giving the offset (2, 0.5,
		// 0.5). 150 frames (5 s) is half a loop, back at the start. 200 frames (6.667 s) gives the
		// mirrored offset (-2, 0.5, 0.5).
		Run(50 / 30f);
		Near(start + new Vector3(2f, 0.5f, 0.5f), camera.transform.position);
		Run(100 / 30f);
		Near(start, camera.transform.position);
		Run(50 / 30f);
		Near(start + new Vector3(-2f, 0.5f, 0.5f), camera.transform.position);
	}

	[Fact]
	public void CameraEasesTowardsTheDriftOffsetsItPicks()
	{
		Start();
		GameObject camera = Commands.Find("Camera Rig/Main Camera");
		// The component is added to the scene's main camera and linked to the rig's TweenRotation.
		// movementEnabledOnDevice is switched on so it acts headless.
		CameraMoveOnAccelerometers tilt = camera.AddComponent<CameraMoveOnAccelerometers>();
		tilt.ParentTweenRotation = camera.transform.parent.GetComponent<TweenRotation>();
		tilt.movementEnabledOnDevice = true;
		// Before any offsets are picked, the camera keeps its identity local rotation.
		Run(0.5f);
		Assert.True(Quaternion.Angle(Quaternion.identity, camera.transform.localRotation) < 0.01f);

		// UpdateOffsets picks a pitch within ±5 degrees and a yaw within ±30 degrees.
		tilt.UpdateOffsets();
		Assert.InRange(tilt.cameraOffsetX, -5f, 5f);
		Assert.InRange(tilt.cameraOffsetY, -30f, 30f);
		// One frame later the camera has turned, but by less than the whole offset, which shows it
		// eases rather than jumps.
		Run(1 / 30f);
		float first = Quaternion.Angle(Quaternion.identity, camera.transform.localRotation);
		Quaternion target = Quaternion.Euler(tilt.cameraOffsetX, tilt.cameraOffsetY, 0f);
		Assert.True(first > 0f && first < Quaternion.Angle(Quaternion.identity, target), "no easing: " + first);
		// Within a second it has settled on the offsets, to within 0.1 degree.
		Run(1);
		Assert.True(Quaternion.Angle(target, camera.transform.localRotation) < 0.1f, "not at the offsets: " + camera.transform.localEulerAngles);

		// A tilt is capped at length 1: (0.6, 0.8) turns at most 0.8 x 3 degrees of pitch and 0.6 x 10 of yaw past the
		// offsets, and a held tilt eases back to them.
		Driver.Tilt(new Vector3(3f, 4f, 0f));
		// Two frames after the tilt (3, 4, 0), which is capped to (0.6, 0.8), the camera is past
		// the offsets by more than 0.5 degree but by no more than 2.4 degrees of pitch and 6 of
		// yaw.
		Run(2 / 30f);
		float beyond = Quaternion.Angle(target, camera.transform.localRotation);
		Assert.True(beyond > 0.5f && beyond <= Quaternion.Angle(target, Quaternion.Euler(tilt.cameraOffsetX + 2.4f, tilt.cameraOffsetY + 6f, 0f)), "tilt: " + beyond);
		Run(1);
		Assert.True(Quaternion.Angle(target, camera.transform.localRotation) < 0.1f, "not back at the offsets: " + camera.transform.localEulerAngles);
	}

	[Fact]
	public void SpinTurnsAboutItsAxisAndRotateOnDragSpinsUpToItsSpeed()
	{
		GameObject x = new GameObject("X"), y = new GameObject("Y"), z = new GameObject("Z");
		// Spin's default speed must be 50 degrees a second for X to reach 50 after one second.
		// backwards turns Y the other way, to -50. Z's speed is set to 90.
		x.AddComponent<Spin>().spinDirection = Spin.DIRECTION.X;
		Spin back = y.AddComponent<Spin>();
		back.spinDirection = Spin.DIRECTION.Y;
		back.backwards = true;
		Spin fast = z.AddComponent<Spin>();
		fast.spinDirection = Spin.DIRECTION.Z;
		fast.spinSpeed = 90f;
		GameObject model = new GameObject("Model"), still = new GameObject("Still");
		model.AddComponent<RotateOnDrag>();
		// With AllowAutoSpin off, the object must not turn at all.
		still.AddComponent<RotateOnDrag>().AllowAutoSpin = false;

		Run(1);
		Turned(Quaternion.Euler(50f, 0f, 0f), x.transform);
		Turned(Quaternion.Euler(0f, -50f, 0f), y.transform);
		Turned(Quaternion.Euler(0f, 0f, 90f), z.transform);
		// The auto spin eases from rest towards -10 degrees a second about the world's up: about 5 degrees in the first second.
		Turned(Quaternion.Euler(0f, -5f, 0f), model.transform, 0.3f);
		Turned(Quaternion.identity, still.transform, 0.001f);
		// By the fifth second the auto spin has eased up to nearly its full 10 degrees a second,
		// so the yaw drops by 9 to 10 in that second. eulerAngles.y lies in 0..360, so the
		// difference holds only while the yaw does not wrap past 0 during that second.
		Run(3);
		float yaw = model.transform.eulerAngles.y;
		Run(1);
		Assert.InRange(yaw - model.transform.eulerAngles.y, 9f, 10f);
	}

	[Fact]
	public void CombineChildrenMergesMeshesPerMaterialWhereTheyStood()
	{
		Material stone = new Material(Shader.Find("Diffuse")) { name = "Stone" }, wood = new Material(Shader.Find("Diffuse")) { name = "Wood" };
		// One quad: four corners and two triangles. Index 3 is the corner (1, 1, 0).
		Mesh quad = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) }, triangles = new[] { 0, 2, 1, 2, 3, 1 } };
		GameObject scenery = new GameObject("Scenery");
		// The parent is moved, turned 90 degrees and scaled by 2, so a combined mesh lands right
		// only if each part's full world matrix is applied.
		scenery.transform.position = new Vector3(1f, 0f, 2f);
		scenery.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		scenery.transform.localScale = Vector3.one * 2f;
		Vector3[] places = { new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 3f), new Vector3(-2f, 0f, 1f) };
		Material[] materials = { stone, stone, wood };
		MeshRenderer[] originals = new MeshRenderer[3];
		Vector3[] corners = new Vector3[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject part = new GameObject("Part " + i);
			part.transform.parent = scenery.transform;
			part.transform.localPosition = places[i];
			part.transform.localRotation = Quaternion.Euler(0f, 0f, 30f * i);
			part.AddComponent<MeshFilter>().sharedMesh = quad;
			originals[i] = part.AddComponent<MeshRenderer>();
			originals[i].sharedMaterial = materials[i];
			// Each part's corner (1, 1, 0) is recorded in world space before combining, to be
			// matched later against the combined vertices.
			corners[i] = part.transform.TransformPoint(new Vector3(1, 1, 0));
		}
		// A part with an empty material slot is left as it is.
		GameObject bare = new GameObject("Part 3");
		bare.transform.parent = scenery.transform;
		bare.AddComponent<MeshFilter>().sharedMesh = quad;
		MeshRenderer unpainted = bare.AddComponent<MeshRenderer>();
		unpainted.sharedMaterials = new Material[] { null };
		scenery.AddComponent<CombineChildren>();
		Run(1 / 30f);

		Assert.All(originals, r => Assert.False(r.enabled));
		Assert.True(unpainted.enabled);
		// The 4 original parts plus one combined mesh for stone and one for wood.
		Assert.Equal(6, scenery.transform.childCount);
		foreach (Transform child in scenery.transform)
		{
			if (child.name != "Combined mesh") continue;
			MeshRenderer renderer = child.GetComponent<MeshRenderer>();
			Mesh mesh = child.GetComponent<MeshFilter>().sharedMesh;
			Assert.False(renderer.castShadows);
			Assert.False(renderer.receiveShadows);
			if (renderer.sharedMaterial == stone)
			{
				Assert.Equal(8, mesh.vertexCount);
				// Two stone quads give 8 vertices, and the second quad's indices are shifted by 4:
				// 0,2,1 becomes 4,6,5. Vertex 7 is the second quad's corner 3. Vertices are read
				// through the child's TransformPoint because they are stored in its local space.
				Assert.Equal(new[] { 0, 2, 1, 2, 3, 1, 4, 6, 5, 6, 7, 5 }, mesh.triangles);
				Near(corners[0], child.TransformPoint(mesh.vertices[3]), 0.001f);
				Near(corners[1], child.TransformPoint(mesh.vertices[7]), 0.001f);
			}
			else
			{
				Assert.Same(wood, renderer.sharedMaterial);
				Assert.Equal(4, mesh.vertexCount);
				Near(corners[2], child.TransformPoint(mesh.vertices[3]), 0.001f);
			}
		}
	}

	[Fact]
	public void CleverScrollViewBuildsPagesNearTheViewAndDropsFarOnes()
	{
		// Each grid page lays items out downwards, 50 units apart.
		GameObject gridPrefab = Driver.NewPrefab("Grid");
		UIGrid prefabGrid = gridPrefab.AddComponent<UIGrid>();
		prefabGrid.arrangement = UIGrid.Arrangement.Vertical;
		prefabGrid.cellHeight = 50f;
		gridPrefab.AddComponent<UIWidget>();
		GameObject itemPrefab = Driver.NewPrefab("Item");
		itemPrefab.AddComponent<UISprite>().spriteName = "Item";

		// Fields are wired before Awake, as a scene's are.
		CleverScrollView NewList(string name)
		{
			GameObject listObject = new GameObject(name);
			listObject.SetActive(false);
			listObject.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 400f, 300f);
			listObject.AddComponent<UIScrollView>();
			CleverScrollView created = listObject.AddComponent<CleverScrollView>();
			created.m_pGridPrefab = gridPrefab;
			created.m_pItemPrefab = itemPrefab;
			listObject.SetActive(true);
			return created;
		}
		CleverScrollView clever = NewList("List");
		GameObject list = clever.gameObject;
		UIScrollView view = list.GetComponent<UIScrollView>();

		// 30 items with 12 to a page: the first frame builds only page 0, and item 11 sits at -11
		// x 50 = -550.
		clever.CreateWithItemCount(30);
		Run(1 / 30f);
		Assert.Equal(1, list.transform.childCount);
		Transform page0 = list.transform.Find("Grid 0");
		Assert.Equal(12, page0.childCount);
		Assert.Equal(-550f, page0.Find("item 00000011").localPosition.y);

		// After scrolling 250, page 1 exists at -12 x 50 = -600, and item 13 is the page's second
		// row, at -(13 - 12) x 50 = -50.
		view.MoveRelative(new Vector3(0f, 250f, 0f));
		Run(1 / 30f);
		Transform page1 = list.transform.Find("Grid 1");
		Assert.Equal(-600f, page1.localPosition.y);
		Assert.Equal(12, page1.childCount);
		Assert.Equal(-50f, page1.Find("item 00000013").localPosition.y);

		// At 1250 scrolled, page 2 sits at -1200 and holds the last 30 - 24 = 6 items, and page 0,
		// now far from view, is dropped.
		view.MoveRelative(new Vector3(0f, 1000f, 0f));
		Run(1 / 30f);
		Transform page2 = list.transform.Find("Grid 2");
		Assert.Equal(-1200f, page2.localPosition.y);
		Assert.Equal(6, page2.childCount);
		Assert.Null(list.transform.Find("Grid 0"));
		// The added item 30 is the seventh on page 2, at -(30 - 24) x 50 = -300.
		clever.AddItemToGrid();
		Assert.Equal(-300f, page2.Find("item 00000030").localPosition.y);

		// Scrolling back to the top rebuilds page 0 at 0 and drops page 2, leaving pages 0 and 1.
		view.MoveRelative(new Vector3(0f, -1250f, 0f));
		Run(1 / 30f);
		Assert.Equal(0f, list.transform.Find("Grid 0").localPosition.y);
		Assert.Null(list.transform.Find("Grid 2"));
		Assert.Equal(2, list.transform.childCount);

		// A list created empty shows the items added to it.
		CleverScrollView growing = NewList("Empty List");
		// Two items added to a list created with no items must land on page 0.
		growing.CreateWithItemCount(0);
		growing.AddItemToGrid();
		growing.AddItemToGrid();
		Run(1 / 30f);
		Assert.Equal(2, growing.transform.Find("Grid 0").childCount);
	}

	[Fact]
	public void HeroesPanelListsEveryHeroInUnlockOrder()
	{
		Start();
		GameObject window = new GameObject("Heroes Window");
		window.transform.parent = Commands.Find("UI").transform;
		GameObject gridObject = new GameObject("Grid");
		gridObject.transform.parent = window.transform;
		UIGrid grid = gridObject.AddComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 224f;
		// The window, its vertical grid (224 units a row) and the row prefab are wired by hand
		// before AddHeroes runs.
		HeroesPanelController panel = window.AddComponent<HeroesPanelController>();
		panel.HeroesGrid = grid;
		panel.ButtonPrefab = Scenes.HeroRow;

		panel.AddHeroes();
		Assert.Equal(State.Heroes.Count, gridObject.transform.childCount);
		Assert.Equal("5", Text("UI/Heroes Window/Grid/000005 CHOMPY/Action Button/Label"));
		for (int i = 0; i < State.Heroes.Count; i++)
		{
			HeroDetails hero = State.Heroes[i];
			// A row's name is the hero's unlock level padded to six digits, then the hero's name
			// with line breaks turned into spaces.
			string row = "UI/Heroes Window/Grid/" + hero.HeroUnlockedLevel.ToString("d6") + " " + hero.HeroName.Replace('\n', ' ');
			Assert.Equal(hero.HeroName, Text(row + "/Name"));
			Assert.Equal(hero.HeroIconSpriteName, Get<UISprite>(row + "/Portrait").spriteName);
			// Row i sits at -224 x i, so the rows follow State.Heroes' order with no gaps.
			Assert.Equal(-224f * i, Commands.Find(row).transform.localPosition.y);
		}
	}
}
