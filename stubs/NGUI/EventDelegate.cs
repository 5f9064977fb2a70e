// Stand-in for NGUI's EventDelegate: only its callback type.
public class EventDelegate
{
    public delegate void Callback();
}
