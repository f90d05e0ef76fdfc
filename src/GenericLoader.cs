/*
 * Shows loading progress: SetProgress stores a value that Update copies into the slider each
 * frame, and SetLoadingTxt sets the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericLoader : MonoBehaviour {

    public Slider slider;
	public float progress;

	// Update is called once per frame
	void Update () {
        this.slider.value = progress;
	}

	public void SetLoadingTxt(string text) {
		// The label is the Text on the second child (index 1), so the child order in the hierarchy
		// matters.
		transform.GetChild(1).GetComponent<Text>().text = text;
	}

	public void SetProgress(float progress) {
		this.progress = progress;
	}
}
