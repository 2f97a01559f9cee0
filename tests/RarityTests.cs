/*
 * Checks which rarity type Rarity.GetRarityFromPercentage returns for four sample rolls, from
 * 0.346 up to exactly 1; the assembly attribute makes all test collections run one at a time.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RarityTests
{
	[Fact]
	public void RollsFallInTheRunningSumsOfTheRarityTable()
	{
		Assert.Equal(RarityType.common, Rarity.GetRarityFromPercentage(0.346f));
		Assert.Equal(RarityType.rare, Rarity.GetRarityFromPercentage(0.85f));
		Assert.Equal(RarityType.unique, Rarity.GetRarityFromPercentage(0.997f));
		Assert.Equal(RarityType.none, Rarity.GetRarityFromPercentage(1f));
	}
}
