/*
 * Names the stages of app updating, from not configured through checking and downloading to
 * ready-to-restart or failed.
 */
namespace CalveTro.Creator.Services;

public enum AppUpdateState
{
    NotConfigured,
    NotInstalled,
    ReadyToCheck,
    Checking,
    UpToDate,
    UpdateAvailable,
    Downloading,
    ReadyToRestart,
    Failed,
}
