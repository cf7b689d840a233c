using UnityEngine;
using UnityEngine.SceneManagement;
//加载成功后延时跳转场景
public class LoadSuccess : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Waits 1.5 seconds before leaving the scene. Invoke needs the exact method name.
        Invoke("LoadFileLoadScene", 1.5f);
    }
    public void LoadFileLoadScene()
    {
        //跳转到主界面文件加载处
        SceneManager.LoadScene("FileLoad");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
