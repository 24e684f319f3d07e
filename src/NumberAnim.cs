using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour yet; both methods are empty.
/// </summary>
public class NumberAnim : MonoBehaviour {


    void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
