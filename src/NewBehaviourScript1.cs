using UnityEngine;

public class NewBehaviourScript1 : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Logs the position as an error every frame.
        Debug.LogError(transform.position);
	}
}
