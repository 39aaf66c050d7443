// Every scene the scripts load, registered with the world by name.
public static class Scenes
{
    public static void RegisterAll()
    {
        ScenesGI.Register();
        ScenesFFE.Register();
        ScenesFA.Register();
        ScenesComponents.Register();
    }
}
