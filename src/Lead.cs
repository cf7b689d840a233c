/*
 * Makes the attached text fully transparent under English and opaque under Chinese, keeping the
 * same colour and layout in both.
 */
using UnityEngine;
using UnityEngine.UI;
//广告栏文字
public class Lead : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //如果是英文，设置透明度
        if (StartLanguage.GlobalLang == Language.English)
        {
            gameObject.GetComponent<Text>().color = new Color32(197, 230, 253, 0);
        }
        else
        {
            gameObject.GetComponent<Text>().color = new Color32(197, 230, 253, 255);
        }
    }
}
