/*
 * On Start, builds and starts the Flurry SDK with crash reporting and verbose logging enabled,
 * then prints the SDK's agent and release versions.
 */
using UnityEngine;

using FlurrySDK;

public class flurry_manage : MonoBehaviour
{
    readonly string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";

    void Start()
    {
        new Flurry.Builder()
        .WithCrashReporting(true)
        .WithLogEnabled(true)
        .WithLogLevel(Flurry.LogLevel.VERBOSE)
        .Build(FLURRY_API_KEY);
        Debug.Log("AgentVersion: " + Flurry.GetAgentVersion());
        Debug.Log("ReleaseVersion: " + Flurry.GetReleaseVersion());
    }

}
