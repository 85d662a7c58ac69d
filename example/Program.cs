using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.LoadLevel(0);
        Host.Frame();
    }
}
