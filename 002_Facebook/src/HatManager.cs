using UnityEngine;
using System.Collections.Generic;

public class HatManager : MonoBehaviour
{
    Dictionary<string, GameObject> hatDictionary;
    public GameObject hatsParent;

    public int totalHats {
        get { return hatDictionary.Count; }
    }

    /// <summary>
    /// this is used to check if the dictionary was populated
    /// </summary>
    private bool hatsPopulated {
        get {
            if (hatDictionary == null)
                hatDictionary = new Dictionary<string, GameObject>();
            // Reading this creates an empty dictionary first, so code after it never sees null.
            return hatDictionary.Count > 0;
        }
    }

    /// <summary>
    /// SetHatOffset only runs here, so a character change after Start does not move the hats.
    /// </summary>
    void Start() {
        SetHatOffset();
    }

    void OnEnable() {

        PopulateHats();
    }

    /// <summary>
    /// this is used to populate a hat dictionary which allows us to reference hat
    /// easier
    /// </summary>
    public void PopulateHats() {

        // cancel out if we already populated our hats
        if (hatsPopulated) return;
        // cancel out if the reference to the hats are null
        if (hatsParent == null) return;

        List<GameObject> hats = new List<GameObject>();

        // This also returns hatsParent's own transform and all deeper descendants, and skips
        // inactive objects, so hats must be active when this runs.
        Transform[]  hatTransforms = hatsParent.GetComponentsInChildren<Transform>();
        // If no hats are found the dictionary stays empty, so the next call tries again; once
        // filled it is never rebuilt.
        hatDictionary = new Dictionary<string, GameObject>();


        // add all the game objects to the temporary list
        foreach (Transform t in hatTransforms) {
            hats.Add(t.gameObject);
        }

        foreach (GameObject g in hats) {
            // add all the hats
            if (g.GetInstanceID() != hatsParent.GetInstanceID())
                hatDictionary.Add(g.name, g);
        }

    }

    /// <summary>
    /// use this to display a random hat
    /// </summary>
    /// <returns>return the hat name</returns>
    public string GetAndDisplayRandomHat() {

        // populate our hats if not already
        if (!hatsPopulated)
            PopulateHats();

        // The int Random.Range excludes its max, so with 3 hats the index is 0, 1 or 2. With no
        // hats the lookup throws, so at least one hat is required.
        List<string> hatKeys = new List<string>(hatDictionary.Keys);

        // pick a random hat
        string hatName = hatDictionary[hatKeys[Random.Range(0, totalHats)]].name;
        // display it
        DisplayHat(hatName);

        return hatName;
    }

    /// <summary>
    /// this is used to display the hat we wanted with a gameobject key
    /// </summary> 
    public void DisplayHat(string hatKey) {
        // Hiding first keeps at most one hat active.
        HideAllHats();
        hatDictionary[hatKey].SetActive(true);

    }

    /// <summary>
    /// this is used to hide all the hats
    /// </summary>
    public void HideAllHats() {

        // populate our hats if not already
        if (!hatsPopulated)
            PopulateHats();

        foreach (KeyValuePair<string, GameObject> kvp in hatDictionary) {
            hatDictionary[kvp.Key].SetActive(false);
        }
    }

    /// <summary>
    /// this is used to grab the audio attached to a hat
    /// </summary>
    /// <param name="hatKey">the hat we want to grab audio</param>
    /// <returns>the audio clip for the given hat</returns>
    public AudioClip GetHatAudio(string hatKey) {
        // An unknown key throws KeyNotFoundException.
        return hatDictionary[hatKey].audio.clip;
    }

    /// <summary>
    /// this is used to set the hat offset based on the type of characters
    /// </summary>
    private void SetHatOffset() {

        if (hatsParent != null) {

         
            // A character not listed keeps the current local position.
            switch (CharacterControl.currentCharacter) {
                case(CharacterControl.Character.Bird):
                    hatsParent.transform.localPosition = new Vector3(0f, 3f, 0f);
                    break;
            case(CharacterControl.Character.Chicken):
                    hatsParent.transform.localPosition = new Vector3(1f, 7f, 0f);
                    break;
                case (CharacterControl.Character.Parrot):
                    hatsParent.transform.localPosition = new Vector3(1f, 8f, 0f);
                    break;
                case(CharacterControl.Character.Fish):
                    hatsParent.transform.localPosition = new Vector3(5.49f, 4.56f, 0f);
                    break;
                case (CharacterControl.Character.Penguin):
                    hatsParent.transform.localPosition = new Vector3(5.72f, 9.98f, 0f);
                    break;
                case (CharacterControl.Character.Pelican):
                    hatsParent.transform.localPosition = new Vector3(4f, 10.36f, 0f);
                    break;
                case(CharacterControl.Character.Sheep):
                    hatsParent.transform.localPosition = new Vector3(2.74f, 4.85f, 0f);
                    break;
                case(CharacterControl.Character.Pig):
                    hatsParent.transform.localPosition = new Vector3(2.16f, 7.41f, 0f);
                    break;
                case(CharacterControl.Character.Dog):
                    hatsParent.transform.localPosition = new Vector3(2.86f, 4.85f, 0f);
                    break;
                case(CharacterControl.Character.Dragon):
                    hatsParent.transform.localPosition = new Vector3(-3f, 13.1f, 0f);
                    break;
                case (CharacterControl.Character.FlyingMan):
                    hatsParent.transform.localPosition = new Vector3(6f, 2f, 0f);
                    break;
                case (CharacterControl.Character.Airplane):
                    hatsParent.transform.localPosition = new Vector3(1f, 15f, 0f);
                    break;

            }
        }
    }
}
