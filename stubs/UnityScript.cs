// Stand-in for UnityScript's runtime, which ships with the engine: the parse calls that src/ makes.
namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		public static float parseFloat(int value)
		{
			return value;
		}

		public static int parseInt(float value)
		{
			return (int)value;
		}
	}
}
