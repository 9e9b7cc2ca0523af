// Stand-in for the Unity engine (UnityEngine.dll): Handheld, the phone-only calls. This is a desktop player: they do nothing.
namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		Hidden = 3
	}

	public enum FullScreenMovieScalingMode
	{
		Fill = 3
	}

	public class Handheld
	{
		/// <summary>Plays a movie over the whole screen on a phone; on this desktop player none is played (false).</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			return false;
		}
	}
}
