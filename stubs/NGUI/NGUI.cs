// Stand-in for the NGUI interface kit: widgets hold their text, colour and sprite names (nothing is
// drawn); buttons run their onClick delegates; toggles keep one selected per group; grids lay their
// children out; tweens run in Update and, when done, call callWhenFinished on eventReceiver.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A call a button makes: a target and method (copied with the object, as a prefab's are) or a
// callback wired in code.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	public object[] parameters;
	Callback m_Callback;

	public EventDelegate(Callback callback) { m_Callback = callback; }
	public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
	{
		this.target = target;
		this.methodName = methodName;
		this.parameters = parameters;
	}

	public void Execute()
	{
		if (m_Callback != null) { m_Callback(); return; }
		System.Reflection.MethodInfo method = target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
			.First(m => m.Name == methodName && m.GetParameters().Length == parameters.Length);
		method.Invoke(target, parameters);
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 20;
}
public class UILabel : UIWidget
{
	public string text = string.Empty;
}
public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}
public class UI2DSprite : UIWidget { }
public class UIPanel : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite = string.Empty;
	public Color defaultColor = Color.white;
	public bool isEnabled = true;

	/// <summary>
	/// Does nothing here; NGUI's UIButton sets its widget to the colour of its current state, at
	/// once when instant is true.
	/// </summary>
	public void UpdateColor(bool instant) { }

	void OnClick()
	{
		if (isEnabled)
			foreach (EventDelegate d in onClick.ToArray()) d.Execute();
	}
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIToggle : MonoBehaviour
{
	public int group;
	bool m_Value;

	public bool value
	{
		get { return m_Value; }
		set
		{
			m_Value = value;
			if (value && group != 0)
				foreach (UIToggle other in EngineLoop.Live<UIToggle>())
					if (other != this && other.group == group) other.m_Value = false;
		}
	}

	void OnClick() { value = group != 0 || !value; }
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 50;

	/// <summary>
	/// Stacks every child in one column by child order, child i at y = -i * cellHeight, so the
	/// third child lands at -100 with the default 50. NGUI's UIGrid also uses cellWidth,
	/// arrangement, maxPerLine and its sorting options.
	/// </summary>
	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight, 0);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float m_Factor;

	protected abstract void OnUpdate(float factor);

	public void ResetToBeginning()
	{
		m_Factor = 0;
		OnUpdate(0);
	}
	public void Play() { enabled = true; }

	void Update()
	{
		m_Factor += Time.deltaTime / duration;
		if (style == Style.Once && m_Factor >= 1f)
		{
			OnUpdate(1f);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			return;
		}
		float f = m_Factor % 1f;
		OnUpdate(style == Style.PingPong && (int)m_Factor % 2 == 1 ? 1f - f : f);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.style = Style.Once;
		tween.duration = duration;
		tween.m_Factor = 0;
		tween.enabled = true;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color.a = from + (to - from) * f;
	}
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.color.a : 1f;
		tween.to = alpha;
		return tween;
	}
}
