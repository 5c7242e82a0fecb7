/// <summary>
/// Generic bit operations on enum flags. Each value is boxed and unboxed as int, so T must be an
/// enum whose underlying type is int.
/// </summary>
public static class TPFlagsHelper
{
	// Code
	public static bool IsSet<T>(T flags, T flag) where T : struct
	{
		int flagsValue = (int)(object)flags;
		int flagValue = (int)(object)flag;

		// A zero flag counts as set only when flags is zero too, so IsSet(mask, None) means the
		// mask is empty.
		return (flagsValue & flagValue) != 0
			|| ((flagValue == 0) && (flagsValue == 0));
	}
	
	public static void Set<T>(ref T flags, T flag) where T : struct
	{
		int flagsValue = (int)(object)flags;
		int flagValue = (int)(object)flag;
		
		flags = (T)(object)(flagsValue | flagValue);
	}
	
	public static void Unset<T>(ref T flags, T flag) where T : struct
	{
		int flagsValue = (int)(object)flags;
		int flagValue = (int)(object)flag;
		
		flags = (T)(object)(flagsValue & (~flagValue));
	}
	
	public static void SetToZero<T>(ref T flags) where T : struct
	{
		flags = (T)(object)(0);
	}
}
