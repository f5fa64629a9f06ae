// Stand-in for part of the Unity engine, written for this project: Application, Time and Debug.
namespace UnityEngine;

public static class Application
{
    public static void Quit()
    {
        Host.QuitRequested = true;
        Host.Print("Quit");
    }
}

// Every frame is one fixed step of 0.02 s.
public static class Time
{
    public static float deltaTime => Host.FixedStep;
}

public static class Debug
{
    public static void Log(object message) => Host.Print("Log: " + Host.OneLine(message));
    public static void LogError(object message) => Host.Print("Error: " + Host.OneLine(message));
    public static void DrawLine(Vector3 start, Vector3 end) { }   // an editor gizmo: nothing to show
}
