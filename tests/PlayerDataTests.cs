/*
 * Checks that player data is saved and that spending is limited. One test saves coins, lottery
 * tickets and spent energy to a temporary prefs file, then reads them back through a fresh player.
 * The other refuses spending beyond the balance.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerDataTests : EngineTest
{
    [Fact]
    public void CoinsEnergyAndTicketsAreKeptAcrossARestartWithAPrefsFile()
    {
        string prefs = Path.GetTempFileName();
        PlayerPrefs.UseFile(prefs);
        PlayerData player = PlayerData.Instance;
        int energy = player.Energy;
        player.AddCoins(150);
        player.AddLottery(2);
        Assert.True(player.UseEnergy(1));

        // Pointing PlayerPrefs at the same file before making a fresh player lets it read back
        // what was just saved.
        PlayerPrefs.UseFile(prefs);
        NewPlayerData();

        Assert.Equal(150, PlayerData.Instance.Coins);
        Assert.Equal(2, PlayerData.Instance.Lottery);
        Assert.Equal(energy - 1, PlayerData.Instance.Energy);
        File.Delete(prefs);
    }

    [Fact]
    public void SpendingMoreCoinsThanThePlayerHasIsRefused()
    {
        int seen = -1;
        PlayerData.Instance.CoinsChanged += coins => seen = coins;
        PlayerData.Instance.AddCoins(100);
        Assert.Equal(100, seen);

        // 150 is more than the 100 held, so the call fails and the balance stays unchanged.
        Assert.False(PlayerData.Instance.UseCoins(150));
        Assert.Equal(100, PlayerData.Instance.Coins);
        Assert.True(PlayerData.Instance.UseCoins(100));
        Assert.Equal(0, PlayerData.Instance.Coins);
    }
}
