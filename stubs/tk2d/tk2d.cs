// Stand-in for 2D Toolkit: sprites, clipped sprites, text meshes and buttons. Nothing is drawn; the
// launcher's show command prints what they hold.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = new Color(1, 1, 1, 1);

    public void SetSprite(string name) => spriteName = name;
}

public class tk2dClippedSprite : MonoBehaviour
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    /// <summary>Shows the text set so far; the stand-in shows text at once, so nothing is left to do.</summary>
    public void Commit()
    {
    }
}

/// <summary>A button: it sends its methods to the target while its object is active and its Collider on.</summary>
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";

    public bool Touchable
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return gameObject.activeInHierarchy && c != null && c.enabled;
        }
    }

    public bool Press() => Send(SendMessageOnDownMethodName);

    public bool Release() => Send(SendMessageOnUpMethodName);

    public bool Click() => Send(SendMessageOnClickMethodName);

    bool Send(string method)
    {
        if (!Touchable) return false;
        if (!string.IsNullOrEmpty(method)) (sendMessageTarget != null ? sendMessageTarget : gameObject).SendMessage(method, this);
        return true;
    }
}
