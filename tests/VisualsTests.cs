/*
 * Checks the scripts that decide how sprites, cameras and scenery look, each test building a small
 * scene by hand from bare GameObjects. Serialized fields are set by reflection through
 * TestScene.Set, and frames are driven with EngineHost.Step or Run. Editor-time tools are
 * exercised by turning Application.isPlaying off and flipping their bool fields, which the scripts
 * act on at the next frame. Every test starts from the constructor's fresh save and engine, reset
 * statics and a fixed random seed, so generated layouts repeat from run to run; Dispose removes
 * that save folder afterwards. Helpers build small textures, read back pixels from whatever sprite
 * a renderer currently shows, and compare colours exactly and positions within a tolerance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;
using Random = UnityEngine.Random;

/// <summary>The world's look: palettes, sorting, editor-time builders, fading, darkness, night, seasons.</summary>
public class VisualsTests : IDisposable
{
	/// <summary>
	/// Frame length for single steps: eight steps make one second, which the glitch-mask and night
	/// timings below count on.
	/// </summary>
	const float dt = 0.125f;
	/// <summary>
	/// Expected colours: Dark is what the black-and-white modes and the grey camera give, and
	/// Outline is what the outline sprite draws; both are compared exactly through Same.
	/// </summary>
	static readonly Color Dark = new Color(0.098f, 0.098f, 0.098f), Outline = new Color(0.09803922f, 0.09803922f, 0.09803922f);
	/// <summary>
	/// A save folder unique to each test instance; its path also makes the wall texture's cache key
	/// in the palette test unique.
	/// </summary>
	readonly string save = Path.Combine(Path.GetTempPath(), "visuals-" + Guid.NewGuid().ToString("N"));

	public VisualsTests()
	{
		// Starts a new engine and save at that folder before any object is built, so nothing the
		// previous test left behind is seen.
		TestScene.Fresh(save);
		// These statics outlive the engine reset: clearing the followed dog and letting music
		// regions fade again keeps the night test's changes from reaching later tests.
		DogFollow.dog = null;
		MusicRegion.canFade = true;
		// A fixed seed makes the random jitter of the tree region, grass and glitch generators
		// repeat, which the exact counts and sorting orders below depend on.
		Random.InitState(7);
	}

	/// <summary>
	/// Removes the save folder with everything written to it; a test that never wrote to it leaves
	/// no folder, hence the check.
	/// </summary>
	public void Dispose() { if (Directory.Exists(save)) Directory.Delete(save, true); }

	/// <summary>
	/// Builds a w by h sprite with its pivot at the centre and 16 pixels per unit; `pixels` fill
	/// the texture row by row from the bottom-left, as Texture2D.SetPixels does, so single-row art
	/// reads back left to right through Px.
	/// </summary>
	static Sprite Art(string name, int w, int h, params Color[] pixels)
	{
		var t = new Texture2D(w, h);
		t.SetPixels(pixels);
		t.Apply();
		Sprite s = Sprite.Create(t, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 16f);
		s.name = name;
		return s;
	}

	/// <summary>
	/// A renderer on a new root object or, given a parent, on a child of it; a null sprite leaves
	/// it empty for the scripts under test to fill.
	/// </summary>
	static SpriteRenderer Shown(string name, Sprite sprite = null, Transform parent = null)
	{
		var sr = (parent == null ? new GameObject(name) : Child(name, parent)).AddComponent<SpriteRenderer>();
		sr.sprite = sprite;
		return sr;
	}

	/// <summary>
	/// Camera.main finds cameras by the "MainCamera" tag, so the tag is what lets the scripts find
	/// this camera.
	/// </summary>
	static Camera MainCamera(Vector3 position)
	{
		var go = new GameObject("Main Camera") { tag = "MainCamera" };
		go.transform.position = position;
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// Reads from the sprite the renderer shows now, so after a recolour it checks the generated
	/// copy rather than the source art.
	/// </summary>
	static Color Px(SpriteRenderer r, int x, int y = 0) { return r.sprite.texture.GetPixel(x, y); }
	static void Same(Color expected, Color actual) { Assert.True(expected == actual, expected + " != " + actual); }
	/// <summary>
	/// Positions pass through rotations and float sums, so they are compared to within a
	/// thousandth, with all three axes in the failure message.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, $"({expected.x}, {expected.y}, {expected.z}) != ({actual.x}, {actual.y}, {actual.z})"); }

	[Fact]
	public void PaletteSwap_GrabsInTheEditor_RecoloursEachNewFrame_Caches_GoesBlackAndWhite()
	{
		// walk_1 has a transparent third pixel, which is not expected among the grabbed swaps: two
		// colours for three pixels.
		Sprite walk1 = Art("walk_1", 3, 1, Color.red, Color.blue, Color.clear), walk2 = Art("walk_2", 2, 1, Color.blue, Color.red);
		SpriteRenderer kid = Shown("Kid", walk1);
		var updater = kid.gameObject.AddComponent<SpriteColorUpdater>();

		// In editor mode the two flags grab walk_1 as the base and its palette on the next step,
		// while the renderer keeps showing walk_1 itself.
		Application.isPlaying = false;
		Set(updater, "setCurrentAsBase", true);
		Set(updater, "grabPallette", true);
		EngineHost.Step(dt);
		Assert.Same(walk1, updater.baseSprite);
		Assert.Equal(2, updater.colorSwaps.Count);
		Same(Color.red, updater.colorSwaps[0].newColor);
		Assert.Same(walk1, kid.sprite);
		// Changing the grabbed red entry is what the play-mode recolour is then expected to apply.
		updater.colorSwaps[0].newColor = Color.green;

		// In play mode each newly shown sprite gets a recoloured copy named COLORED_ plus the
		// source name; the centre pivot of a 3 by 1 sprite is (1.5, 0) in pixels.
		Application.isPlaying = true;
		EngineHost.Step(dt);
		Sprite colored = kid.sprite;
		Assert.Equal("COLORED_walk_1", colored.name);
		Same(Color.green, Px(kid, 0));
		Same(Color.blue, Px(kid, 1));
		Same(Color.clear, Px(kid, 2));
		Assert.Equal(new Vector2(1.5f, 0f), colored.pivot);

		// walk_2 holds red in its second pixel, so the same swap turns that pixel green.
		kid.sprite = walk2;
		EngineHost.Step(dt);
		Assert.Equal("COLORED_walk_2", kid.sprite.name);
		Same(Color.green, Px(kid, 1));
		// Going back to walk_1 must give the very copy made before: coloured sprites are kept per
		// source sprite.
		kid.sprite = walk1;
		EngineHost.Step(dt);
		Assert.Same(colored, kid.sprite);

		// Black and white turns red to white and blue to Dark, while transparent pixels stay
		// clear.
		updater.EnableBlackWhite();
		Same(Color.white, Px(kid, 0));
		Same(Dark, Px(kid, 1));
		Same(Color.clear, Px(kid, 2));
		// The pivot is given by enum name, which Set parses; leaving black and white then builds a
		// copy whose pivot is expected at the origin.
		Set(updater, "pivot", "BottomRight");
		Set(updater, "customPivot", new Vector2(0.5f, 1f));
		updater.DisableBlackWhite();
		Assert.Equal(Vector2.zero, kid.sprite.pivot);

		// A preview shows the coloured sprite for one frame; the next step destroys both it and
		// its texture, which Unity's overloaded == then reports as null.
		Set(updater, "previewSprite", true);
		EngineHost.Step(dt);
		Sprite preview = kid.sprite;
		Texture2D previewTexture = preview.texture;
		Same(Color.green, Px(kid, 0));
		Assert.Equal(Vector2.zero, preview.pivot);
		EngineHost.Step(dt);
		Assert.True(preview == null && previewTexture == null);
	}

	[Fact]
	public void PaletteFactory_PicksTheSavedColour_ForSprites_Textures_Favourite_BlackWhite_Cameras_UI()
	{
		// The saved colour "Blue" picks the palette named "blue", so the lookup is expected to
		// ignore case.
		ZPlayerPrefs.SetString("Player_Color", "Blue");
		// Each palette swaps red to `to`, gives `favorite` for favourite-colour sprites and half
		// of `to` as the camera colour; Color * float scales alpha too, so blue gives (0, 0, 0.5,
		// 0.5).
		SpritePaletteData Palette(string name, Color to, Color favorite) => new SpritePaletteData
		{
			colorName = name, cameraColor = to * 0.5f, favoriteColor = favorite,
			Colors = new List<ColorSwapPair> { new ColorSwapPair { originalColor = Color.red, newColor = to } }
		};
		// The factory is built inactive and filled before activation, so its palettes are already
		// set when Unity runs its Awake and OnEnable.
		var factory = new GameObject("Factory");
		factory.SetActive(false);
		Set(factory.AddComponent<EnvironmentSpriteFactory>(), "environmentPalettes", new List<SpritePaletteData>
			{ Palette("Green", Color.green, Color.red), Palette("blue", Color.blue, Color.yellow), Palette("BW", Color.white, Color.white) });
		factory.SetActive(true);

		// Half-transparent red: the swap keeps the source pixel's alpha, so the tree's first pixel
		// comes out (0, 0, 1, 0.5); the grey second pixel has no swap and stays grey.
		Color halfRed = new Color(1, 0, 0, 0.5f);
		SpriteRenderer Grabbed(string sprite, bool favorite = false, bool blackWhite = false)
		{
			SpriteRenderer sr = Shown(sprite, Art(sprite, 2, 1, halfRed, Color.gray));
			var grabber = sr.gameObject.AddComponent<EnvironmentSpriteGrabber>();
			grabber.favoriteColor = favorite;
			grabber.blackAndWhite = blackWhite;
			return sr;
		}
		SpriteRenderer tree = Grabbed("tree"), flower = Grabbed("flower", favorite: true), rock = Grabbed("rock", blackWhite: true);
		// One camera is expected to get the palette's camera colour; the one whose grabber is
		// flagged black and white gets Dark.
		Camera sky = MainCamera(Vector3.zero), greySky = new GameObject("BW Camera").AddComponent<Camera>();
		sky.gameObject.AddComponent<EnvironmentSpriteGrabber>();
		greySky.gameObject.AddComponent<EnvironmentSpriteGrabber>().blackAndWhite = true;
		flower.GetComponent<EnvironmentSpriteGrabber>().pivotPoint = rock.GetComponent<EnvironmentSpriteGrabber>().pivotPoint = SpriteColorUpdater.PivotPoint.BottomRight;
		EngineHost.Step(dt);
		Assert.Equal((Vector2.zero, Vector2.zero), (flower.sprite.pivot, rock.sprite.pivot));

		Same(new Color(0, 0, 1, 0.5f), Px(tree, 0));
		Same(Color.gray, Px(tree, 1));
		Assert.Equal(FilterMode.Point, tree.sprite.texture.filterMode);
		// A different sprite that only shares the name "tree" gets back the sprite already made
		// for the tree, so the factory's cache answers by name.
		Assert.Same(tree.sprite, EnvironmentSpriteFactory.GetSprite(Art("tree", 1, 1, Color.red), SpriteColorUpdater.PivotPoint.Center));
		var treeLook = tree.GetComponent<EnvironmentSpriteGrabber>();
		// An animated grabber recolours in place: saturation 0 changes the pixels, but the next
		// step keeps the same sprite object.
		treeLook.animated = true;
		treeLook.SetSaturation(0);
		Sprite greyTree = tree.sprite;
		EngineHost.Step(dt);
		Assert.Same(greyTree, tree.sprite);
		// Pure blue at saturation 0 is expected to become sqrt(0.114) in each colour channel with
		// alpha kept; the grey pixel is untouched.
		float grey = Mathf.Sqrt(0.114f);
		Same(new Color(grey, grey, grey, 0.5f), Px(tree, 0));
		Same(Color.gray, Px(tree, 1));
		// The "blue" palette's favourite, yellow, lands on the flower, and the black-and-white
		// palette makes the rock's red white.
		Same(new Color(1, 0.92156863f, 0.015686275f, 0.5f), Px(flower, 0));
		Same(new Color(1, 1, 1, 0.5f), Px(rock, 0));
		Same(new Color(0, 0, 0.5f, 0.5f), sky.backgroundColor);
		Same(Dark, greySky.backgroundColor);

		var wall = new Texture2D(1, 1);
		wall.SetPixels(new[] { halfRed });
		// The key includes this test's save path, so no other texture can already be cached under
		// it and the red pixel is really converted.
		Same(Color.blue, EnvironmentSpriteFactory.GetTexture(wall, "wall-" + save).GetPixel(0, 0));
		Same(new Color(0.75f, 0.75f, 1f), EnvironmentSpriteFactory.GetUIColor(0, 0.25f));
		// With BadEndingSave set, the camera colour is white whatever palette is saved.
		ZPlayerPrefs.SetInt("BadEndingSave", 1);
		Same(Color.white, EnvironmentSpriteFactory.GetCameraColor());
	}

	[Fact]
	public void OutlineAndCopies_FollowTheSourceSprite()
	{
		// The camera's tilt matters for the copy, which is expected to take its x rotation of 30
		// and drop its y turn of 15.
		MainCamera(Vector3.zero).transform.eulerAngles = new Vector3(30, 15, 0);
		Sprite idle = Art("idle", 2, 1, Color.red, Color.clear), walk = Art("walk", 2, 1, Color.clear, Color.blue);
		SpriteRenderer body = Shown("Player", idle);
		body.flipX = true;
		body.color = new Color(1, 1, 1, 0.5f);
		SpriteRenderer outline = Shown("Outline", null, body.transform);
		// The outline draws each opaque source pixel in Outline, leaves transparent ones clear and
		// copies the body's flipX.
		outline.gameObject.AddComponent<PlayerOutlineFixer>();
		SpriteRenderer copy = Shown("Reflection");
		// With the body flipped, this scale of 2 is expected to become x -2: the copy mirrors by
		// negating its x scale.
		copy.transform.localScale = new Vector3(2, 2, 1);
		var mask = copy.gameObject.AddComponent<SpriteMask>();
		Set(copy.gameObject.AddComponent<CharacterSpriteInterpolater>(), "interpolation", 0.5f);
		// The copier follows the body each frame: its sprite into the mask, its colour, and its
		// flip as the copy's scale.
		Set(copy.gameObject.AddComponent<SpriteCopier>(), "sourceSpriteRenderer", body);
		EngineHost.Step(dt);

		Assert.Equal("OUTLINE", outline.sprite.name);
		Same(Outline, Px(outline, 0));
		Same(Color.clear, Px(outline, 1));
		Assert.True(outline.flipX);
		Assert.Equal(new Vector3(30, 0, 0), copy.transform.eulerAngles);
		Assert.Equal(new Vector3(-2, 2, 1), copy.transform.localScale);
		Assert.Same(idle, mask.sprite);
		Same(body.color, copy.color);
		Same(new Color(0.6495f, 0.1495f, 0.1495f), Px(copy, 0));
		Sprite idleOutline = outline.sprite;
		Texture2D idleOutlineTexture = idleOutline.texture;

		// A new source sprite makes a new outline; the old outline sprite and its texture are
		// destroyed, which is why both compare equal to null.
		body.sprite = walk;
		body.flipX = false;
		EngineHost.Step(dt);
		Assert.True(idleOutline == null && idleOutlineTexture == null);
		Same(Color.clear, Px(outline, 0));
		Same(Outline, Px(outline, 1));
		Assert.False(outline.flipX);
		Assert.Equal(new Vector3(2, 2, 1), copy.transform.localScale);
		Same(new Color(0.057f, 0.057f, 0.557f), Px(copy, 1));
		// With nothing changed, the next step keeps the same tinted copy instead of building
		// another.
		Sprite tinted = copy.sprite;
		EngineHost.Step(dt);
		Assert.Same(tinted, copy.sprite);
	}

	[Fact]
	public void Sorting_ByTriggerAndHeight_ByDepth_AndFixed()
	{
		// The sorter sits under the player's renderer and sets that renderer's order from the
		// SpriteLayerInfo triggers it meets.
		SpriteRenderer kid = Shown("Player");
		GameObject feet = Child("Sorter", kid.transform);
		feet.AddComponent<SpriteLayerUpdater>().isPlayer = true;
		SpriteRenderer tree = Shown("Tree");
		tree.sortingOrder = 4;
		tree.transform.position = new Vector3(0, 1, 0);
		GameObject trunk = Child("Trunk", tree.transform);
		var info = trunk.AddComponent<SpriteLayerInfo>();
		info.yOffset = 0.5f;
		info.layerDifference = 1;
		Collider2D trunkTrigger = trunk.AddComponent<BoxCollider2D>();

		// Trigger callbacks are sent directly with SendMessage; at y 0 the kid is expected in
		// front of the tree, order 6 over the tree's 4.
		feet.SendMessage("OnTriggerEnter2D", trunkTrigger);
		EngineHost.Step(dt);
		Assert.Equal(6, kid.sortingOrder);
		// At y 2 the kid is past the tree's y of 1 plus yOffset 0.5 and goes behind it at order 2;
		// leaving the trigger resets it to 0.
		kid.transform.position = new Vector3(0, 2, 0);
		feet.SendMessage("OnTriggerStay2D", trunkTrigger);
		EngineHost.Step(dt);
		Assert.Equal(2, kid.sortingOrder);
		feet.SendMessage("OnTriggerExit2D", trunkTrigger);
		EngineHost.Step(dt);
		Assert.Equal(0, kid.sortingOrder);

		// The renderer under the Player2_5D is expected to change layer, order and mask mode as
		// the player moves on x and z.
		var player = new GameObject("Player 2.5D").AddComponent<Player2_5D>();
		Child("Shadow", player.transform);
		SpriteRenderer look = Shown("Sprite", null, player.transform);
		SpriteRenderer crate = Shown("Crate"), sofa = Shown("Sofa"), npc = Shown("Npc");
		crate.transform.position = sofa.transform.position = new Vector3(0, 0, 3);
		crate.gameObject.AddComponent<SpriteLayerUpdater_V2>();
		npc.sortingOrder = 5;
		Set(sofa.gameObject.AddComponent<SpriteLayerUpdater_V2>(), "alternativePlayer", npc.gameObject);
		new GameObject("House").AddComponent<FakeHouseLayerUpdater>();
		var sign = Shown("Sign").gameObject.AddComponent<SetSortingLayer>();
		Set(sign, "layerName", "Foreground");
		Set(sign, "layer", 7);
		// WaterMesh sets its renderer's layer and order as soon as it is added, before any frame
		// runs.
		var water = new GameObject("Water").AddComponent<MeshRenderer>();
		water.gameObject.AddComponent<WaterMesh>();
		Assert.Equal("Background", water.sortingLayerName);
		Assert.Equal(-2, water.sortingOrder);

		// SpriteLayerUpdater_V2 sorts against the player's order, or alternativePlayer's when set:
		// at z 3, beyond the player's z 2, the crate gets 0 - 1 and the sofa the npc's 5 - 1; at z
		// -2, below the player's -1, both get one more than their reference instead.
		player.transform.position = new Vector3(1, 0, 2);
		EngineHost.Step(dt);
		Assert.Equal(-1, crate.sortingOrder);
		Assert.Equal(4, sofa.sortingOrder);
		Assert.Equal(("Background", -4, SpriteMaskInteraction.VisibleInsideMask), (look.sortingLayerName, look.sortingOrder, look.maskInteraction));
		Assert.Equal(("Foreground", 7), (sign.GetComponent<SpriteRenderer>().sortingLayerName, sign.GetComponent<SpriteRenderer>().sortingOrder));
		player.transform.position = new Vector3(5, 0, 2);
		EngineHost.Step(dt);
		Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, look.maskInteraction);
		player.transform.position = new Vector3(1, 0, -1);
		crate.transform.position = sofa.transform.position = new Vector3(0, 0, -2);
		EngineHost.Step(dt);
		Assert.Equal(1, crate.sortingOrder);
		Assert.Equal(6, sofa.sortingOrder);
		Assert.Equal(("Default", 0, SpriteMaskInteraction.VisibleOutsideMask), (look.sortingLayerName, look.sortingOrder, look.maskInteraction));
	}

	[Fact]
	public void EditorBuilders_Water_Masks_TreeRegion_Rows_Grass_Slices_Grid()
	{
		// Editor mode: the builders treat their bool fields as buttons, acted on at the next step.
		Application.isPlaying = false;
		Sprite fill = Art("fill", 1, 1, Color.cyan), pine = Art("pine", 1, 1, Color.green), oak = Art("oak", 1, 1, Color.yellow);
		// Each piece carries a disabled "Surface" renderer as its first child, which the fill step
		// later turns on with the waterFill sprite.
		GameObject Piece(string name, Transform parent = null)
		{
			GameObject go = parent == null ? new GameObject(name) : Child(name, parent);
			Shown("Surface", null, go.transform).enabled = false;
			return go;
		}
		var path = new GameObject("Water Path");
		var builder = path.AddComponent<WaterBuilder>();
		// The path already starts with one flat piece laid at 90 on x; the buttons extend from it.
		Piece("FLAT WATER", path.transform).transform.localEulerAngles = new Vector3(90, 0, 0);
		Set(builder, "flatWaterPrefab", Piece("Flat"));
		Set(builder, "insideCornerPrefab", Piece("Inside"));
		Set(builder, "outsideCornerPrefab", Piece("Outside"));
		Set(builder, "waterFill", fill);
		// The five expected names match one new piece per expand or turn, less the one deleted,
		// each press taking its own step.
		foreach (string button in new[] { "expand", "turnLeft", "expand", "turnRight", "deleteLast", "turnRight", "fill" })
		{
			Set(builder, button, true);
			EngineHost.Step(dt);
		}
		Transform[] pieces = path.transform.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "FLAT WATER", "FLAT WATER", "INSIDE CORNER", "FLAT WATER", "OUTSIDE CORNER" }, pieces.Select(p => p.name));
		var expected = new[] { (0f, 0f, 0f), (1.75f, 0f, 0f), (3.925f, 0.675f, 270f), (3.925f, 2.125f, 270f), (4.175f, 4.55f, 180f) };
		for (int i = 0; i < pieces.Length; i++)
		{
			Near(new Vector3(expected[i].Item1, 0, expected[i].Item2), pieces[i].localPosition);
			Assert.Equal(new Vector3(90, expected[i].Item3, 0), pieces[i].localEulerAngles);
		}
		SpriteRenderer[] surfaces = pieces.Select(p => p.GetChild(0).GetComponent<SpriteRenderer>()).ToArray();
		// Fill gives only the last piece the fill sprite and shows it; the earlier surfaces stay
		// empty and hidden.
		Assert.Equal((fill, true, null, false), (surfaces[4].sprite, surfaces[4].enabled, surfaces[3].sprite, surfaces[3].enabled));
		// Turning right after the inside corner facing 270 steps 0.25 aside and 2.125 along, as the turned pattern gives.
		foreach (string button in new[] { "deleteLast", "deleteLast", "turnRight" })
		{
			Set(builder, button, true);
			EngineHost.Step(dt);
		}
		Assert.Equal("OUTSIDE CORNER", path.transform.GetChild(3).name);
		Near(new Vector3(4.175f, 0, 2.8f), path.transform.GetChild(3).localPosition);

		var masks = new GameObject("Water Masks");
		var fixer = masks.AddComponent<WaterMaskFixer>();
		SpriteRenderer edge = Piece("Edge", masks.transform).transform.GetChild(0).GetComponent<SpriteRenderer>();
		edge.sprite = fill;
		edge.flipX = true;
		edge.sortingLayerName = "Background";
		// The fixer gives each edge a mask child: the edge goes to order -10, the mask takes a
		// custom range of -1 to -2 on the edge's own layer, and a flipped edge gets x scale -1;
		// clear removes the masks again.
		Set(fixer, "fixWater", true);
		EngineHost.Step(dt);
		var mask = edge.transform.GetChild(0).GetComponent<SpriteMask>();
		Assert.Equal(-10, edge.sortingOrder);
		Assert.Same(fill, mask.sprite);
		Assert.True(mask.isCustomRangeActive);
		Assert.Equal((edge.sortingLayerID, edge.sortingLayerID, -1, -2), (mask.frontSortingLayerID, mask.backSortingLayerID, mask.frontSortingOrder, mask.backSortingOrder));
		Assert.Equal(new Vector3(-1, 1, 1), mask.transform.localScale);
		Set(fixer, "clear", true);
		EngineHost.Step(dt);
		Assert.Equal(0, edge.transform.childCount);

		// A triangle of outline points (0,0) (5,0) (0,5): trees go on a 1-unit grid, and those outside the boundary are dropped.
		var forest = new GameObject("Forest");
		var region = forest.AddComponent<TreeRegionGenerator>();
		Transform outline = Child("Outline", forest.transform).transform, edges = Child("Edges", forest.transform).transform, trees = Child("Trees", forest.transform).transform;
		foreach (Vector3 p in new[] { new Vector3(0, 0), new Vector3(5, 0), new Vector3(0, 5) }) Child("Point", outline).transform.localPosition = p;
		Set(region, "treePrefab", Shown("Tree").gameObject);
		Set(region, "treeParent", trees);
		Set(region, "treeSprites", new[] { pine, oak });
		// Grid spacing 1 with up to 0.4 of random jitter, made repeatable by the seed set in the
		// constructor.
		foreach (string f in new[] { "xOffset", "yOffset" }) Set(region, f, 1f);
		foreach (string f in new[] { "xRandMax", "yRandMax" }) Set(region, f, 0.4f);
		Set(region, "generate", true);
		EngineHost.Step(dt);
		// One boundary collider of two points for each side of the triangle.
		Assert.Equal(3, edges.Cast<Transform>().Count(e => e.name == "Tree_Boundary" && e.GetComponent<EdgeCollider2D>().points.Length == 2));
		Assert.All(trees.Cast<Transform>(), t => Assert.True(t.position.x > 0 && t.position.y > 0 && t.position.x + t.position.y < 5 && t.position.z == 1));
		// Ten trees are expected, their orders grouped as one 1, two 2s, three 3s and four 4s;
		// increaseLayerOffset then raises the first tree's order to 2.
		Assert.Equal(new[] { 1, 2, 2, 3, 3, 3, 4, 4, 4, 4 }, trees.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>().sortingOrder).OrderBy(o => o));
		Assert.All(trees.Cast<Transform>(), t => Assert.Contains(t.GetComponent<SpriteRenderer>().sprite, new[] { pine, oak }));
		Set(region, "increaseLayerOffset", true);
		EngineHost.Step(dt);
		Assert.Equal(2, trees.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);

		var row = new GameObject("Row");
		// Three trees all at z 9; the fixer rewrites their z as 0, 0.5 and 1, steps of zOffset in
		// child order.
		for (int i = 0; i < 3; i++) Child("Tree", row.transform).transform.localPosition = new Vector3(i, 1, 9);
		var rowFixer = row.AddComponent<TreeRowFixer>();
		Set(rowFixer, "zOffset", 0.5f);
		Set(rowFixer, "fix", true);
		EngineHost.Step(dt);
		Assert.Equal(new[] { 0f, 0.5f, 1f }, row.transform.Cast<Transform>().Select(t => t.localPosition.z));

		var meadow = new GameObject("Meadow");
		Child("TopLeft", meadow.transform).transform.position = new Vector3(0, 4);
		Child("BottomRight", meadow.transform).transform.position = new Vector3(4, 0);
		Transform foliage = Child("Foliage", meadow.transform).transform;
		var grass = meadow.AddComponent<GrassGenerator>();
		// Asks for 60 items at a 3 percent tree chance; between 20 and 59 are expected to land,
		// none closer than 0.15 to another, and with this seed both sprites appear.
		Set(grass, "foliageAmount", 60);
		Set(grass, "treeSpawnPercent", 3);
		Set(grass, "grassPrefab", Shown("Grass").gameObject);
		Set(grass, "grassSprites", new[] { fill });
		Set(grass, "treePrefab", Shown("Bush").gameObject);
		Set(grass, "treeSprites", new[] { pine });
		Set(grass, "generate", true);
		EngineHost.Step(dt);
		SpriteRenderer[] plants = foliage.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>()).ToArray();
		Assert.InRange(plants.Length, 20, 59);
		Assert.Contains(plants, p => p.sprite == fill);
		Assert.Contains(plants, p => p.sprite == pine);
		// Every placed item is expected active, faded to 0.85 alpha, on Background at order -500.
		Assert.All(plants, p => Assert.True(p.gameObject.activeSelf && p.color == new Color(1, 1, 1, 0.85f) && p.sortingLayerName == "Background" && p.sortingOrder == -500));
		Assert.All(plants, p => Assert.True(p.transform.position.x >= 0 && p.transform.position.x <= 4 && p.transform.position.y >= 0 && p.transform.position.y <= 4 && plants.All(o => o == p || Vector2.Distance(o.transform.position, p.transform.position) >= 0.15f)));
		// Two items on one spot: only one of them goes.
		meadow.transform.GetChild(0).position = meadow.transform.GetChild(1).position = new Vector3(2, 2);
		Set(grass, "foliageAmount", 2);
		Set(grass, "generate", true);
		EngineHost.Step(dt);
		Assert.Equal(1, foliage.childCount);

		// A 1 by 4 sprite tilted 10 on z: the builder is expected to cut four slices, as many as
		// the sprite's pixel rows, with masks centred at 0.125 + 0.25 i.
		SpriteRenderer ghost = Shown("Ghost", Art("ghost", 1, 4, Color.red, Color.red, Color.red, Color.red));
		ghost.transform.localEulerAngles = new Vector3(0, 0, 10);
		GameObject slices = Child("Glitch", ghost.transform);
		var split = slices.AddComponent<SplitGlitch>();
		Set(split, "pixelHeight", 0.25f);
		Set(split, "maskSprite", fill);
		Set(split, "isBackground", true);
		EngineHost.Step(dt);
		Set(split, "build", true);
		EngineHost.Step(dt);
		Assert.Equal(4, slices.transform.childCount);
		for (int i = 0; i < 4; i++)
		{
			Transform slice = slices.transform.GetChild(i);
			SpriteRenderer sr = slice.GetComponent<SpriteRenderer>();
			SpriteMask m = slice.GetChild(0).GetComponent<SpriteMask>();
			// Slice i is ordered i + 1 and its mask covers orders i to i + 1 on the same layer; as
			// a mask's custom range excludes its back order, each slice falls only in its own
			// mask.
			Assert.Equal(("Sprite_" + (i + 1), i + 1, "Background", SpriteMaskInteraction.VisibleInsideMask), (slice.name, sr.sortingOrder, sr.sortingLayerName, sr.maskInteraction));
			Assert.Same(ghost.sprite, sr.sprite);
			Assert.NotNull(slice.GetComponent<SpriteCopier>());
			Near(new Vector3(0, 0.125f + 0.25f * i, 0), m.transform.localPosition);
			Assert.Equal(new Vector3(2.5f, 0.25f, 1), m.transform.localScale);
			Assert.Equal((i + 1, i, sr.sortingLayerID), (m.frontSortingOrder, m.backSortingOrder, m.frontSortingLayerID));
		}
		// The slices' parent takes over the ghost's z rotation of 10.
		Assert.Equal(new Vector3(0, 0, 10), slices.transform.localEulerAngles);

		var crowd = new GameObject("Crowd");
		// Rows run along x at rowSpacing 1 and columns down y at colSpacing 2, all at z 1; the
		// second generate replaces the grid instead of adding six more.
		var many = crowd.AddComponent<ManyFriendos>();
		Set(many, "friendo", new GameObject("Friendo"));
		Set(many, "rows", 3);
		Set(many, "columns", 2);
		Set(many, "rowSpacing", 1f);
		Set(many, "colSpacing", 2f);
		EngineHost.Step(dt);
		for (int run = 0; run < 2; run++)
		{
			Set(many, "generate", true);
			EngineHost.Step(dt);
		}
		Assert.Equal(new[] { "(0,0,1)", "(1,0,1)", "(2,0,1)", "(0,-2,1)", "(1,-2,1)", "(2,-2,1)" },
			crowd.transform.Cast<Transform>().Select(t => $"({t.localPosition.x},{t.localPosition.y},{t.localPosition.z})"));
		Set(many, "clear", true);
		EngineHost.Step(dt);
		Assert.Equal(0, crowd.transform.childCount);
	}

	[Fact]
	public void EnvironmentFading_ByCameraAndPlayerDistance_AndFadeAreas()
	{
		MainCamera(new Vector3(0, 0, -10));
		// Fading towards transparent runs at fadeSpeed 10 and back at defadeSpeed 2, between the
		// player distances 0.5 and 2.
		var fader = new GameObject("Fader").AddComponent<EnvironmentFader>();
		Set(fader, "frontExit", true);
		Set(fader, "maxPlayerDistance", 2f);
		Set(fader, "minPlayerDistance", 0.5f);
		Set(fader, "fadeSpeed", 10f);
		Set(fader, "defadeSpeed", 2f);
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Player2_5D>();
		Set(player.AddComponent<PlayerEnvironmentFader>(), "environmentFader", fader);
		var body = player.AddComponent<BoxCollider>();
		SpriteRenderer Scenery(string name, float z)
		{
			SpriteRenderer sr = Shown(name);
			sr.tag = "Environment";
			sr.transform.position = new Vector3(0, 0, z);
			return sr;
		}
		SpriteRenderer wall = Scenery("Wall", -6.25f), bush = Scenery("Bush", 1f), roof = Scenery("Roof", 3f);
		var house = new GameObject("House").AddComponent<EnvironmentFadeArea>();
		house.GetAreaSprites().Add(roof);
		EngineHost.Step(dt);

		// Four ways in: the wall touches the fader, the bush and roof touch the player, and the
		// player's collider enters the house's area that holds the roof.
		fader.SendMessage("OnCollisionEnter", new Collision(wall.gameObject));
		player.SendMessage("OnCollisionEnter", new Collision(bush.gameObject));
		house.SendMessage("OnTriggerEnter", body);
		player.SendMessage("OnCollisionEnter", new Collision(roof.gameObject));
		EngineHost.Run(1f, 1 / 60f);
		// The bush's 1/3 matches its distance of 1 from the player placed between
		// minPlayerDistance and maxPlayerDistance: (1 - 0.5) / (2 - 0.5).
		Assert.Equal(0.5, wall.color.a, 3);
		Assert.Equal(1 / 3.0, bush.color.a, 3);
		Assert.Equal(0.25, roof.color.a, 3);

		fader.SendMessage("OnCollisionExit", new Collision(wall.gameObject));
		player.SendMessage("OnCollisionExit", new Collision(bush.gameObject));
		house.SendMessage("OnTriggerExit", body);
		// The wall comes back at once on exit, while the bush and roof climb over time: 1/3 + 2 ×
		// 0.25 ≈ 0.83 after a quarter second matches defadeSpeed 2, and the roof passes 1 after
		// half a second.
		Assert.Equal(1f, wall.color.a);
		EngineHost.Run(0.25f, 1 / 60f);
		Assert.InRange(bush.color.a, 0.8f, 0.9f);
		EngineHost.Run(0.25f, 1 / 60f);
		Assert.True(bush.color.a >= 1f && roof.color.a >= 1f);
	}

	[Fact]
	public void LanternDarknessShadowsNightAndSeasons()
	{
		var lantern = new GameObject("Lantern");
		lantern.AddComponent<LanternMaskUpdater>();
		var rock = new GameObject("Rock") { tag = "Environment" };
		rock.transform.position = new Vector3(3, 2, 4);
		Child("Sprite", rock.transform);
		GameObject lit = Child("Lit", rock.transform);
		lit.SetActive(false);
		SpriteRenderer shade = Shown("Dark", null, rock.transform);
		shade.color = new Color(0, 0, 0, 0.8f);
		var dark = shade.gameObject.AddComponent<EnvironmentDarkController>();
		// Touching the rock lights it: "Lit" turns on and the dark controller's range becomes 5,
		// the rock's distance from the lantern at the origin in x and z, sqrt(3² + 4²).
		lantern.SendMessage("OnCollisionEnter", new Collision(rock));
		EngineHost.Step(dt);
		Assert.True(lit.activeSelf && dark.isLit);
		Assert.Equal(5f, dark.maxDistance, 4);
		Assert.Equal(0.8f, shade.color.a, 4);
		lantern.transform.position = new Vector3(3, 0, 1.5f);
		EngineHost.Step(dt);
		// At (3, 0, 1.5) the lantern is 2.5 from the rock in x and z, half the range, and the
		// darkness halves from 0.8 to 0.4; leaving restores 0.8.
		Assert.Equal(0.4f, shade.color.a, 4);
		lantern.SendMessage("OnCollisionExit", new Collision(rock));
		EngineHost.Step(dt);
		Assert.False(lit.activeSelf);
		Assert.Equal(0.8f, shade.color.a, 4);

		// The shadow points from the player's ground spot, narrows with its turn, and takes the darkness (at most 0.75).
		var kid = new GameObject("Player").AddComponent<Player2D>();
		SpriteRenderer cover = Shown("Darkness", null, kid.transform);
		cover.color = new Color(0, 0, 0, 0.3f);
		cover.gameObject.AddComponent<DarknessController>();
		new GameObject("Player 2.5D").AddComponent<Player2_5D>().transform.position = new Vector3(-1, 3, -1);
		SpriteRenderer tree = Shown("Tree", Art("tree", 1, 1, Color.green));
		GameObject shadow = Child("Shadow", tree.transform);
		SpriteRenderer shadowSprite = Shown("Sprite", null, shadow.transform);
		Set(shadow.AddComponent<ShadowController>(), "useParentSprite", true);
		EngineHost.Step(dt);
		// The 2.5D player at (-1, 3, -1) against the tree at the origin gives a y turn of 225; the
		// shadow borrows the tree's sprite and the cover's alpha of 0.3.
		Assert.Equal(225f, shadow.transform.localEulerAngles.y, 3);
		Assert.Equal(0.65f, shadow.transform.localScale.x, 4);
		Assert.Equal(0.3f, shadowSprite.color.a, 4);
		Assert.Same(tree.sprite, shadowSprite.sprite);

		// With TraversalDialouge at 3, the night controller is expected to set the chamber door's
		// dialogue ID to 2 and stop music regions from fading.
		ZPlayerPrefs.SetInt("TraversalDialouge", 3);
		var music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicController>();
		GameObject nightOwl = new GameObject("Night Owl"), dayKid = new GameObject("Day Kid"), sign = new GameObject("Sign");
		nightOwl.SetActive(false);
		var nightMusic = new AudioClip { name = "night", length = 60f };
		var night = new GameObject("Night").AddComponent<NightController_2D>();
		Set(night, "nightTriggers", new[] { nightOwl });
		Set(night, "disableObjects", new[] { dayKid });
		Set(night, "disableOnStart", new[] { sign });
		Set(night, "nightMusic", nightMusic);
		// The sign is switched off only after a short wait, while the owl appears, the day kid
		// goes and the night clip plays on the MusicController's source.
		EngineHost.Step(dt);
		Assert.Equal(2, ZPlayerPrefs.GetInt("Chamber Door_DialougeID"));
		Assert.False(MusicRegion.canFade);
		Assert.True(sign.activeSelf);
		EngineHost.Run(0.25f, dt);
		Assert.Equal((false, true, false), (sign.activeSelf, nightOwl.activeSelf, dayKid.activeSelf));
		Assert.Same(nightMusic, music.GetComponent<AudioSource>().clip);
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		// At night the shadow alpha is capped at 0.75, and the darkness cover is driven to 0.9
		// even after being cleared.
		Assert.Equal(0.75f, shadowSprite.color.a, 4);
		cover.color = Color.clear;
		EngineHost.Step(dt);
		Assert.Equal(0.9f, cover.color.a, 4);

		var dog = new GameObject("Dog").AddComponent<DogFollow>();
		dog.transform.position = new Vector3(0, 30, 2);
		var sky = new GameObject("Night Sky");
		sky.transform.position = new Vector3(2, 0, 0);
		// Adding the follower places the sky at once, 5.15 above the kid's y and at z 5 with its
		// own x kept; after the kid moves up 10 it follows.
		sky.AddComponent<NightFollower>();
		Near(new Vector3(2, 5.15f, 5), sky.transform.position);
		kid.transform.position = new Vector3(0, 10, 0);
		EngineHost.Step(dt);
		Near(new Vector3(2, 15.15f, 5), sky.transform.position);
		Near(new Vector3(0, -30, 2), dog.transform.position);

		ZPlayerPrefs.SetString("Player_Season", "Winter");
		MainCamera(new Vector3(1, 2, 3));
		GameObject winter = new GameObject("Winter"), spring = new GameObject("Spring");
		winter.SetActive(false);
		spring.SetActive(false);
		var forest = new GameObject("Trees");
		SpriteRenderer[] pines = { Shown("Pine", null, forest.transform), Shown("Pine", null, forest.transform) };
		Sprite snowy = Art("snowy pine", 1, 1, Color.white);
		// Winter turns on the winter group and gives every renderer under changeableTreeParent the
		// snowy sprite; followCamera puts the controller at the camera's (1, 2, 3) offset by (0,
		// -5, -2).
		var seasons = new GameObject("Seasons").AddComponent<SeasonController>();
		Set(seasons, "winter", winter);
		Set(seasons, "spring", spring);
		Set(seasons, "winterSprite", snowy);
		Set(seasons, "changeableTreeParent", forest);
		Set(seasons, "followCamera", true);
		EngineHost.Step(dt);
		Assert.Equal((true, false), (winter.activeSelf, spring.activeSelf));
		Assert.All(pines, p => Assert.Same(snowy, p.sprite));
		Near(new Vector3(1, -3, 1), seasons.transform.position);
	}

	[Fact]
	public void ColourWorlds_HomeRoomAndOverlay()
	{
		// With Chapter4Colored set, the home shows its coloured version and hides the
		// black-and-white one at the first step.
		ZPlayerPrefs.SetInt("Chapter4Colored", 1);
		GameObject bwHome = new GameObject("Home BW"), colorHome = new GameObject("Home Colour");
		colorHome.SetActive(false);
		var home = new GameObject("Home").AddComponent<BWHomeController>();
		Set(home, "bwTransform", bwHome.transform);
		Set(home, "coloredTransform", colorHome.transform);

		// The player's camera glitch carries the shift: ShiftToBW raises its colorDrift to 0.75,
		// the furniture goes on the following step as the black-and-white room shows, and the
		// drift falls to 0 within a quarter second.
		var player = new GameObject("Player", typeof(Rigidbody)).AddComponent<Player3D>();
		var glitch = Child("Camera", player.transform).AddComponent<Kino.AnalogGlitch>();
		GameObject chair = new GameObject("Chair"), table = new GameObject("Table"), bwRoom = new GameObject("Room BW");
		bwRoom.SetActive(false);
		var room = new GameObject("Room");
		room.AddComponent<ChaseRoomFurniture3D>().furnitureList.AddRange(new[] { chair, table });
		var shift = room.AddComponent<RoomColorShift>();
		Set(shift, "BlackWhiteTransform", bwRoom.transform);
		EngineHost.Step(dt);
		Assert.Equal((false, true), (bwHome.activeSelf, colorHome.activeSelf));

		shift.ShiftToBW();
		EngineHost.Step(dt);
		Assert.Equal((0.75f, true, false), (glitch.colorDrift, chair.activeSelf, bwRoom.activeSelf));
		EngineHost.Step(dt);
		Assert.Equal((0.75f, false, false, true), (glitch.colorDrift, chair.activeSelf, table.activeSelf, bwRoom.activeSelf));
		EngineHost.Run(0.25f, dt);
		Assert.Equal(0f, glitch.colorDrift);
		// Shifting back raises the drift again and hides the black-and-white room.
		shift.ShiftToColor();
		EngineHost.Step(dt);
		Assert.Equal((0.75f, false, true), (glitch.colorDrift, chair.activeSelf, bwRoom.activeSelf));

		var camGlitch = MainCamera(Vector3.zero).gameObject.AddComponent<Kino.AnalogGlitch>();
		var overlay = new GameObject("BW Overlay");
		SpriteRenderer[] greys = { Shown("Grey", null, overlay.transform), Shown("Grey", null, overlay.transform) };
		EngineHost.Step(1 / 32f);
		// The overlay starts the main camera's drift at 0.75 and lowers it 0.25 per 1/32 s step
		// while its grey sprites fade; once the drift reaches 0 the overlay object is destroyed.
		overlay.AddComponent<BWToColorShift>();
		Assert.Equal(0.75f, camGlitch.colorDrift);
		EngineHost.Step(1 / 32f);
		Assert.Equal(0.5f, camGlitch.colorDrift);
		Assert.All(greys, g => Assert.Equal(0.5f, g.color.a));
		EngineHost.Run(2 / 32f, 1 / 32f);
		Assert.Equal(0f, camGlitch.colorDrift);
		Assert.True(overlay == null);
	}

	[Fact]
	public void ProjectionBlend_BetweenPerspectiveAndOrtho()
	{
		// Adding PerspectiveSwitcher brings a Camera with it, read back here.
		var cam = new GameObject("Camera").AddComponent<PerspectiveSwitcher>().GetComponent<Camera>();
		var switcher = cam.GetComponent<PerspectiveSwitcher>();
		float aspect = 1280f / 720f;
		// The two ends: a 45 degree perspective and an orthographic box of half-height 5 over the
		// 1280 by 720 aspect, near 0.3 and far 1000; 2.41421 is 1 / tan(22.5°).
		Matrix4x4 perspective = Matrix4x4.Perspective(45f, aspect, 0.3f, 1000f), ortho = Matrix4x4.Ortho(-5f * aspect, 5f * aspect, -5f, 5f, 0.3f, 1000f);
		EngineHost.Step(1 / 60f);
		Assert.Equal(perspective, cam.projectionMatrix);
		Assert.Equal(2.41421f, cam.projectionMatrix.m11, 4);
		Assert.Equal(-1f, cam.projectionMatrix.m32);

		switcher.MoveToOrtho(5f, 50f);
		EngineHost.Run(2f, 1 / 60f);
		Assert.Equal(ortho, cam.projectionMatrix);
		Assert.Equal(1f, cam.projectionMatrix.m33);

		switcher.SwapToPerspective();
		for (int i = 0; i < 60; i++) EngineHost.Step(1 / 60f);
		// Each 1/60 s step keeps 1 - 0.5/60 of m33, which is 1 for ortho and 0 for perspective; 61
		// such factors are expected over the 60 steps.
		Assert.Equal(Math.Pow(1 - 0.5 / 60, 61), cam.projectionMatrix.m33, 3);
		// With true, the swap is expected to end on the exact perspective matrix within two
		// seconds.
		switcher.SwapToPerspective(true);
		EngineHost.Run(2f, 1 / 60f);
		Assert.Equal(perspective, cam.projectionMatrix);
		// At the slow default rate the lerp stalls a few float steps short; the blend still ends on the target.
		switcher.SwapToOrthographic();
		EngineHost.Run(30f, 0.05f);
		Assert.Equal(ortho, cam.projectionMatrix);
	}

	[Fact]
	public void MoversAndGlitches()
	{
		var signpost = new GameObject("Signpost");
		signpost.transform.eulerAngles = new Vector3(10, 30, 0);
		var locker = signpost.AddComponent<RotationLocker>();
		// Axis 1 with rotation 90 pins the y angle to 90 while x keeps its 10.
		Set(locker, "Axis", 1);
		Set(locker, "rotation", 90f);

		Camera cam = MainCamera(new Vector3(1, 1, -10));
		cam.orthographic = true;
		var pointer = new GameObject("Pointer");
		// The pointer follows the mouse through the orthographic camera and hides the cursor.
		pointer.AddComponent<MouseFollow>();
		EngineHost.SetMousePosition(new Vector3(960, 540, 0));

		var hand = new GameObject("Hand");
		hand.transform.eulerAngles = new Vector3(0, 0, 90);
		// The hand stays put until T is pressed, then covers handSpeed 2 in one second, which with
		// its z turned 90 is expected to be straight up in y.
		Set(hand.AddComponent<Promo_Hand>(), "handSpeed", 2f);

		var stairs = new GameObject("Stairs");
		for (int z = 0; z <= 4; z++) Child("Step", stairs.transform).transform.position = new Vector3(0, 0, z);
		var steps = stairs.AddComponent<StairsController>();
		// Steps at z 0 to 4 serve as references with endY 2; at z 2.9 the player is 1.1 short of
		// the last step.
		Set(steps, "useStepsAsReferences", true);
		Set(steps, "endY", 2f);
		var player = new GameObject("Player") { tag = "Player" }.AddComponent<Player2_5D>();
		player.transform.position = new Vector3(0, 0, 2.9f);
		var body = player.gameObject.AddComponent<BoxCollider>();

		var maskGo = new GameObject("Glitch Mask");
		var mask = maskGo.AddComponent<SpriteMask>();
		Sprite a = Art("a", 1, 1, Color.red), b = Art("b", 1, 1, Color.green), c = Art("c", 1, 1, Color.blue);
		var glitchMask = maskGo.AddComponent<GlitchMask>();
		Set(glitchMask, "glitchUpdateTime", 0.25f);
		Set(glitchMask, "sprites", new[] { a, b, c });

		var masks = new List<Sprite>();
		for (int i = 0; i < 8; i++)
		{
			EngineHost.Step(dt);
			masks.Add(mask.sprite);
		}
		// A new mask sprite every 0.25 s, two steps of 0.125 each, cycling a, b, c and back to a;
		// the first step shows none.
		Assert.Equal(new[] { null, a, a, b, b, c, c, a }, masks);
		Assert.Equal(new Vector3(10, 90, 0), signpost.transform.eulerAngles);
		Near(new Vector3(1 + 2.5f * 16f / 9f, 3.5f, 5), pointer.transform.position);
		Assert.False(Cursor.visible);
		Near(Vector3.zero, hand.transform.position);
		EngineHost.PressKey(KeyCode.T);
		EngineHost.Run(1f, dt);
		Near(new Vector3(0, 2, 0), hand.transform.position);

		stairs.SendMessage("OnTriggerStay", body);
		Assert.Equal(2f - 2f * 1.1f / 4.2f, player.transform.position.y, 4);
		stairs.SendMessage("OnTriggerExit", body);
		// Leaving short of the top drops the player to y 0; leaving past it at z 4.3 puts the
		// player at endY.
		Assert.Equal(0f, player.transform.position.y);
		player.transform.position = new Vector3(0, 2, 4.3f);
		stairs.SendMessage("OnTriggerExit", body);
		Assert.Equal(2f, player.transform.position.y);

		// Teleport: the glitch hides the sprite and its collider, shakes its slices harder, moves and calms where it lands.
		SpriteRenderer npc = Shown("Glitchy", a);
		var npcBox = npc.gameObject.AddComponent<BoxCollider>();
		var split = new GameObject("Split");
		SpriteRenderer[] slices = { Shown("Slice", null, split.transform), Shown("Slice", null, split.transform) };
		var glitch = split.AddComponent<SplitGlitch>();
		Set(glitch, "targetRenderer", npc);
		var arrived = new GameObject("Arrived");
		arrived.SetActive(false);
		// The arrival object starts inactive and is switched on when the teleport ends.
		glitch.SetNewTransform(arrived.transform);
		glitch.SetNextPosition(new Vector3(4, 0, 0));
		EngineHost.Step(1 / 32f);
		Assert.All(slices, s => Assert.Same(a, s.sprite));
		glitch.GlitchOut();
		EngineHost.Step(1 / 32f);
		Assert.False(npc.enabled || npcBox.enabled);
		// Each slice is offset sideways, non-zero and at most the current intensity.
		Assert.All(slices, s => Assert.InRange(Mathf.Abs(s.transform.localPosition.x), 1e-6f, glitch.intensity));
		EngineHost.Run(1f, 1 / 32f);
		Assert.Equal((false, true, 0f), (split.activeSelf, arrived.activeSelf, glitch.intensity));
		Near(new Vector3(4, 0, 0), split.transform.position);

		// Spawn: hidden at full intensity, the slices calm down, then the real sprite shows and the glitch goes.
		npc.enabled = npcBox.enabled = true;
		var spawner = Child("Spawn", npc.transform);
		Child("Slice", spawner.transform).AddComponent<SpriteRenderer>();
		Set(spawner.AddComponent<SplitGlitch>(), "spawnIn", true);
		EngineHost.Step(1 / 32f);
		Assert.False(npc.enabled);
		EngineHost.Run(0.5f, 1 / 32f);
		Assert.True(npc.enabled && npcBox.enabled);
		// The spawner has destroyed itself, which Unity's overloaded == reports as null.
		Assert.True(spawner == null);
	}
}
