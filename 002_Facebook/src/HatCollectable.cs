using UnityEngine;

public class HatCollectable : MonoBehaviour
{
    /// <summary>
    /// this is used to refer to the hats
    /// </summary>
    public HatManager hatManager;
    public GameObject elementsParent;
    public TriggerEvent triggerEvent;

    private string hatCollected;
    /// <summary>
    /// this is used to store the hat name
    /// </summary>
    private string currentHat;

    private void Awake() {
        // The handler is added here and never removed; each trigger reports whatever hat the last
        // DisplayHat call chose.
        triggerEvent.TriggerEnterEvent += TriggerEnter;
    }

    public void DisplayHat() {
        elementsParent.SetActive(true);
        // The returned name is kept so the trigger can report the same hat and play its audio.
        currentHat = hatManager.GetAndDisplayRandomHat();
    }

    public void HideHats() {
        hatManager.HideAllHats();
        elementsParent.SetActive(false);
    }

    // call when we collided with a hat
    private void TriggerEnter(Collider collider) {
        elementsParent.SetActive(false);
        BirdControl.inst.CollectedHat(currentHat);
		audio.clip = hatManager.GetHatAudio(currentHat);
		audio.Play();
    }
}
