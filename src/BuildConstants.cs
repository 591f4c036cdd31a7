using UnityEngine;
using System;

/// <summary>
/// const values are copied into calling code at compile time, so callers see a change only after
/// they recompile.
/// </summary>
public static class BuildConstants 
{

	/// <summary>
	/// Architecture and Platform share some member names but are distinct types; comparing them
	/// needs a cast.
	/// </summary>
	public enum Architecture
	{
		None,
		OSX,
		Android,
		Windows_x86,
		WebGL,
	}

	public enum Platform
	{
		None,
		OSX,
		Android,
		PC,
		WebGL,
	}

	public enum ReleaseType
	{
		None,
		Desktop,
		Portrait,
	}

	public enum Distribution
	{
		/// <summary>
		/// None is 0, the same as default(Distribution).
		/// </summary>
		None = 0,
	}

	/**
	 * Version needs to change for receipt validation
	 **/
	public const string version = "1.0.142.2102";

	// Do we create a desktop version or do we create a portrait version?
	public const ReleaseType releaseType = ReleaseType.Desktop;

	// what platform do we compile to
	public const Platform platform = Platform.OSX;

	// what core do we create (win32, win64, ...)
	public const Architecture architecture = Architecture.OSX;

	// where will this app get published? Google Play, Apple Store, Steam, ...
	public const Distribution distribution = Distribution.None;

	// BuildConstants.BuildDate.Ticks
	public static readonly DateTime	buildDate = new DateTime(636941979277092050L); // equals: DateTime.Now of release

}
