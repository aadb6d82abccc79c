// Stand-in for EZ GUI's sprite-based control base (no touch input here): a tap calls methodToInvoke on scriptWithMethodToInvoke, then the value-changed delegates.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public abstract class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	bool m_ControlIsEnabled = true;
	EZValueChangedDelegate m_ValueChanged;

	public bool controlIsEnabled
	{
		get { return m_ControlIsEnabled; }
		set { m_ControlIsEnabled = value; }
	}

	GameObject IUIObject.gameObject
	{
		get { return gameObject; }
	}

	Transform IUIObject.transform
	{
		get { return transform; }
	}

	MonoBehaviour IUIObject.scriptWithMethodToInvoke
	{
		get { return scriptWithMethodToInvoke; }
		set { scriptWithMethodToInvoke = value; }
	}

	string IUIObject.methodToInvoke
	{
		get { return methodToInvoke; }
		set { methodToInvoke = value; }
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		m_ValueChanged += del;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		m_ValueChanged = del;
	}

	public virtual void Tap()
	{
		if (CanTap())
		{
			Invoked();
		}
	}

	protected bool CanTap()
	{
		return controlIsEnabled && gameObject.active;
	}

	protected void Invoked()
	{
		CallByName(scriptWithMethodToInvoke, methodToInvoke);
		if (m_ValueChanged != null)
		{
			m_ValueChanged(this);
		}
	}

	/// <summary>
	/// This stub calls the method at once through reflection and rethrows whatever it throws. EZ
	/// GUI controls pass it to MonoBehaviour.Invoke, which Unity runs later in its own loop, not
	/// inside the tap.
	/// </summary>
	internal static void CallByName(MonoBehaviour script, string method)
	{
		if (script == null || string.IsNullOrEmpty(method))
		{
			return;
		}
		for (Type t = script.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null)
			{
				continue;
			}
			try
			{
				m.Invoke(script, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return;
		}
		Debug.LogError("Trying to Invoke method: " + script.GetType().Name + "." + method + " couldn't be called.");
	}
}
