/*
 * Drives the scenery and demo components frame by frame and checks their positions, angles, colors
 * and states. Each test builds only the objects a component reads, wires its fields, advances
 * time, and compares the results within tolerances. Many expected values are written as a rate
 * times the elapsed time. The platformer test also sets Input axes and keys and clicks a GUI
 * button to walk movetest's state machine through walking, jumping, landing, falling and
 * restarting.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : SceneTest
{
	[Fact]
	public void BackgroundCameraFollowsLooksAndShakes()
	{
		GameObject hero = Obj("hero", null, 0, 2);
		bgkamera bg = Add<bgkamera>("bg", null, 0, 0);
		bg.transform.position = new Vector3(0, 0, -10);
		bg.hero = hero;
		bg.mc = Obj("mc", null, 1, 5, -10);
		// One frame moves the camera only part of the way toward mc's x of 1, so x lands between
		// 0.1 and 0.2.
		PlayerLoop.Run(Dt);
		Assert.True(bg.transform.position.x > 0.1f && bg.transform.position.x < 0.2f);
		Seconds(1);
		// After 61 frames the camera is expected to have settled at (1, -0.6, -10).
		Assert.True((new Vector3(1, -0.6f, -10) - bg.transform.position).magnitude < 1e-3f);
		// The expected look direction points from the camera toward the point (0, 0, 1).
		Vector3 look = (new Vector3(0, 0, 1) - bg.transform.position).normalized;
		Assert.True((bg.transform.rotation * Vector3.forward - look).magnitude < 1e-4f);
		bg.setquake(10);
		PlayerLoop.Run(Dt);
		// One frame after setquake(10), the forward vector no longer matches the steady look.
		Assert.True((bg.transform.rotation * Vector3.forward - look).magnitude > 1e-4f);
		Seconds(0.25f);
		// This is 16 frames after setquake. haba is expected to fall 20 per second from 10, so 10
		// - 20 * 16 * Dt ≈ 4.667.
		Assert.Equal(10 - 20 * 16 * Dt, bg.haba, 3);
		Seconds(0.5f);
		// Thirty more frames would pass zero, yet haba reads exactly 0, so it stops there.
		Assert.Equal(0, bg.haba);
	}

	[Fact]
	public void SceneryScrollsSpinsFacesCopiesFadesAndFogs()
	{
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var star = Add<mugenscroll>("star");
		var scroll = Add<scroller>("scroll", null, 1, 1);
		scroll.debg_sokumove = true;
		scroll.sokumovement = new Vector3(0, 2, 0);
		var carry = Add<hakobu>("carry");
		var prop = Add<spin>("prop");
		var board = Add<billboard>("board", null, 3);
		var parent = Obj("bone", null, 1, 2, 3);
		parent.transform.rotation = Quaternion.Euler(0, 0, 30);
		parent.transform.localScale = new Vector3(2, 2, 2);
		var part = Add<setpartstobone>("part");
		part.parent = parent;
		var fade = Add<toumei>("fade");
		fade.gameObject.AddComponent<Renderer>();
		fade.ironari = Color.white;
		fade.emitt = true;
		var fog = Add<camera_fog>("fog");
		fog.fogiro = Color.red;
		var title = Add<title_anim>("title");

		PlayerLoop.Run(Dt);
		Vector3 p = star.transform.position;
		Assert.True(Mathf.Abs(p.x) <= 8.9f && Mathf.Abs(p.y) <= 5 && p.z >= 0 && p.z < 15);
		star.transform.position = new Vector3(-8.99f, 0, 0);
		PlayerLoop.Run(Dt);
		// Placed just past the left edge of -8.9, the star reappears at x 9.
		Assert.Equal(9, star.transform.position.x);
		Seconds(1);
		// Frames so far are 1 + 1 + 60 = 62, or 1 + 2 * Dt seconds. Expected x falls 2 per second
		// from 1, and y ends at 3.
		Assert.Equal(new Vector3(1 - 2 * (1 + 2 * Dt), 3, 0), scroll.transform.position);
		// hakobu moves x by -1.3 and turns z by -40 degrees per second over the same 62 frames.
		// DeltaAngle compares the angles modulo 360.
		Assert.Equal(-1.3f * (1 + 2 * Dt), carry.transform.position.x, 3);
		Assert.Equal(Mathf.DeltaAngle(0, -40 * (1 + 2 * Dt)), Mathf.DeltaAngle(0, carry.transform.rotation.eulerAngles.z), 2);
		// spin turns 3240 degrees per second about x. It is compared through where up ends, which
		// avoids Euler wrap.
		Assert.True((prop.transform.rotation * Vector3.up - Quaternion.Euler(3240 * (1 + 2 * Dt), 0, 0) * Vector3.up).magnitude < 1e-3f);
		// With the board at x 3 and the camera at (0, 0, -10), its forward must point along the
		// camera-to-board direction (3, 0, 10).
		Assert.True((board.transform.rotation * Vector3.forward - new Vector3(3, 0, 10).normalized).magnitude < 1e-4f);
		// setpartstobone copies the bone's world position, its z rotation of 30 and its scale of
		// 2.
		Assert.Equal(parent.transform.position, part.transform.position);
		Assert.Equal(30, part.transform.rotation.eulerAngles.z, 3);
		Assert.Equal(2, part.transform.localScale.y);
		Color c = fade.renderer.material.color;
		// The color's red falls just below the starting white, and emission equals the color since
		// emitt is true.
		Assert.True(c.r > 0.9f && c.r < 1);
		Assert.Equal(c, fade.renderer.material.GetColor("_Emission"));
		Assert.Equal(Color.red, RenderSettings.fogColor);
		// dest removes the title object by the next frame.
		title.dest();
		PlayerLoop.Run(Dt);
		Assert.True(title == null);
	}

	[Fact]
	public void SpriteDemoPosesAlternatesPausesTintsAndResizesItsCollider()
	{
		var demo = Add<SM2_Demo_JS>("demo");
		demo.posedSprite = Add<PackedSprite>("posed");
		demo.posedSprite.animations = new[] { new SpriteClip("Wave", 1), new SpriteClip("Sit", 1), new SpriteClip("Jump", 1) };
		demo.posedSpriteLabel = Add<TextMesh>("label");
		demo.posedSpriteLabel.text = "Girl";
		demo.funkySprite = Add<PackedSprite>("funky");
		demo.funkySprite.animations = new[] { new SpriteClip("Look up", 0.4f), new SpriteClip("Munch", 0.4f) };
		demo.resizingSprite = Add<PackedSprite>("resizing");
		BoxCollider box = demo.resizingSprite.gameObject.AddComponent<BoxCollider>();
		PackedSprite funky = demo.funkySprite;

		// Timeline in seconds: 0.2 Look up reversed, 0.5 Munch forward, 0.9 Look up reversed, 1.1
		// stopped with the pose label, 2.1 Look up again, 2.4 Munch.
		Seconds(0.2f);
		Assert.True(funky.playingAnim == "Look up" && funky.reversed);
		Seconds(0.3f);
		Assert.True(funky.playingAnim == "Munch" && !funky.reversed);
		Seconds(0.4f);
		Assert.True(funky.playingAnim == "Look up" && funky.reversed);
		Assert.Equal("Girl", demo.posedSpriteLabel.text);
		Seconds(0.2f);
		Assert.False(funky.IsAnimating());
		string[] poses = { "Wave", "Sit", "Jump" };
		int pose = System.Array.IndexOf(poses, demo.posedSprite.playingAnim);
		// The pose number is the 1-based index of the posed sprite's current clip among Wave, Sit
		// and Jump.
		Assert.Equal("Girl\nPose " + (pose + 1), demo.posedSpriteLabel.text);
		Seconds(1);
		Assert.True(funky.IsAnimating() && funky.playingAnim == "Look up");
		Seconds(0.3f);
		Assert.Equal("Munch", funky.playingAnim);
		// The expected offset and alpha follow sine and cosine of twice the current time.
		float s = 2 * Time.time;
		Assert.True((funky.offset - new Vector3(Mathf.Sin(s), Mathf.Cos(s), Mathf.Sin(s)) * 0.3f).magnitude < 0.01f);
		Assert.Equal(0.8f + Mathf.Sin(s * 0.2f), funky.color.a, 2);

		demo.resizingSprite.SetSize(2, 3);
		// SetSize(2, 3) gives the box size (2, 3, 0.1) and center (-0.5, 1, 0.9).
		Assert.Equal(new Vector3(2, 3, 0.1f), box.size);
		Assert.Equal(new Vector3(-0.5f, 1, 0.9f), box.center);
	}

	[Fact]
	public void PlatformerWalksJumpsFallsLandsAndRestarts()
	{
		var mover = Add<movetest>("player");
		CharacterController cc = mover.gameObject.AddComponent<CharacterController>();
		Animation anim = Add<Animation>("anime");
		mover.anime = anim.gameObject;
		mover.onoff = Obj("onoff", mover.gameObject);
		mover.kmr = Obj("camera", null, 0, 0, -10);
		TextMesh debug = Add<TextMesh>("debug");
		mover.debugmoji = debug.gameObject;
		cc.ground = 0;
		void Frames(int n) => PlayerLoop.Run(Dt, n);

		Frames(2);
		Assert.Equal(0, mover.state);
		Assert.True(anim.IsPlaying("stille"));
		Input.SetAxis("Horizontal", 1);
		// After 30 frames at axis 1, x = 5 * 30 * Dt = 2.5, and the camera is expected at (2.5,
		// 1.2, -10).
		Frames(30);
		Assert.Equal(10, mover.state);
		Assert.True(anim.IsPlaying("walk"));
		Assert.Equal(5 * 30 * Dt, mover.transform.position.x, 3);
		Assert.Equal(1, mover.onoff.transform.localScale.x);
		Assert.Equal(new Vector3(2.5f, 1.2f, -10), mover.kmr.transform.position);
		Input.SetAxis("Horizontal", -1);
		Frames(1);
		// One frame at axis -1 flips onoff's x scale to -1.
		Assert.Equal(-1, mover.onoff.transform.localScale.x);
		Input.SetAxis("Horizontal", 0);
		Input.SetKey(KeyCode.Z, true);
		Frames(1);
		// Z starts a jump as state 31, which debugmoji also shows as text.
		Assert.Equal(31, mover.state);
		Assert.Equal("31", debug.text);
		Assert.True(anim.IsPlaying("kaitenjump"));
		Frames(5);
		Assert.Equal(30, mover.state);
		// Six frames after the press, gravity reads 9 - 20 * 6 * Dt = 7. Releasing Z then sets it
		// to 2.
		Assert.Equal(9 - 20 * 6 * Dt, mover.gravity, 3);
		Input.SetKey(KeyCode.Z, false);
		Frames(1);
		Assert.Equal(2, mover.gravity);
		Frames(10);
		Assert.Equal(40, mover.state);
		// State 40 comes ten frames later. Until then allows up to 20 s for the landing state 50.
		Until(() => mover.state == 50);
		Frames(1);
		Assert.True(anim.IsPlaying("chakuti"));
		Assert.Equal(0, mover.gravity);

		// Dropped from y 40, it reaches state 60 and the camera holds at (0, 20, -10).
		mover.transform.position = new Vector3(-3, 40, 0);
		Frames(60);
		Assert.Equal(60, mover.state);
		Assert.True(anim.IsPlaying("awawawa"));
		Assert.Equal(new Vector3(0, 20, -10), mover.kmr.transform.position);
		// The YARINAOSHI button loads testbed on the next frame.
		GUI.Click("YARINAOSHI");
		Frames(1);
		Assert.Equal("testbed", Application.loadedLevelName);
	}
}
