using UnityEngine;

public class ParDisAndDis : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnDisable()
    {
        // Clears activeSelf, so reactivating a parent alone won't show this object.
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
