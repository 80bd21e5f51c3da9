// Stand-in for NGUI (Tasharen's UI kit): the button, running the handlers a scene wires to it when its object gets OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    // The button whose handlers are running, null otherwise.
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (!enabled) return;
        UIButton previous = current;
        current = this;
        try
        {
            foreach (EventDelegate handler in onClick.ToArray())
            {
                if (handler != null) handler.Execute();
            }
        }
        finally
        {
            current = previous;
        }
    }
}
