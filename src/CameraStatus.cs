namespace Solmezo
{
    /// <summary>
    /// What the ride camera is doing; CameraControl keeps it as an int that starts at 1 (COMMON).
    /// </summary>
    public enum CameraStatus
    {
        COMMON = 1,
        HOLE_IN,
        HOLE_OUT,
        CRASH
    }
}
