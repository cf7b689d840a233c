/*
 * Stores an index through SetRmb, and OpenSet passes that index to m_PM.Alipy_Pay.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
    public PluginManager m_PM;
    public int index;

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void SetRmb(int num) {
        index = num;
    }

    public void OpenSet() {
        m_PM.Alipy_Pay(index);
    }
}
