/*
 * Drives the free-ride scene through Game's typed commands. Ride stores the chosen bus, starts the
 * game and goes from the main menu into FreeRide. The tests then check that only the chosen bus
 * shows, that a touched traffic car pauses, that parking wins once the bus stands still long
 * enough, and that water fails the ride.
 */
using UnityEngine;
using Xunit;

public class FreeRideTests : Game
{
	static void Ride(int bus)
	{
		PlayerPrefs.SetInt("Selected_Truck", bus);
		Start();
		Do("call MainMenuScript.MainMenu_to_FreeRide", "wait 2");
		Assert.Equal("FreeRide", Application.loadedLevelName);
	}

	[Fact]
	public void FreeRideParksToWinFailsInWaterAndPausesTraffic()
	{
		Ride(1);
		Assert.True(Active("Bus1"));
		Assert.False(Active("Bus0") || Active("ParkingImage"));
		Do("touch TrafficCar");
		Assert.True(Get("TrafficCar").GetComponent<VehicleAI>().paused);
		// The image shows by 2.9 s but the dialog only by 3.1 s, so the win is expected between
		// those marks; 750 coins after the win stay 750 after Next.
		Do("drive Parking", "wait 2.9");
		Assert.True(Active("ParkingImage"));
		Assert.False(Active("GameComplete_dialog"));
		Do("wait 0.2");
		Assert.True(Active("GameComplete_dialog"));
		Assert.Equal(750, PlayerPrefs.GetInt("_Earning"));
		Do("call GameCompleteScript.Next", "wait 0.1");
		Assert.Equal(750, PlayerPrefs.GetInt("_Earning"));

		Do("call GameCompleteScript.Restart", "drive Water");
		Assert.True(Active("GameFail_Dialog"));
		Assert.False(Active("Controls"));
	}

	[Fact]
	public void MovingInTheParkingHidesTheImageAndRestartsTheBar()
	{
		Ride(0);
		Do("drive Parking", "wait 2");
		// A speed of 1.5 counts as moving, so the image goes and the count starts again from zero;
		// the full 3 s is needed after stopping.
		Get("Bus0").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1.5f);
		Do("wait 0.1");
		Assert.False(Active("ParkingImage"));
		Get("Bus0").GetComponent<Rigidbody>().velocity = Vector3.zero;
		Do("wait 2.9");
		Assert.False(Active("GameComplete_dialog"));
		Do("wait 0.2");
		Assert.True(Active("GameComplete_dialog"));
	}
}
