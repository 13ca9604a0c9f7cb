/*
 * Checks that GameConstants turns a Color32 into six-digit hex and parses hex with '#', '0x' or no
 * prefix back into Color.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SharedTests
{
	[Fact]
	public void ColoursConvertToAndFromHex()
	{
		Assert.Equal("FF8000", GameConstants.Color32ToHex(new Color32(255, 128, 0, 255)));
		Color expected = new Color32(255, 128, 0, 255);
		Assert.Equal(expected, GameConstants.hexToColor("#FF8000"));
		Assert.Equal(expected, GameConstants.hexToColor("0xFF8000"));
		// Eight digits carry alpha, so the trailing 80 (128) becomes alpha 128/255.
		Assert.Equal(128 / 255f, GameConstants.hexToColor("FF800080").a);
	}
}
