/*
 * Shows one of two menus depending on whether the player has already shared to Facebook. The first
 * share that is not cancelled marks the player as shared, swaps the menus and grants the acorn
 * reward once.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookShare : MonoBehaviour
{
    [SerializeField]
    private GameObject menuWithoutFacebookShare;
    [SerializeField]
    private GameObject menuWithFacebookShare;
    [SerializeField]
    private tk2dTextMesh acornCountText;

    private bool isTapp;

    private void OnEnable()
    {
        HideButtons(PlayerData.Instance.IsFacebookShared);
        if (!PlayerData.Instance.IsFacebookShared)
        {
            acornCountText.text = PricesModel.Instance.AcornsForFacebookShare.ToString();
        }
    }

    public void Share()
    {
        FacebookManager.Instance.Share(ShareCalback);
    }

    private void GetFreeAcorns()
    {
        PlayerData.Instance.AddEnergyRestore(PricesModel.Instance.AcornsForFacebookShare);
    }

    /// <summary>
    /// Passing true shows the without-share menu and hides the share menu, so a player who has
    /// already shared never sees the offer again.
    /// </summary>
    void HideButtons(bool stateWithFacebook)
    {
        menuWithFacebookShare.SetActive(!stateWithFacebook);
        menuWithoutFacebookShare.SetActive(stateWithFacebook);
    }


    private void ShareCalback(IShareResult result)
    {
        // Only a cancelled result counts as failure; any other result is treated as a successful
        // share.
        if (result.Cancelled)
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else
        {
            PlayerData.Instance.IsFacebookShared = true;
            HideButtons(PlayerData.Instance.IsFacebookShared);

            GetFreeAcorns();
            Debug.Log("ShareLink success!");
        }
    }
}
