/// <summary>
/// Receives the key and its new string data when persistent data changes.
/// </summary>
public interface IPersistentDataListener
{
    void OnPersistentDataChange(string key, string data);
}
