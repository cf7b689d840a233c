/*
 * Hides About Us entries by language once at start: any non-Chinese language hides AboutUSObj 0, 1
 * and 4; Chinese hides entry 5.
 */
using UnityEngine;

public class AboutUS : MonoBehaviour {
    public GameObject[] AboutUSObj;
    // Use this for initialization
    void Start () {
        Set(StartLanguage.GlobalLang == Language.Chinese ? false : true);
    }
    void Set(bool En)
    {
        if(En)
        {
            AboutUSObj[0].SetActive(false);
            AboutUSObj[1].SetActive(false);
            AboutUSObj[4].SetActive(false);
        }
        else
        {
            AboutUSObj[5].SetActive(false);
        }
    }
}
