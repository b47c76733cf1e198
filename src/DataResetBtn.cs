using UnityEngine;

public class DataResetBtn : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnClick()
    {
        DataManager.instance.ResetData();
    }
}
