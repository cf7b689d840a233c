/*
 * Shows its own object only when the global language is Chinese and hides it under English.
 */
using UnityEngine;
using UnityEngine.UI;
//英文下删除按钮，显示文本
public class ImageActive : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (StartLanguage.GlobalLang == Language.Chinese)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
