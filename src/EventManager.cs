using System;

// данные события
public class EventData
{
	public string						Name;

	public EventData(string name)
	{
		Name							= name;
	}
}

// события игры
public class EventManager
{
	public event Action<EventData>		OnGoldCountChangedEvent;							// изменилось количество золота (счетчик монет)

	public void CallOnGoldCountChangedEvent(EventData eventData)
	{
		OnGoldCountChangedEvent?.Invoke(eventData);
	}
}
