/// <summary>
/// A component that adds its handlers to EventDispatcher and removes them again.
/// </summary>
public interface IEventListener
{
    void AddEventHandlers();

    void RemoveEventHandlers();
}
