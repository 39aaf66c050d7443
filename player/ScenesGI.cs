using UnityEngine;

public static class ScenesGI
{
    public static void Register()
    {
    }
}
