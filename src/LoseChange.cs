/*
 * When its object is disabled, it resets the linked language dropdown to the current language. It
 * clears Act first so the reset does not start a switch, then sets Act again.
 */
using UnityEngine;
using UnityEngine.UI;
//当前语言没有激活时触发
public class LoseChange : MonoBehaviour
{
    public LangugeChange LanguageChanges;
    //脚本禁用
    private void OnDisable()
    {
        if (LanguageChanges != null)
        {
            LanguageChanges.Act = false;
            if (StartLanguage.GlobalLang == Language.Chinese)
            {
                LanguageChanges.DropdownItem.value = 0;
            }
            else if (StartLanguage.GlobalLang == Language.English)
            {
                LanguageChanges.DropdownItem.value = 1;
            }
            LanguageChanges.Act = true;
        }
    }
}
