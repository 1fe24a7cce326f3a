// Stand-in for NGUI: EventDelegate, only named by the house ad (its onClick list).
public class EventDelegate
{
}
