/*
 * Steps through the Tutorial scene: typed tips, the masked attack step, three attacks on the
 * dummy, and finishing to the InApp scene with the Tutorial pref set.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void StepsTypeTheirTipsMaskTheAttackAndFinishAfterTheThirdAttack()
	{
		Open("Tutorial");
		// After 1.2 seconds the welcome tip is only partly typed; five more seconds reach the
		// joystick tip.
		Do("wait 1.2");
		Assert.True(Shown("Joystick"));
		Assert.StartsWith("Wel", TextOf("InstructionText"));
		Assert.NotEqual("Welcome to the arena, knight!", TextOf("InstructionText"));
		Do("wait 5");
		Assert.Equal("Move with the joystick.", TextOf("InstructionText"));

		Do("click Next");
		Assert.True(Shown("Overlay") && Shown("Hand"));
		Assert.True(Get<ToJ.Mask>("Mask").IsMaskingEnabled);
		Assert.Equal(0.9f, Get<RectTransform>("Mask").anchorMin.x);
		Do("click AttackButton");
		Assert.False(Shown("Hand") || Shown("Instructions") || Shown("Overlay"));
		Do("click AttackButton", "wait 1.2");
		Assert.False(Shown("TrainingDummy"));
		Do("click AttackButton", "wait 1.2");
		Assert.True(Shown("TrainingDummy") && Shown("Next"));

		Do("click Next");
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal("InApp", Scene);
	}

	[Fact]
	public void NextOnALastStepWithoutFinishButtonFinishes()
	{
		Open("Tutorial");
		// With the third step's finish button off, Next alone must end the tutorial.
		Get<TutorialManager>("Canvas").tutorial[2].finishBtn = false;
		Do("wait 1.2", "call Canvas.Next", "call Canvas.Next", "call Canvas.Next");
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal("InApp", Scene);
	}
}
