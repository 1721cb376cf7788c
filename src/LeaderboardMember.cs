/*
 * Fills one leaderboard row from a server entry: rank, name, waves and kills unpacked from the
 * score, a tint for the first three places, and a highlight with the profile picture on the local
 * player's row.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardMember : MonoBehaviour {
    public LeaderboardMode gameMode;
    public SpriteRenderer avatar;
    public GameObject defaultAvatar;
    public tk2dTextMesh rankText;
    public tk2dTextMesh nameText;
    public tk2dTextMesh waveText;
    public tk2dTextMesh killsText;
    public tk2dSprite rankIcon;
    public tk2dSprite background;
    public int kills;
    public int wavesBeaten;

    public void SetMember(PlayFab.ClientModels.PlayerLeaderboardEntry entry) {
        Dictionary<string, string> friendList = FacebookManager.Instance.GetFriendList();
        waveText.gameObject.SetActive(true);
        rankText.text = (entry.Position + 1).ToString();
        nameText.text = entry.DisplayName;
        // The score packs waves times 100000 plus kills. Example: 1234567 gives 12 waves and 34567
        // kills.
        wavesBeaten = entry.StatValue / 100000;
        kills = entry.StatValue - wavesBeaten * 100000;
        waveText.text = wavesBeaten.ToString();
        killsText.text = kills.ToString();
        killsText.gameObject.transform.localPosition = new Vector3(14.9626f, -0.6f, -0.01000047f);
        // Position is zero-based, so positions 0, 1 and 2 are ranks 1 to 3. They show the rank
        // icon in a distinct tint, and all other rows hide it.
        if (entry.Position == 0) {
            rankIcon.gameObject.SetActive(true);
            rankIcon.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        } else if (entry.Position == 1) {
            rankIcon.gameObject.SetActive(true);
            rankIcon.color = new Color32(141, 141, 141, byte.MaxValue);
        } else if (entry.Position == 2) {
            rankIcon.gameObject.SetActive(true);
            rankIcon.color = new Color32(199, 100, 31, byte.MaxValue);
        } else {
            rankIcon.gameObject.SetActive(false);
        }
        // A row whose PlayFab id matches the local player is tinted green and shows the profile
        // picture if one is loaded.
        if (entry.PlayFabId == PlayerData.Instance.server.playFabId) {
            background.color = new Color32(103, 193, 85, byte.MaxValue);
            if (FacebookManager.ProfilePicture != null) {
                avatar.sprite = FacebookManager.ProfilePicture;
                defaultAvatar.SetActive(false);
            } else {
                avatar.gameObject.SetActive(false);
            }
        } else {
            avatar.gameObject.SetActive(false);
            background.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        }
    }
}
