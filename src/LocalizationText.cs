/*
 * Sets this GameObject's Text component to the localized string for stringEnum once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{

    public enStringEnum stringEnum = enStringEnum.GameName;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Text>().text = LocalizationManager.GetGameString(stringEnum);
    }

}
