/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;
using Galnevio;
using UnityEngine.UI;

public class RetryConnection : MonoBehaviour {
    void Start () {
    
    }
	
    void Update () {
	
    }


}
