/*
 * Covers the title screen, the persistent godd object, the score display, both stage progressions
 * and the ending. The stage test fills the section fields and times of stage_sinkou_1 or
 * stage_sinkou_2 through reflection and adds the mid-boss and boss rigs. It then kills the head
 * and the core by setting their life below zero and follows sct through each hold until the next
 * level loads. Level loads are read from Application.loadedLevelName.
 */
using Type = System.Type;
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
	/// <summary>
	/// Needs at least one godd in the scene, otherwise the index throws.
	/// </summary>
	static godd God() => Object.FindObjectsOfType<godd>()[0];

	static void GodScene()
	{
		GameObject call = Prefab("godcall");
		call.tag = "god";
		call.AddComponent<godd>();
		// The next test shows godd appearing from this god-tagged prefab within two frames.
		Add<godspawner>("godspawner").godcall = call;
	}

	[Fact]
	public void TitleIgnoresFire1ForASecondThenLoadsStage1AndEscapeQuits()
	{
		Add<selectstage>("title");
		Input.SetButton("Fire1", true);
		Input.SetKey(KeyCode.Escape, true);
		Seconds(0.95f);
		// Fire1 and Escape held for 57 frames change nothing.
		Assert.Equal("", Application.loadedLevelName);
		Assert.False(Application.quitRequested);
		Seconds(0.1f);
		// Held past one second, Fire1 loads stg01.
		Assert.Equal("stg01", Application.loadedLevelName);
		Add<selectstage>("title");
		Input.SetButton("Fire1", false);
		Input.SetKey(KeyCode.Escape, false);
		Seconds(1.1f);
		// On a new title, Escape pressed after more than a second requests quit.
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.Run(Dt);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void GodIsMadeOnceAndOutlivesLevelLoads()
	{
		GodScene();
		PlayerLoop.Run(Dt, 2);
		godd god = God();
		Assert.Equal("god", god.gameObject.tag);
		Assert.Equal(2, god.zanki);
		Assert.Equal(3, god.credit);
		Assert.Equal(60, Application.targetFrameRate);
		Application.LoadLevel("stg01");
		PlayerLoop.Run(Dt);
		// The load removes godspawner but godd survives it. A second GodScene makes no second
		// godd.
		Assert.Equal(0, Count<godspawner>());
		GodScene();
		PlayerLoop.Run(Dt, 2);
		Assert.Same(god, Assert.Single(Object.FindObjectsOfType<godd>()));
	}

	[Fact]
	public void ScoreShowsTheHeroStageScoreAndTheHighScore()
	{
		GodScene();
		heromove hero = Add<heromove>("hero");
		hero.enabled = false;
		hero.stagescore = 120;
		TextMesh score = Add<TextMesh>("score");
		TextMesh high = Add<TextMesh>("highs");
		score.gameObject.AddComponent<scorecounter>().highs = high.gameObject;
		PlayerLoop.Run(Dt, 2);
		// highscore is set after the first frames, so the display must pick it up on a later
		// frame.
		God().highscore = 5000;
		PlayerLoop.Run(Dt);
		Assert.Equal("120", score.text);
		Assert.Equal("5000", high.text);
	}

	[Theory]
	[InlineData(typeof(stage_sinkou_1), "stg02")]
	[InlineData(typeof(stage_sinkou_2), "ed00")]
	public void StageRunsItsSectionsHoldsAtBothBossesAndLoadsTheNext(Type type, string next)
	{
		Obj("hero", null, -4);
		Sounds("deathexplod", "boss_death", "quake");
		var stage = (MonoBehaviour)Obj("stage").AddComponent(type);
		void Set(string field, object v) => type.GetField(field).SetValue(stage, v);
		int Sct() => (int)type.GetField("sct").GetValue(stage);
		var sections = new GameObject[13];
		for (int i = 0; i < 13; i++)
		{
			// The section_6 field stays unset, and only its time is given.
			if (i != 6) Set("section_" + i, sections[i] = Obj("section" + i));
			Set("section_" + i + "_time", 1f);
		}
		// A 60 s time on section 5 cannot run out here, so the step to 6 follows the mid-boss
		// being destroyed.
		Set("section_5_time", 60f);
		// Only stage_sinkou_1 gets nextlevel. stage_sinkou_2 is expected to load ed00 without it.
		if (type == typeof(stage_sinkou_1)) Set("nextlevel", next);
		GameObject mid = Obj("chuboss");
		bgkamera bg = Background();
		chuboss1 c = MidBossRig(mid, stage.gameObject, bg);
		teki_kihon head = c.atama.GetComponent<teki_kihon>();
		Set("chuboss_kidou", mid);
		GameObject bossRoot = Obj("boss");
		boss1 boss = BossRig(bossRoot, bg);
		Set("boss_kidou", bossRoot);

		// Sections advance once per second until sct 4, which holds while the mid-boss head lives.
		Seconds(0.5f);
		Assert.Equal(0, Sct());
		Assert.True(sections[0].activeSelf);
		Assert.False(sections[1].activeSelf || mid.activeInHierarchy || bossRoot.activeSelf);
		Seconds(4);
		Assert.Equal(4, Sct());
		Assert.True(sections[3].activeSelf && mid.activeInHierarchy);
		Seconds(3);
		Assert.Equal(4, Sct());
		// With head life below 0, sct is 5 two frames later and the boss root is still inactive.
		head.life = -1;
		PlayerLoop.Run(Dt, 2);
		Assert.Equal(5, Sct());
		Assert.False(bossRoot.activeSelf);
		Until(() => c == null);
		PlayerLoop.Run(Dt);
		// Once the mid-boss is destroyed, sct is 6 and boss_death has played once. 1.5 s later sct
		// is 7 and the boss root is active.
		Assert.Equal(6, Sct());
		Assert.Single(GameObject.Find("sound/boss_death").audio.played);
		Seconds(1.5f);
		Assert.Equal(7, Sct());
		Assert.True(bossRoot.activeSelf);
		Seconds(3.5f);
		// sct holds at 10 while the core lives. The boss's own sct is 99 to 100, with kaji at (2,
		// 0, 0).
		Assert.Equal(10, Sct());
		Assert.Equal(new Vector3(2, 0, 0), boss.kaji.transform.position);
		Assert.InRange(boss.sct, 99, 100);
		Seconds(3);
		Assert.Equal(10, Sct());
		boss.core.GetComponent<teki_kihon>().life = -1;
		PlayerLoop.Run(Dt, 2);
		// After the core dies, sct is 11 and the next level loads between 2 and 2.2 s later.
		Assert.Equal(11, Sct());
		Assert.True(sections[11].activeSelf);
		Seconds(2);
		Assert.Equal("", Application.loadedLevelName);
		Seconds(0.2f);
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void EndingRisesPlaysTheNoticeAndReturnsToTheTitle()
	{
		Sounds("jiki_death");
		var end = Add<ending>("ending", null, 0, -3);
		end.noticehyouji = Obj("notice");
		end.noticehyouji.SetActiveRecursively(false);
		Input.SetButton("Fire1", true);
		Seconds(0.5f);
		// The ending rises 3 per second from -3, reaching -1.5 at 0.5 s, then stops at -0.4.
		Assert.Equal(-1.5f, end.transform.position.y, 3);
		Seconds(1);
		Assert.Equal(-0.4f, end.transform.position.y);
		Seconds(1.45f);
		// The notice turns on between 2.95 and 3.05 s. jiki_death has played once by 3.95 s and
		// title loads by 4.05 s, even with Fire1 held throughout.
		Assert.False(end.noticehyouji.activeSelf);
		Seconds(0.1f);
		Assert.True(end.noticehyouji.activeSelf);
		Seconds(0.9f);
		Assert.Single(GameObject.Find("jiki_death").audio.played);
		Assert.Equal("", Application.loadedLevelName);
		Seconds(0.1f);
		Assert.Equal("title", Application.loadedLevelName);
	}
}
