/// <summary>
/// Battle camera view; kept as 0 or 1 under "CameraViewType" in fcUserConfig.
/// </summary>
public enum fcE_CAMERA_VIEW_TYPE
{
	fcECVT_NORMAL,
	fcECVT_FRONT,
}
