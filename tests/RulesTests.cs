/*
 * Checks the XP and reward tables kept by PlayerPref, and that a paid Time Rush unlocks the mode
 * across menu reloads.
 */
using System.Linq;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void XpRequirementGrowsThirtyPercentALevelAndRewardsFollowTheTable()
	{
		// Each level needs 30% more XP than the last, cut to a whole number: 100 × 1.3³ = 219.7
		// gives 219.
		Assert.Equal(new[] { 100, 130, 169, 219 }, new[] { 1, 2, 3, 4 }.Select(PlayerPref.GetNextLevelRequiredXp));
		foreach (var (level, bomb, bonus, next) in new[] { (1, 1, 0, PlayerPref.RewardType.Bomb), (2, 2, 0, PlayerPref.RewardType.FastPower),
			(4, 2, 2, PlayerPref.RewardType.Bomb), (11, 5, 6, PlayerPref.RewardType.FastPower), (17, 7, 10, PlayerPref.RewardType.Bomb) }) {
			PlayerPref.SetPlayerLevel(level);
			PlayerPref.UpdateXPRewards();
			Assert.Equal((bomb, bonus, next), (PlayerPref.BomblLevel, PlayerPref.PowerMultiplierBonus, PlayerPref.NextLevelRewardType));
		}
		PlayerPref.SetPlayerLevel(18);
		PlayerPref.UpdateXPRewards();
		Assert.Equal((8, 10), (PlayerPref.BomblLevel, PlayerPref.PowerMultiplierBonus));
	}

	[Fact]
	public void APaidTimeRushUnlocksTheModeAndThanksThePlayer()
	{
		Load("MainMenu");
		Load("MainMenu");
		Player.Click("TimeRush");
		Player.Click("OK");
		// The callback is fired by hand after the failed try was dismissed, and the unlock
		// outlasts a reload of the menu.
		AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(true, "timerush"));

		Assert.True(PlayerPref.IsTimeRushActive());
		Assert.Equal("Time Rush", TextOf("TimeRushButtonText"));
		Assert.Equal("Thank you, Time Rush mode is ready to play!", TextOf("MessageText"));
		Load("MainMenu");
		Assert.Equal("Time Rush", TextOf("TimeRushButtonText"));
	}
}
