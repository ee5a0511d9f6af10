/*
 * Checks that track data exists only for indices 0 to 19, that each call returns a fresh copy, and
 * that sqrt gives a whole number close to the root.
 */
using Xunit;

public class TracksTests
{
	[Fact]
	public void EachOfTheTwentyTracksIsAFreshArrayAndOthersAreNull ()
	{
		Assert.Equal (155, Tracks.getTrackData (0).GetLength (0));
		Assert.Equal (14, Tracks.getTrackData (15).GetLength (0));
		Assert.Equal (258, Tracks.getTrackData (19).GetLength (0));
		Assert.Null (Tracks.getTrackData (-1));
		Assert.Null (Tracks.getTrackData (20));

		int[,] copy = Tracks.getTrackData (0);
		copy [0, 0] = 999;
		// Writing 999 into one copy leaves the next copy at 3.
		Assert.Equal (3, Tracks.getTrackData (0) [0, 0]);
	}

	[Fact]
	public void SqrtLandsNearTheRoot ()
	{
		Assert.Equal (0, Tracks.sqrt (0));
		Assert.Equal (10, Tracks.sqrt (100));
		// The root of 185 is about 13.6 and the root of 3 about 1.73, so neither flooring nor
		// rounding matches every expected value.
		Assert.Equal (13, Tracks.sqrt (185));
		Assert.Equal (4, Tracks.sqrt (24));
		Assert.Equal (2, Tracks.sqrt (3));
		Assert.Equal (7, Tracks.sqrt (48));
	}
}
