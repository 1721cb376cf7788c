/*
 * Fills one leaderboard reward cell with up to three reward slots, each made of a slot object, an
 * amount text, a coin icon and a booster icon. SetReward stores the reward, clears the cell with
 * ResetCell, then turns on each slot and picks its icon and text from the reward's ticket type and
 * amount. Hide and UnHide recolour the background and the three amount texts between two colour
 * schemes. Both read the stored reward, so they depend on SetReward having run first. The daily
 * and non-daily branches of each method produce the same result.
 */
using UnityEngine;

/// <summary>
/// A cell object can be given a new reward many times. Each SetReward call starts from the blank
/// state made by ResetCell, so nothing from an earlier reward carries over.
/// </summary>
public class LeaderboardsCellReward : MonoBehaviour
{
    /// <summary>
    /// Parent objects of the three reward slots. ResetCell turns them off, and SetReward turns all
    /// three back on for any reward.
    /// </summary>
    public GameObject rewardOne;
    public GameObject rewardTwo;
    public GameObject rewardThree;
    /// <summary>
    /// Cell background sprite. Hide tints it and UnHide sets it back to white, which leaves the
    /// sprite untinted.
    /// </summary>
    public tk2dSprite background;
    /// <summary>
    /// Amount labels. Each must carry a tk2dTextMesh, because every method here fetches that
    /// component from them with GetComponent and uses the result without a null check.
    /// </summary>
    public GameObject rewardOneAmount;
    public GameObject rewardTwoAmount;
    public GameObject rewardThreeAmount;
    /// <summary>
    /// Per-slot icons, each carrying a tk2dSprite. The coin object is used only for coin rewards.
    /// One shared booster object shows every other ticket type, and its sprite is swapped by name.
    /// </summary>
    public GameObject rewardOneCoins;
    public GameObject rewardOneBoosters;
    public GameObject rewardTwoCoins;
    public GameObject rewardTwoBoosters;
    public GameObject rewardThreeCoins;
    public GameObject rewardThreeBoosters;
    /// <summary>
    /// Last reward passed to SetReward. Hide and UnHide read its isDailyReward flag.
    /// </summary>
    private LbReward reward;

    /// <summary>
    /// Shows the given reward. It works in three passes, one per slot, and each pass does three
    /// things: it activates the slot, writes "X" plus the amount, and then switches on the slot's
    /// ticket type. The switch activates either the coin icon or the booster icon and sets its
    /// sprite by name. Sprite names must match entries in the sprite's tk2d collection.
    /// </summary>
    public void SetReward(LbReward _reward)
    {
        reward = _reward;
        // Clears the cell before anything is turned on. Take a cell that showed coins and is now
        // given a Fury reward. Without this reset, the old coin icon would stay active next to the
        // new booster icon, and the old text could linger.
        ResetCell();
        // The daily and non-daily branches run the same steps with the same sprites and texts. A
        // change made in only one branch would make the two kinds of cell look different.
        if (reward.isDailyReward)
        {
            // The slot is activated before its type is known. So even a ticket type with no
            // matching case still shows the slot and its "X" text, with both icons left hidden by
            // ResetCell.
            rewardOne.SetActive(true);
            // The "X" prefix is the default for non-coin rewards. For example, oneAmount 3 shows
            // "X3". The coins case below overwrites this text.
            rewardOneAmount.GetComponent<tk2dTextMesh>().text = "X" + reward.oneAmount;
            // Selects the first slot's icon from rewardOne. Only one of the coin and booster icons
            // is turned on, and a value with no case turns on neither.
            switch (reward.rewardOne)
            {
                // Coin rewards use the separate coin object and replace the text with the bare
                // number. For example, oneAmount 250 shows "250" instead of "X250".
                case WinTicketType.coins:
                    rewardOneCoins.SetActive(true);
                    rewardOneCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardOneAmount.GetComponent<tk2dTextMesh>().text = reward.oneAmount.ToString();
                    break;
                // All booster-style types below share rewardOneBoosters and differ only in the
                // sprite name they set. Adding a new type means adding a case here and in each
                // other slot's switch in both branches.
                case WinTicketType.lottery:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;
                case WinTicketType.Immortal:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;
                case WinTicketType.Fury:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;
                case WinTicketType.nuclear:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;
                case WinTicketType.freez:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;
                case WinTicketType.armor:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;
                case WinTicketType.teleport:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;
                case WinTicketType.agro:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;
                case WinTicketType.BoostersChanceUp:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;
                case WinTicketType.energy:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
            // The second slot repeats the first slot's steps, reading rewardTwo and twoAmount and
            // using the second slot's objects.
            rewardTwo.SetActive(true);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().text = "X" + reward.twoAmount;
            switch (reward.rewardTwo)
            {
                case WinTicketType.coins:
                    rewardTwoCoins.SetActive(true);
                    rewardTwoCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    // As in slot one, a coin reward drops the "X" prefix. For example, twoAmount
                    // 100 shows "100".
                    rewardTwoAmount.GetComponent<tk2dTextMesh>().text = reward.twoAmount.ToString();
                    break;
                case WinTicketType.lottery:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;
                case WinTicketType.Immortal:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;
                case WinTicketType.Fury:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;
                case WinTicketType.nuclear:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;
                case WinTicketType.freez:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;
                case WinTicketType.armor:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;
                case WinTicketType.teleport:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;
                case WinTicketType.agro:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;
                case WinTicketType.BoostersChanceUp:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;
                case WinTicketType.energy:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
            // The third slot follows the same steps, reading rewardThree and threeAmount.
            rewardThree.SetActive(true);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().text = "X" + reward.threeAmount;
            switch (reward.rewardThree)
            {
                case WinTicketType.coins:
                    rewardThreeCoins.SetActive(true);
                    rewardThreeCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    // A coin reward in slot three also shows the bare number. For example, 40
                    // coins show "40", while 40 of a booster would show "X40".
                    rewardThreeAmount.GetComponent<tk2dTextMesh>().text = reward.threeAmount.ToString();
                    break;
                case WinTicketType.lottery:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;
                case WinTicketType.Immortal:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;
                case WinTicketType.Fury:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;
                case WinTicketType.nuclear:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;
                case WinTicketType.freez:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;
                case WinTicketType.armor:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;
                case WinTicketType.teleport:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;
                case WinTicketType.agro:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;
                case WinTicketType.BoostersChanceUp:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;
                case WinTicketType.energy:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
        }
        else
        {
            // Non-daily rewards take this branch. It sets the same slots, texts and sprites as the
            // daily branch above.
            rewardOne.SetActive(true);
            rewardOneAmount.GetComponent<tk2dTextMesh>().text = "X" + reward.oneAmount;
            switch (reward.rewardOne)
            {
                case WinTicketType.coins:
                    rewardOneCoins.SetActive(true);
                    rewardOneCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    // The coin text overwrites the "X" text written just above, so the order of
                    // these two writes matters.
                    rewardOneAmount.GetComponent<tk2dTextMesh>().text = reward.oneAmount.ToString();
                    break;
                case WinTicketType.lottery:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;
                case WinTicketType.Immortal:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;
                case WinTicketType.Fury:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;
                case WinTicketType.nuclear:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;
                case WinTicketType.freez:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;
                case WinTicketType.armor:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;
                case WinTicketType.teleport:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;
                case WinTicketType.agro:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;
                case WinTicketType.BoostersChanceUp:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;
                case WinTicketType.energy:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
            // Second slot for non-daily rewards, filled the same way from rewardTwo and twoAmount.
            rewardTwo.SetActive(true);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().text = "X" + reward.twoAmount;
            switch (reward.rewardTwo)
            {
                case WinTicketType.coins:
                    rewardTwoCoins.SetActive(true);
                    rewardTwoCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardTwoAmount.GetComponent<tk2dTextMesh>().text = reward.twoAmount.ToString();
                    break;
                case WinTicketType.lottery:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;
                case WinTicketType.Immortal:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;
                case WinTicketType.Fury:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;
                case WinTicketType.nuclear:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;
                case WinTicketType.freez:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;
                case WinTicketType.armor:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;
                case WinTicketType.teleport:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;
                case WinTicketType.agro:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;
                case WinTicketType.BoostersChanceUp:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;
                case WinTicketType.energy:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
            // Third slot for non-daily rewards, filled the same way from rewardThree and
            // threeAmount.
            rewardThree.SetActive(true);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().text = "X" + reward.threeAmount;
            switch (reward.rewardThree)
            {
                case WinTicketType.coins:
                    rewardThreeCoins.SetActive(true);
                    rewardThreeCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardThreeAmount.GetComponent<tk2dTextMesh>().text = reward.threeAmount.ToString();
                    break;
                case WinTicketType.lottery:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;
                case WinTicketType.Immortal:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;
                case WinTicketType.Fury:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;
                case WinTicketType.nuclear:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;
                case WinTicketType.freez:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;
                case WinTicketType.armor:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;
                case WinTicketType.teleport:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;
                case WinTicketType.agro:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;
                case WinTicketType.BoostersChanceUp:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;
                case WinTicketType.energy:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
        }
    }

    /// <summary>
    /// Switches the cell to its alternate colours: a warm tint on the background and a pale yellow
    /// on all three amount texts. It reads reward, so SetReward must have been called first. Text
    /// colours change even for slots that are empty or inactive.
    /// </summary>
    private void Hide()
    {
        // Tints the background sprite's colour by multiplying it. The values (255, 193, 114) keep
        // red and reduce green and blue.
        background.color = new Color32(255, 193, 114, 255);
        // Both branches apply the same pale yellow (242, 232, 149) to all three labels.
        if (reward.isDailyReward)
        {
            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(242, 232, 149, 255);
            // Commit pushes the new colour into the text mesh straight away, rather than waiting
            // for tk2d's own update.
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(242, 232, 149, 255);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(242, 232, 149, 255);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();
        }
        else
        {
            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(242, 232, 149, 255);
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(242, 232, 149, 255);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(242, 232, 149, 255);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();
        }
    }

    /// <summary>
    /// Undoes Hide: it restores the white background and sets the three amount texts to orange
    /// (255, 158, 23). Like Hide, it reads reward and so needs SetReward to have run first.
    /// </summary>
    private void UnHide()
    {
        // Full white with full alpha shows the background sprite with its own colours and no tint.
        background.color = new Color32(255, 255, 255, 255);
        // Both branches apply the same orange to all three labels, so the flag does not change the
        // result.
        if (reward.isDailyReward)
        {
            // Each label's colour is set and then committed. Setting the colour without the Commit
            // call would leave the mesh to update whenever tk2d next rebuilds it.
            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(255, 158, 23, 255);
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(255, 158, 23, 255);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(255, 158, 23, 255);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();
        }
        else
        {
            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(255, 158, 23, 255);
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(255, 158, 23, 255);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(255, 158, 23, 255);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();
        }
    }

    /// <summary>
    /// Returns every slot to a blank, hidden state: it clears each amount text, turns off both
    /// icons, then turns off the slot parent. SetReward relies on this so that each new reward only
    /// has to turn on what it needs.
    /// </summary>
    private void ResetCell()
    {
        // An empty string leaves no stale amount behind. This matters if a slot is shown again
        // before SetReward writes its text.
        rewardOneAmount.GetComponent<tk2dTextMesh>().text = string.Empty;
        // The booster icon is switched off here and again two lines below, and the repeated call
        // has no further effect.
        rewardOneBoosters.SetActive(false);
        // The coin icon is turned off so that a later booster reward does not show it alongside
        // the booster sprite.
        rewardOneCoins.SetActive(false);
        rewardOneBoosters.SetActive(false);
        // Turning off the parent last hides the whole slot. SetReward turns it back on for every
        // reward, whatever the ticket type.
        rewardOne.SetActive(false);
        // Slot two is reset in the same order as slot one.
        rewardTwoAmount.GetComponent<tk2dTextMesh>().text = string.Empty;
        rewardTwoBoosters.SetActive(false);
        rewardTwoCoins.SetActive(false);
        rewardTwoBoosters.SetActive(false);
        rewardTwo.SetActive(false);
        // Slot three is reset in the same order, which leaves all three slots blank before
        // SetReward fills them.
        rewardThreeAmount.GetComponent<tk2dTextMesh>().text = string.Empty;
        rewardThreeBoosters.SetActive(false);
        rewardThreeCoins.SetActive(false);
        rewardThreeBoosters.SetActive(false);
        rewardThree.SetActive(false);
    }


}
