// Stands in for 2D Toolkit (tk2d): buttons and UI items (tk2dButton, tk2dUIItem, tk2dUIToggleButton, tk2dUIProgressBar, tk2dUIScrollableArea, tk2dUILayout).
using System;
using UnityEngine;

/// <summary>The older tk2d button: a press sends messageName to targetObject.</summary>
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";

    /// <summary>What a press does, for the host and tests. Returns false when the button is off (disabled or hidden).</summary>
    public bool SimulateClick()
    {
        if (!enabled || !gameObject.activeInHierarchy) return false;
        if (targetObject != null && !string.IsNullOrEmpty(messageName))
            targetObject.SendMessage(messageName, null, SendMessageOptions.RequireReceiver);
        return true;
    }
}

/// <summary>A UI item: a press fires its events and sends its messages (with the item as argument) in tk2d's order.</summary>
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    // The handlers are not copied by Instantiate (Unity does not serialize them): a copy gets the
    // original's holder, sees that it is not its own, and starts afresh.
    private sealed class Handlers
    {
        internal readonly tk2dUIItem owner;
        internal Handlers(tk2dUIItem owner) { this.owner = owner; }
        internal Action down, up, click, release;
        internal bool pressed;
    }

    [NonSerialized] private Handlers handlers;

    private Handlers H
    {
        get { if (handlers == null || handlers.owner != this) handlers = new Handlers(this); return handlers; }
    }

    public event Action OnDown { add { H.down += value; } remove { H.down -= value; } }
    public event Action OnUp { add { H.up += value; } remove { H.up -= value; } }
    public event Action OnClick { add { H.click += value; } remove { H.click -= value; } }
    public event Action OnRelease { add { H.release += value; } remove { H.release -= value; } }

    public bool IsPressed { get { return H.pressed; } }

    /// <summary>
    /// A tap on the item: OnDown, then on release OnUp, OnClick and OnRelease, each event followed
    /// by its message. Returns false when the item is off (disabled or hidden).
    /// </summary>
    public bool SimulateClick()
    {
        if (!enabled || !gameObject.activeInHierarchy) return false;
        Handlers h = H;
        h.pressed = true;
        h.down?.Invoke();
        Send(SendMessageOnDownMethodName);
        h.pressed = false;
        h.up?.Invoke();
        Send(SendMessageOnUpMethodName);
        h.click?.Invoke();
        Send(SendMessageOnClickMethodName);
        h.release?.Invoke();
        Send(SendMessageOnReleaseMethodName);
        return true;
    }

    private void Send(string method)
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(method))
            sendMessageTarget.SendMessage(method, this, SendMessageOptions.RequireReceiver);
    }
}

/// <summary>A toggle: a click (its own, or one on a tk2dUIItem on the same object) flips IsOn and sends its message with the toggle as argument.</summary>
public class tk2dUIToggleButton : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnToggleMethodName = "";
    public bool isOn;

    private sealed class Handlers
    {
        internal readonly tk2dUIToggleButton owner;
        internal Handlers(tk2dUIToggleButton owner) { this.owner = owner; }
        internal Action<tk2dUIToggleButton> toggle;
        internal tk2dUIItem hooked;
    }

    [NonSerialized] private Handlers handlers;

    private Handlers H
    {
        get { if (handlers == null || handlers.owner != this) handlers = new Handlers(this); return handlers; }
    }

    public event Action<tk2dUIToggleButton> OnToggle { add { H.toggle += value; } remove { H.toggle -= value; } }

    /// <summary>Setting a new value fires OnToggle (no message, as in tk2d).</summary>
    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value) return;
            isOn = value;
            H.toggle?.Invoke(this);
        }
    }

    public void OnEnable()
    {
        Handlers h = H;
        tk2dUIItem[] items = GetComponents<tk2dUIItem>(); // GetComponent would add one to a placeholder
        h.hooked = items.Length > 0 ? items[0] : null;
        if (h.hooked != null) h.hooked.OnClick += ButtonClick;
    }

    public void OnDisable()
    {
        Handlers h = H;
        if (h.hooked != null) h.hooked.OnClick -= ButtonClick;
        h.hooked = null;
    }

    /// <summary>A tap on the toggle (through its tk2dUIItem when it has one). Returns false when it is off.</summary>
    public bool SimulateClick()
    {
        if (!enabled || !gameObject.activeInHierarchy) return false;
        if (H.hooked != null) return H.hooked.SimulateClick();
        ButtonClick();
        return true;
    }

    private void ButtonClick()
    {
        IsOn = !isOn;
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnToggleMethodName))
            sendMessageTarget.SendMessage(SendMessageOnToggleMethodName, this, SendMessageOptions.RequireReceiver);
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    private float value;

    /// <summary>Progress from 0 to 1, clamped.</summary>
    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    private float value;

    /// <summary>Scroll position from 0 (start) to 1 (end), clamped.</summary>
    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }

    public float ContentLength;
}

public class tk2dUILayout : MonoBehaviour
{
    /// <summary>The layout's box in local space; tk2d's default is (0,-1,0) to (1,0,0).</summary>
    public Vector3 bMin = new Vector3(0, -1, 0);
    public Vector3 bMax = new Vector3(1, 0, 0);

    public Vector3 GetMinBounds() { return new Vector3(Mathf.Min(bMin.x, bMax.x), Mathf.Min(bMin.y, bMax.y), Mathf.Min(bMin.z, bMax.z)); }
    public Vector3 GetMaxBounds() { return new Vector3(Mathf.Max(bMin.x, bMax.x), Mathf.Max(bMin.y, bMax.y), Mathf.Max(bMin.z, bMax.z)); }
}
