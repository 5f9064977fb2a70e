// Stand-in for NGUI's UICamera: only the touch state the scripts read. The host writes it:
// touchCount, and the fields of touches[0] (a finger) or mouse[0] (the left button), e.g.
// dragStarted = true with delta = the move for the one frame a swipe starts, then false again.
using UnityEngine;

public static class UICamera
{
    public class MouseOrTouch
    {
        public Vector2 delta;
        public bool dragStarted;
    }

    public static int touchCount;
    public static MouseOrTouch[] touches = { new MouseOrTouch() };
    public static MouseOrTouch[] mouse = { new MouseOrTouch() };

    public static MouseOrTouch GetTouch(int id) { return touches[id]; }

    public static MouseOrTouch GetMouse(int button) { return mouse[button]; }
}
