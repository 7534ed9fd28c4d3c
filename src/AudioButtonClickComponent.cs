/*
 * Plays the configured sound effect at the set volume whenever the Button on the same object is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AudioButtonClickComponent : MonoBehaviour
{
    public string audioName = "";
    public float volume = 1;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        AudioPlayManager.PlaySFX2D(audioName, volume);
    }
}
