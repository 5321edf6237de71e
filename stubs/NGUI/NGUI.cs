// Stand-in for NGUI: the widgets hold what the game sets (texts, colours, sprite names, slider values);
// a button's onClick list is what the player's `tap NAME` executes.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	internal void Execute()
	{
		callback();
	}

	internal static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIButton : Behaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UILabel : Behaviour
{
	[SerializeField]
	string labelText = "";
	[SerializeField]
	Color labelColor = Color.white;

	public string text
	{
		get { return labelText; }
		set { labelText = value ?? ""; }
	}

	public Color color
	{
		get { return labelColor; }
		set { labelColor = value; }
	}
}

public class UISprite : Behaviour
{
	[SerializeField]
	string sprite = "";
	[SerializeField]
	Color spriteColor = Color.white;
	[SerializeField]
	float fill = 1f;
	internal int width, height;

	public string spriteName
	{
		get { return sprite; }
		set { sprite = value; }
	}

	public Color color
	{
		get { return spriteColor; }
		set { spriteColor = value; }
	}

	public float fillAmount
	{
		get { return fill; }
		set { fill = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UITexture : Behaviour { }

public class UIInput : Behaviour
{
	[SerializeField]
	string inputValue = "";

	public string value
	{
		get { return inputValue; }
		set { inputValue = value ?? ""; }
	}
}

public class UIPanel : Behaviour
{
	public int depth { get; set; }
}

public class UIScrollView : Behaviour
{
	/// <summary>
	/// The body is empty in this stub, unlike NGUI, where ResetPosition moves the scroll view's
	/// content back to its starting position.
	/// </summary>
	public void ResetPosition() { }
}

public class UISlider : Behaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	float sliderValue;

	public float value
	{
		get { return sliderValue; }
		set
		{
			if (sliderValue == value) return;
			sliderValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}
