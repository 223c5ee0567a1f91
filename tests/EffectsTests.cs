/*
 * Drives the Arena1 scene through text commands and checks sounds, camera follow and shake, blur
 * toggling, the fader, trigger volumes and saved values, reading results from the engine log and
 * component state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void SoundsPlayByNameSpacedAndAtTheirVolume()
	{
		Open("Arena1");
		// Two identical calls in one frame log a single Hit; the 0.5-second wait below lets the
		// next one play.
		Do("call GlobalAudioPlayer.PlaySFX Hit", "call GlobalAudioPlayer.PlaySFX Hit");
		Assert.Equal(1, Logged("Sound: Hit"));
		Assert.Contains(" volume 0.72 at", Engine.log.Last(l => l.StartsWith("Sound: Hit")));
		Do("wait 0.5", "call GlobalAudioPlayer.PlaySFXAtPosition Hit 1,2,3");
		Assert.EndsWith("volume 0.72 at (1, 2, 3)", Engine.log.Last(l => l.StartsWith("Sound: Hit")));
		Do("call GlobalAudioPlayer.PlayMusic Music");
		Assert.Equal(0.56f, Get<AudioSource>("Music").volume, 3);
		Assert.True(Get<AudioSource>("Music").loop);
		AudioSource fire = Find("Torch").GetComponentInChildren<AudioSource>();
		Assert.Equal("Fire", fire.name);
		Assert.True(fire.loop);
	}

	[Fact]
	public void CameraFollowsThePlayerAndShakes()
	{
		Open("Arena1");
		Do("wait 3");
		Vector3 camera = Find("Camera").transform.position;
		Assert.Equal(-10f, camera.z, 1);
		Assert.InRange(camera.y, 4f, 5f);
		Vector3 rest = Find("Lens").transform.localPosition;
		// A 0.5-second shake moves the lens at once; after 0.6 seconds the duration is 0 and the
		// lens is back at its rest position.
		Do("call Lens.shakeDuration 0.5");
		Assert.NotEqual(rest, Find("Lens").transform.localPosition);
		Do("wait 0.6");
		Assert.Equal(0f, Get<CameraShake>("Lens").shakeDuration);
		Assert.Equal(rest, Find("Lens").transform.localPosition);
	}

	[Fact]
	public void PostProcessingToggleMaterialsAndFader()
	{
		Open("Arena1");
		Assert.StartsWith("Crowd ", Get<SkinnedMeshRenderer>("Crowd Body").material.name);
		Do("wait 1.1", "click Ok", "click PostProcessing");
		Assert.True(Get<BlurOptimized>("Camera").enabled);
		Do("click PostProcessing");
		Assert.False(Get<BlurOptimized>("Camera").enabled);

		// FadeOut over 0.5 seconds is only partway at 0.3 and fully opaque by 0.6; the later 0.8
		// wait covers FadeIn's 0.5 plus 0.2, after which the image is clear and disabled.
		Do("call Fader.Fade FadeOut 0.5 0", "wait 0.3");
		Assert.InRange(Get<Image>("Fader").color.a, 0.3f, 0.8f);
		Do("wait 0.3");
		Assert.Equal(1f, Get<Image>("Fader").color.a);
		Do("call Fader.Fade FadeIn 0.5 0.2", "wait 0.8");
		Assert.Equal(0f, Get<Image>("Fader").color.a);
		Assert.False(Get<Image>("Fader").enabled);
	}

	[Fact]
	public void TriggersFireOnceForThePlayerAndTheKillBoxRestartsOnThePlayer()
	{
		Open("Arena1");
		// Only the Knight shows the hint, and the checkpoint then disappears, so it fires once.
		Do("call Checkpoint.OnTriggerEnter Enemy1(Clone)");
		Assert.False(Shown("ArenaHint"));
		Do("call Checkpoint.OnTriggerEnter Knight");
		Assert.True(Shown("ArenaHint"));
		Assert.False(Shown("Checkpoint"));

		// The single Arena1 log comes from Open: an enemy is removed without a reload, while the
		// Knight causes a reload 0.6 to 0.8 seconds later.
		Do("call KillBox.OnTriggerEnter Enemy1(Clone)", "wait 1");
		Assert.False(Shown("Enemy1(Clone)"));
		Assert.Equal(1, Logged("Scene: Arena1"));
		Do("call KillBox.OnTriggerEnter Knight");
		Assert.False(Shown("Knight"));
		Do("wait 0.6");
		Assert.Equal(1, Logged("Scene: Arena1"));
		Do("wait 0.2");
		Assert.Equal(2, Logged("Scene: Arena1"));
	}

	[Fact]
	public void SavedValuesAreKeptAcrossRuns()
	{
		// The four values must read back unchanged after PlayerPrefs.Load.
		GlobalValue.TotalCoins = 300;
		GlobalValue.TotalGems = 7;
		GlobalValue.ComboAtk2 = 4;
		GlobalValue.SwordIndex = 5;
		PlayerPrefs.Load();
		Assert.Equal(300, GlobalValue.TotalCoins);
		Assert.Equal(7, GlobalValue.TotalGems);
		Assert.Equal(4, GlobalValue.ComboAtk2);
		Assert.Equal(5, GlobalValue.SwordIndex);
	}
}
