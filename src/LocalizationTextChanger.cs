using UnityEngine;

/// <summary>
/// Shows the text of its id, in the player's language, on the text mesh of its object. It applies
/// each time it is enabled, so changing the id and toggling the object shows the new text.
/// </summary>
public class LocalizationTextChanger : MonoBehaviour
{
    public string id;

    private void OnEnable()
    {
        ApplyLocalization();
    }

    public void ApplyLocalization()
    {
        GetComponent<tk2dTextMesh>().text = PlayerData.Instance.GetLocalization(id);
    }
}
