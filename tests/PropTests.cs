/*
 * Checks the smaller scene scripts one at a time: each test loads its own scene, wires one script,
 * and feeds it statics, input presses or flags before stepping the frame loop. Static state such
 * as levelId, IsPicked and AnimationON is set by each test before use, since it lasts from test to
 * test.
 */
using System;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PropTests {
	[Fact]
	public void TerminalShowsTheLevelTitleAndTheFillRoundedUp () {
		SceneManager.LoadScene ("Terminal");
		StaticVariables.levelId = 2;
		TerminalHackPercentage terminal = Scene.Wire (new GameObject ("Terminal").AddComponent<TerminalHackPercentage> ());
		terminal.TitleTexts = new[] { "Server Room", "Control Room" };
		terminal.Fillamountimage.fillAmount = 0.421f;
		Engine.Frame ();
		Assert.Equal ("Control Room", terminal.Title.text);
		// With levelId 2, the title is TitleTexts[1]; a fill of 0.421 is 42.1 %, rounded up to 43,
		// and a fill of 1 gives 100.
		Assert.Equal ("43", terminal.percentage.text);
		terminal.Fillamountimage.fillAmount = 1;
		Engine.Frame ();
		Assert.Equal ("100", terminal.percentage.text);
	}

	[Fact]
	public void SquadSwitchesOnOnceTheItemIsPicked () {
		SceneManager.LoadScene ("Squad");
		StaticVariables.IsPicked = false;
		SoldierAIEnable squad = new GameObject ("Squad").AddComponent<SoldierAIEnable> ();
		squad.RadarItem = new[] { new GameObject ("Radar"), new GameObject ("Radar") };
		List<Behaviour> parts = new List<Behaviour> ();
		for (int i = 0; i < 2; i++) {
			GameObject soldier = new GameObject ("Soldier");
			soldier.transform.SetParent (squad.transform);
			parts.AddRange (new Behaviour[] { soldier.AddComponent<AI> (), soldier.AddComponent<NPCAttack> (), soldier.AddComponent<CharacterDamage> () });
			squad.RadarItem [i].SetActive (false);
		}
		parts.ForEach (p => p.enabled = false);
		// 0.1 s is 5 frames in which nothing is picked, so everything stays off.
		Engine.Run (0.1f);
		Assert.True (squad.enabled);
		Assert.DoesNotContain (parts, p => p.enabled);
		StaticVariables.IsPicked = true;
		Engine.Frame ();
		Assert.All (parts, p => Assert.True (p.enabled));
		Assert.All (squad.RadarItem, r => Assert.True (r.activeSelf));
		Assert.False (squad.enabled);
	}

	[Fact]
	public void SprinklerPlaysTheStartThenTheLoopAndFadesTheLoopOnRelease () {
		SceneManager.LoadScene ("Sprinkler");
		SprinklerAudio sprinkler = Scene.Wire (new GameObject ("Sprinkler").AddComponent<SprinklerAudio> ());
		sprinkler.fadeSpeed = 0.5f;
		sprinkler.audioStart.clip = new AudioClip { length = 1 };
		sprinkler.audioLoop.volume = 0;
		CF2Input.Press (0);
		// The press is seen in this frame; the loop waits for the start clip's 1 s length, so it
		// is not playing yet.
		Engine.Frame ();
		Assert.True (sprinkler.audioStart.isPlaying);
		Assert.Equal (1, sprinkler.audioLoop.volume);
		Assert.False (sprinkler.audioLoop.isPlaying);
		Engine.Run (1);
		Assert.True (sprinkler.audioLoop.isPlaying);
		CF2Input.Release (0);
		Engine.Run (1);
		Assert.False (sprinkler.audioStart.isPlaying);
		// One second at a fadeSpeed of 0.5 takes the volume from 1 to 0.5; the tolerance allows
		// for a frame's step.
		Assert.Equal (0.5f, sprinkler.audioLoop.volume, 0.02f);
		CF2Input.Press (0);
		Engine.Run (1);
		Assert.Equal (1, sprinkler.audioLoop.volume);
		CF2Input.Release (0);
		// 2.1 s at 0.5 per second is more than enough to bring the volume from 1 down to its clamp
		// at 0.
		Engine.Run (2.1f);
		Assert.Equal (0, sprinkler.audioLoop.volume);
	}

	[Fact]
	public void AnimationButtonsSetTriggersAndRootMotionPutsTheModelBack () {
		SceneManager.LoadScene ("AnimationPreview");
		ChangeAnimation preview = Scene.Wire (new GameObject ("Preview").AddComponent<ChangeAnimation> ());
		preview.rootMotionToggle.isOn = true;
		preview._anim.transform.position = new Vector3 (1, 0, 2);
		Engine.Frame ();
		Assert.True (preview._anim.applyRootMotion);
		preview.OnClick ("Walk");
		Assert.Equal ("Walk", preview._anim.trigger);
		// The model is moved away after Start, so turning root motion off has to put it back at
		// the (1, 0, 2) seen then.
		preview._anim.transform.position = new Vector3 (4, 0, 8);
		preview.OnToggle (false);
		Assert.False (preview._anim.applyRootMotion);
		Assert.Equal (new Vector3 (1, 0, 2), preview._anim.transform.position);
	}

	// Every row but the last also has AnimationON set, which only counts when no flag is true.
	[Theory]
	[InlineData ("BriefCase Gun0", 0f, 5f, 0f)]
	[InlineData ("Gun0 Gun1", 0.5f, 0f, 0f)]
	[InlineData ("Gun1 Gun2", -0.5f, 0f, 0f)]
	[InlineData ("Gun2", 0f, 0.5f, 0f)]
	[InlineData ("Gun3", 0f, 0.5f, 0f)]
	[InlineData ("Gun4", 0f, 0.5f, 0f)]
	[InlineData ("Gun5", 0f, -0.5f, 0f)]
	[InlineData ("AnimationON", 15f, 0f, 0f)]
	[InlineData ("", 0f, 0f, 0f)]
	public void ModelTurnsEachFrameByTheFirstTrueFlag (string flags, float x, float y, float z) {
		SceneManager.LoadScene ("Showroom");
		TireRotation model = new GameObject ("Model").AddComponent<TireRotation> ();
		foreach (string flag in flags.Split (' ', StringSplitOptions.RemoveEmptyEntries))
			typeof (TireRotation).GetField (flag)?.SetValue (model, true);
		StaticVariables.AnimationON = flags != "";
		// 0.04 s is two frames, so the angles expected are twice one frame's turn.
		Engine.Run (0.04f);
		Assert.Equal (new Vector3 (2 * x, 2 * y, 2 * z), model.transform.localEulerAngles);
	}
}
