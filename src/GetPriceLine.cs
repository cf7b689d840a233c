using UnityEngine;

public class GetPriceLine : MonoBehaviour {

    public LineRenderer m_Line;
    public GameObject m_TankItemObj;
    public GameObject m_GoodsItem;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
