/*
 * After half a second, sets this object's Text component to the name of its parent object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class valueTxtUpdate : MonoBehaviour {
    Text Number;
    void Start () {
        Number = GetComponent<Text>();
        StartCoroutine("Txt");
    }
    IEnumerator Txt()
    {
        yield return new  WaitForSeconds(0.5f);
        Number.text = transform.gameObject.name;
        Number.text = transform.parent.name;
    }
    void Update () {
	
	}
}
