using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	// Job 15: PhoneFPS measures either way (frames per second or sampled frame length).
	[Theory]
	[InlineData(option.PerSecond)]
	[InlineData(option.Duration)]
	public void FpsCounterShowsTheFrameRate(option how)
	{
		Field.Start(1);
		(Host.Find("Camera").GetComponent(typeof(PhoneFPS)) as PhoneFPS).PerSecond = how;
		try
		{
			Host.Step = 1f / 20f;
			Frames(45);
			Assert.True(Drawn("fps: 20"));
		}
		finally { Host.Step = 1f / 30f; }
	}

	// Job 15: the muzzle flash light (quickLightFlash) turns off after its timer, then goes.
	[Fact]
	public void ShotFlashesALightBriefly()
	{
		Field.Start(1);
		Tap("RightFire");
		Light flash = Host.Find("FireFlash(Clone)").GetComponent(typeof(Light)) as Light;
		Assert.True(flash.enabled);
		Frames(4);
		Assert.False(flash.enabled);
		Frames(90);
		Assert.Null(Host.Find("FireFlash(Clone)"));
	}

	// Job 15: waterSplash reacts to a cannonball entering the water trigger.
	[Fact]
	public void OnlyABallLandingInTheWaterSplashes()
	{
		Field.Start(1);
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Tap("RightFire");
			Frames(60);
			Assert.DoesNotContain("ball hit", log.ToString());
			// full elevation carries the ball past the shore
			(Host.Find("LeftJoystick").GetComponent(typeof(Joystick)) as Joystick).position = new Vector2(0, 1);
			Frames(30);
			Tap("RightFire");
			Frames(90);
		}
		finally { Console.SetOut(console); }
		Assert.Contains("ball hit CannonBall_standalone(Clone)", log.ToString());
	}

	// Job 15: FollowTransform keeps the light on the camera's position and heading.
	[Fact]
	public void CameraLightFollowsTheCamera()
	{
		Field.Start(1);
		(Host.Find("LeftJoystick").GetComponent(typeof(Joystick)) as Joystick).position = new Vector2(1, 0.5f);
		Frames(15);
		(Host.Find("LeftJoystick").GetComponent(typeof(Joystick)) as Joystick).position = Vector2.zero;
		Frames(2);
		Transform cam = Host.Find("Camera").transform, light = Host.Find("CameraLight").transform;
		Assert.True(cam.position.x < -1);
		Assert.Equal(cam.position, light.position);
		Assert.True(Vector3.Distance(cam.forward, light.forward) < 1e-4f);
	}
}
