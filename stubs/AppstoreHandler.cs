// Stand-in for the app-store plugin: there is no store here, so it prints the page it would open
// and keeps the last one asked for.
public class Singleton<T> where T : new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

public class AppstoreHandler : Singleton<AppstoreHandler>
{
    public string OpenedAppId;

    public void openAppInStore(string appId)
    {
        OpenedAppId = appId;
        System.Console.WriteLine("the store would open the page of " + appId);
    }
}
