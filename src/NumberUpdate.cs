/*
 * Numbers this object's children in order when it starts. Each child is renamed from a running
 * counter with a prefix. Where a prefix applies, the child's Text shows the name, centred, at size
 * 18, in black.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NumberUpdate : MonoBehaviour
{

    public int StartNumber;
    public string attachNumber;
    public string attachNumber2;
    // Use this for initialization
    void Start()
    {
        WithForLoop();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void WithForLoop()
    {
        // Store the numchild in a temp variable to improve 
        // peformance as we don't call transform.childCount
        // for each iteration
        int numchilds = transform.childCount;
        // Example: StartNumber 8 with three children gives attachNumber+8, attachNumber+9, then
        // attachNumber2+10. Counts up to 9 use the first prefix and larger ones the second.
        for (int i = 0; i < numchilds; i++)
        {
            if(StartNumber <= 9)
            {
                transform.GetChild(i).name = attachNumber + StartNumber.ToString();
                // Each child needs a Text on itself or below it; the first one found shows the new
                // name.
                transform.GetChild(i).GetComponentInChildren<Text>().text = transform.GetChild(i).name;
                transform.GetChild(i).GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                transform.GetChild(i).GetComponentInChildren<Text>().fontSize = 18;
                transform.GetChild(i).GetComponentInChildren<Text>().color = Color.black;
            }
            else
            {
                // With attachNumber2 null, only the name changes and the Text is left alone.
                if(attachNumber2!=null)
                {
                    transform.GetChild(i).name = attachNumber2 + StartNumber.ToString();
                    transform.GetChild(i).GetComponentInChildren<Text>().text = transform.GetChild(i).name;
                    transform.GetChild(i).GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                    transform.GetChild(i).GetComponentInChildren<Text>().fontSize = 18;
                    transform.GetChild(i).GetComponentInChildren<Text>().color = Color.black;
                }
                else
                {
                    transform.GetChild(i).name =  StartNumber.ToString();
                }
            }
            // StartNumber is advanced in place, so after Start it holds the original value plus
            // the child count.
            StartNumber++;
        }
    }
}
