// Stand-in for NGUI: UICamera (input switches), UIButtonMessage and UIInput, through which the host clicks buttons and types text.
using UnityEngine;

/// <summary>
/// Only the two switches: unlike NGUI's UICamera, this one sends no touch or click events.
/// </summary>
public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label != null) label.text = mText;
		}
	}

	public void Submit(string text)
	{
		this.text = text;
		if (eventReceiver == null) eventReceiver = gameObject;
		eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}
}
