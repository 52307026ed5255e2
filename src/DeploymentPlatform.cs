/// <summary>
/// The store a build is made for. PlatformChecker finds it from a resource named after the value in
/// lower case, which holds the version.
/// </summary>
public enum DeploymentPlatform
{
	Other,
	Android,
	GooglePlay
}
