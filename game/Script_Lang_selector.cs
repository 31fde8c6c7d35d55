/*
 * In Awake, before the first frame, fills the object's TextMesh with one of three inspector
 * strings chosen by the language code. Codes other than "en", "fr" or "ru" leave the text
 * unchanged.
 */
using UnityEngine;

public class Script_Lang_selector : MonoBehaviour {
    string Lang_selector = "en";
    public string Lang_EN;
    public string Lang_FR;
    public string Lang_RU;
    public void Awake() {
        if (Lang_selector == "en")
        {GetComponent<TextMesh>().text = Lang_EN;}
        else if (Lang_selector == "fr")
        {GetComponent<TextMesh>().text = Lang_FR;}
        else if (Lang_selector == "ru")
        {GetComponent<TextMesh>().text = Lang_RU;}
    }

    public void Start() {
    }

    public void Update() {
    }
}
