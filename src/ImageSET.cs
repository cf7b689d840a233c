using UnityEngine;
using UnityEngine.UI;
//设置图片的大小
public class ImageSET : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Runs every frame so the size follows whichever sprite is currently shown.
        gameObject.GetComponent<Image>().SetNativeSize();
    }
}
