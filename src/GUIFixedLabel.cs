/*
 * Sets the UILabel on this object once, at start, to the text TextLoader returns for TEXT_KEY.
 */
using UnityEngine;

public class GUIFixedLabel : MonoBehaviour
{
	public string TEXT_KEY;

	private UILabel label;

	public void Start() {
		label = GetComponent<UILabel>();
		label.text = TextLoader.GetText(TEXT_KEY);
	}
}
