/*
 * Plays the Knight in Arena1 and checks combo buttons and their saved counts, attack unlocks read
 * from PlayerPrefs, animation-event effects, sounds and sword trails, and the health and stamina
 * bars.
 */
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void CombosAreGrantedOncePlaySpendAndRestTheirButton()
	{
		Open("Arena1");
		Do("wait 1.1", "click Ok", "click C1");
		Assert.Equal("C1", Get<Animator>("Knight").state);
		// Using C1 spends its count to 0 and disables the button until the C3 combo has finished.
		Assert.Equal(0, GlobalValue.ComboAtk1);
		Assert.False(Get<Button>("C1").interactable);
		Do("wait 0.1");
		Assert.Equal("0", TextOf("C1Count"));
		Assert.Equal("1", TextOf("C2Count"));
		Do("click C3", "wait 5");
		Assert.Equal("C3", Get<Animator>("Knight").state);
		Assert.True(Get<Button>("C1").interactable);
		// With a count of 0, C1 stays clickable but spends nothing, and reopening the arena does
		// not grant the combos again.
		Do("click C1");
		Assert.True(Get<Button>("C1").interactable);
		Assert.Equal(0, GlobalValue.ComboAtk1);
		Open("Arena1");
		Assert.Equal(0, GlobalValue.ComboAtk1);
		Assert.Equal(1, GlobalValue.ComboAtk2);
	}

	[Fact]
	public void UnlockedAttacksSetTheirAnimatorBools()
	{
		PlayerPrefs.SetInt("Atk5", 1);
		PlayerPrefs.SetInt("Atk6", 1);
		Open("Arena1");
		Animator animator = Get<Animator>("Knight");
		Assert.False(animator.GetBool("Atk4"));
		Assert.True(animator.GetBool("Atk5") && animator.GetBool("Atk6"));
	}

	[Fact]
	public void AnimationEventsSpawnEffectsPlaySoundsAndTrails()
	{
		Open("Arena1");
		Do("call Knight.FXEvent 1");
		Assert.True(Shown("Slash FX(Clone)"));
		Assert.Equal(1, Logged("Sound: Swoosh"));
		// FXEvent 2 plays no Swoosh, and 1.1 seconds is enough for both spawned effects to be
		// gone.
		Do("call Knight.FXEvent 2", "wait 1.1");
		Assert.False(Shown("Slash FX(Clone)") || Shown("Dust FX(Clone)"));
		Assert.Equal(1, Logged("Sound: Swoosh"));

		Do("call Knight.TrailEmit");
		Assert.True(Shown("Knight Sword Trail"));
		Assert.True(Get<Trail>("Knight Sword Trail").Emit && Get<SmokeTrail>("Knight Sword Trail").Emit);
		// Stopping hides the trail object and switches off the smoke trail's emitter.
		Do("call Knight.TrailStopEmit");
		Assert.False(Shown("Knight Sword Trail"));
		Assert.False(Find("Knight").GetComponent<MultiTrails>().smokeTrail.Emit);

		Do("call Knight.RightPunch", "call Knight.Kick");
		Assert.Equal(1, Logged("Sound: Right Punch volume 1 at"));
		Assert.Equal(1, Logged("Sound: Kick"));
	}

	[Fact]
	public void HudBarsFollowHealthAndStamina()
	{
		Open("Arena1");
		// The ranges leave room for the bars' movement during the 2-second wait.
		Do("call Knight.TakeDamage 50", "call Knight.ReduceStamina 25", "wait 2");
		Assert.InRange(Get<Image>("HealthBar").fillAmount, 0.5f, 0.6f);
		Assert.InRange(Get<Image>("StaminaBar").fillAmount, 0.75f, 0.8f);
	}
}
