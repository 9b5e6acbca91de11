// Stand-in for the NGUI widget kit: widgets keep their colour, size and text, a slider and an input
// field keep their value and run their onChange listeners when it changes, a panel keeps its alpha
// and a colour tween moves a widget's colour over time. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width, height;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Material material;
	public Shader shader;
}

public class UIButton : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UISlider : MonoBehaviour
{
	private float _value;

	public int numberOfSteps;
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>
	/// From 0 to 1, snapped to numberOfSteps when there are more than one.
	/// </summary>
	public float value
	{
		get { return _value; }
		set
		{
			float snapped = Mathf.Clamp01( value );
			if( numberOfSteps > 1 ) snapped = Mathf.Round( snapped * ( numberOfSteps - 1 ) ) / ( numberOfSteps - 1 );
			if( snapped == _value ) return;
			_value = snapped;
			EventDelegate.Execute( onChange );
		}
	}
}

public class UIInput : MonoBehaviour
{
	private string _value = "";

	public string defaultText;
	public Color activeTextColor = Color.white;
	public bool isSelected;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public string value
	{
		get { return _value; }
		set
		{
			if( value == _value ) return;
			_value = value;
			EventDelegate.Execute( onChange );
		}
	}
}

public class TweenColor : MonoBehaviour
{
	private UIWidget _widget;
	private Color _from, _to;
	private float _duration, _elapsed;

	/// <summary>
	/// The widget on go reaches the colour in duration seconds.
	/// </summary>
	public static TweenColor Begin( GameObject go, float duration, Color color )
	{
		TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		tween._widget = go.GetComponent<UIWidget>();
		tween._from = tween._widget.color;
		tween._to = color;
		tween._duration = duration;
		tween._elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	private void Update()
	{
		_elapsed += Time.deltaTime;
		_widget.color = Color.Lerp( _from, _to, _elapsed / _duration );
		if( _elapsed >= _duration ) enabled = false;
	}
}

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback _callback;

	public EventDelegate( Callback call )
	{
		_callback = call;
	}

	public static void Execute( List<EventDelegate> list )
	{
		foreach( EventDelegate del in list.ToList() ) del._callback();
	}
}
